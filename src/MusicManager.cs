/*
 * Keeps one persistent music player that survives scene loads and restarts the selected clip from
 * songs whenever its AudioSource stops. changeMusic steps to the next clip, wrapping to the first,
 * while pauseMusic and resumeMusic toggle the AudioSource.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    private static MusicManager instance = null;
    public AudioClip[] songs;
    public int currentSong;
    void Awake()
    {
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
        if (!GetComponent<AudioSource>().isPlaying)
        {
            // Wraps an index set outside the array back into range, for example 5 with three songs
            // becomes 2; the same index is replayed, so a track repeats until changeMusic advances
            // it.
            currentSong = currentSong % songs.Length;
            GetComponent<AudioSource>().clip = songs[currentSong];
            GetComponent<AudioSource>().Play();
        }
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void pauseMusic()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
    }

    public void resumeMusic()
    {
        gameObject.GetComponent<AudioSource>().enabled = true;
    }
    public void changeMusic()
    {
        GetComponent<AudioSource>().Stop();
        if (currentSong < songs.Length - 1)
        {
            currentSong++;
        }
        else
        {
            currentSong = 0;
        }
        GetComponent<AudioSource>().clip = songs[currentSong];
        GetComponent<AudioSource>().Play();
    }
}
