using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one class runs the tests one at a time, each from a clean start.
public class ScriptTests
{
    private static readonly AudioClip[] songs = [new("a", 2), new("b", 2), new("c", 2)];
    private readonly AudioSource source;

    public ScriptTests()
    {
        Engine.Reset();
        // Deleting the file makes the first PlayerPrefs read find no keys, so each test starts as
        // a first run.
        File.Delete(PlayerPrefs.filePath = Path.GetTempPath() + "ScriptTests.txt");
        source = Make<AudioSource>();
    }

    private static int Frames(int count, float seconds = 1)
    {
        for (var i = 0; i < count; i++) Engine.Frame(seconds);
        return SceneManager.activeScene;
    }

    private static T Make<T>() where T : Component, new() => new GameObject().AddComponent<T>();

    private MusicManager Music()
    {
        var music = source.gameObject.AddComponent<MusicManager>();
        music.songs = songs;
        return music;
    }

    [Fact]
    public void LoadingFromAPausedSceneLoadsScene2After3Seconds()
    {
        Time.timeScale = 0;
        Make<Loading>();
        // Time scale zero keeps Time.time still, yet the scene stays 0 for three frames and turns
        // 2 on the fourth.
        Assert.Equal(0, Frames(3));
        Assert.Equal(2, Frames(1));
    }

    [Fact]
    public void FinishLoadsScene3ASecondAfterTheBodyNotAWheel()
    {
        var finish = Make<CollisionChecker>().gameObject;
        // An untagged wheel collider does not start the finish, so two frames later no load is
        // pending.
        finish.SendMessage("OnTriggerEnter", Make<WheelCollider>());
        Frames(2);
        finish.SendMessage("OnTriggerEnter", new GameObject { tag = "BODY" }.AddComponent<Collider>());
        // Two half-second frames give scene 0 at 0.5 s and scene 3 at 1.0 s, which pins the
        // one-second delay.
        Assert.Equal(0, Frames(1, 0.5f));
        Assert.Equal(3, Frames(1, 0.5f));
    }

    [Fact]
    public void WheelModelFollowsTheColliderPose()
    {
        var model = Make<CarWheel>();
        model.targetWheel = Make<WheelCollider>();
        // Rotation (0,1,0,0) is a half turn about Y; exact equality shows that the model takes the
        // collider's pose unchanged.
        var pose = (new Vector3(4, 5, 6), new Quaternion(0, 1, 0, 0));
        (model.targetWheel.transform.position, model.targetWheel.transform.rotation) = pose;
        Frames(1);
        Assert.Equal(pose, (model.transform.position, model.transform.rotation));
    }

    [Fact]
    public void SpinnerTurnsToMinus90AboutXIn30Frames()
    {
        var spinner = Make<rotate>();
        Frames(30);
        // -90° about X is (sin -45°, 0, 0, cos 45°), about (-0.7071, 0, 0, 0.7071), compared to
        // four places because it comes from float arithmetic.
        Assert.Equal(-0.7071, spinner.transform.rotation.x, 4);
        Assert.Equal(0.7071, spinner.transform.rotation.w, 4);
    }

    [Fact]
    public void FirstManagersSurviveSceneLoadsAndSecondsDestroyThemselves()
    {
        MonoBehaviour[] Managers() => [Make<GlobalGameObject>(), Make<MusicManager>(), Make<SoundManager>()];
        var first = Managers();
        SceneManager.LoadScene(1);
        // Assert.False goes through Object's bool conversion, so it checks that the second
        // managers are destroyed, while the first ones outlive LoadScene(1).
        Assert.All(Managers(), manager => Assert.False(manager));
        Assert.All(first, manager => Assert.True(manager));
    }

    [Fact]
    public void MusicRepeatsTheSongAndWrapsAnIndexPastTheEnd()
    {
        var music = Music();
        // After 3 s the first 2-second song has ended, so playing songs[0] again shows it was
        // restarted.
        Frames(3);
        Assert.True(source.isPlaying && source.clip == songs[0]);
        source.Stop();
        // With three songs, an index of 5 gives songs[2] on the next frame.
        music.currentSong = 5;
        Frames(1);
        Assert.Same(songs[2], source.clip);
    }

    [Fact]
    public void PausedMusicStaysSilentAndResumesFromTheStart()
    {
        var music = Music();
        Frames(1);
        music.pauseMusic();
        Frames(1);
        Assert.False(source.isPlaying);
        music.resumeMusic();
        // Time reaches 3.9 s; the clip first played at 1 s would have ended at 3 s, so isPlaying
        // shows that it was started again after resume.
        Frames(2, 0.95f);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void NextTrackPlaysAtOnceAndWrapsToTheFirst()
    {
        var music = Music();
        music.changeMusic();
        // No frame runs here, so changeMusic itself plays the next song.
        Assert.True(source.isPlaying && source.clip == songs[1]);
        music.changeMusic();
        music.changeMusic();
        // Three changes from index 0 come back to the first song.
        Assert.Same(songs[0], source.clip);
    }

    [Fact]
    public void SoundEffectCutsOffTheClipPlaying()
    {
        var sound = source.gameObject.AddComponent<SoundManager>();
        sound.soundToPlay = songs[0];
        source.clip = new("long", 10);
        source.Play();
        sound.playSound();
        Frames(2);
        // At 2 s the 2-second effect has just ended, while the 10-second clip would still play had
        // it not been replaced on the shared source.
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void FirstRunSavesDefaultsAndALaterRunKeepsProgress()
    {
        Make<GlobalGameObject>();
        Frames(1);
        // Reset drops the cached values, so these asserts read what GlobalGameObject saved to the
        // file.
        Engine.Reset();
        Assert.Equal((55, 70, 0, 1), (PlayerPrefs.GetFloat("Level1Time"), PlayerPrefs.GetFloat("Level10Time"), PlayerPrefs.GetInt("Level1Locked"), PlayerPrefs.GetInt("Level10Locked")));
        Assert.True(PlayerPrefs.HasKey("car5Locked") && PlayerPrefs.GetInt("car5Locked") == 0);
        PlayerPrefs.SetInt("Level2Locked", 0);
        // The second run finds the saved keys and leaves Level2Locked at 0 instead of restoring
        // its default.
        Make<GlobalGameObject>();
        Frames(1);
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Locked"));
    }
}
