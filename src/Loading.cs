/*
 * Resets the time scale, then loads build index 2 after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // WaitForSeconds counts scaled time, so a zero scale would stall the load.
        Time.timeScale = 1;
        StartCoroutine(Play());
    }

    IEnumerator Play()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene(2);
    }
}
