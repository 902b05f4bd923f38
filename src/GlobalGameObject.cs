/*
 * Keeps one persistent object that holds shared click and currency audio clips and, on the first
 * launch, seeds PlayerPrefs with default per-level time values and lock flags. Awake decides which
 * copy survives before Start writes any settings, and OnDestroy clears the static slot only for
 * the surviving copy.
 */
using UnityEngine;

public class GlobalGameObject : MonoBehaviour
{
    private static GlobalGameObject instance = null;
    public AudioClip clickSound;
    public AudioClip bucksSpentAudio;
    public AudioClip bucksAddedAudio;
    void Awake()
    {
        // A copy arriving with a later scene is destroyed immediately, so only the first instance
        // persists; the destroyed copy's OnDestroy leaves the static reference untouched.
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
        // The marker key is written along with the defaults, so later launches skip seeding and
        // keep saved progress.
        if (PlayerPrefs.HasKey("settingsDone1497"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("settingsDone1497", 24180);
            PlayerPrefs.SetFloat("Level1Time", 55);
            PlayerPrefs.SetFloat("Level2Time", 70);
            PlayerPrefs.SetFloat("Level3Time", 80);
            PlayerPrefs.SetFloat("Level4Time", 80);
            PlayerPrefs.SetFloat("Level5Time", 80);
            PlayerPrefs.SetFloat("Level6Time", 100);
            PlayerPrefs.SetFloat("Level7Time", 90);
            PlayerPrefs.SetFloat("Level8Time", 110);
            PlayerPrefs.SetFloat("Level9Time", 90);
            PlayerPrefs.SetFloat("Level10Time", 70);

            // Only level 1 and the five car keys start at 0; levels 2 to 10 start at 1.
            PlayerPrefs.SetInt("Level1Locked", 0);
            PlayerPrefs.SetInt("Level2Locked", 1);
            PlayerPrefs.SetInt("Level3Locked", 1);
            PlayerPrefs.SetInt("Level4Locked", 1);
            PlayerPrefs.SetInt("Level5Locked", 1);
            PlayerPrefs.SetInt("Level6Locked", 1);
            PlayerPrefs.SetInt("Level7Locked", 1);
            PlayerPrefs.SetInt("Level8Locked", 1);
            PlayerPrefs.SetInt("Level9Locked", 1);
            PlayerPrefs.SetInt("Level10Locked", 1);
            PlayerPrefs.SetInt("car1Locked", 0);
            PlayerPrefs.SetInt("car2Locked", 0);
            PlayerPrefs.SetInt("car3Locked", 0);
            PlayerPrefs.SetInt("car4Locked", 0);
            PlayerPrefs.SetInt("car5Locked", 0);
            // Save writes these values to disk now rather than waiting for a clean application
            // quit.
            PlayerPrefs.Save();
        }
       
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
