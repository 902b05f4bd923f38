/*
 * Keeps one scene-persistent sound player; playSound assigns soundToPlay to the AudioSource and
 * starts it, interrupting whatever that source was playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip soundToPlay;
    private static SoundManager instance = null;

    void Awake()
    {
        // Later copies are destroyed at once, so the first SoundManager is the one kept across
        // scenes.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void playSound()
    {
        GetComponent<AudioSource>().clip = soundToPlay;
        GetComponent<AudioSource>().Play();
    }

}
