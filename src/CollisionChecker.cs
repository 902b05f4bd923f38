/*
 * Waits one second after a collider tagged BODY enters this trigger, then loads build index 3
 * asynchronously; each such entry starts its own timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CollisionChecker : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "BODY")
        {
            StartCoroutine(levelFinished());
        }
    }

    IEnumerator levelFinished()
    {
        yield return new WaitForSeconds(1);
        SceneManager.LoadSceneAsync(3);
    }
}
