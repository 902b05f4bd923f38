// Plays the engine's part: creates what the scenes would hold, runs frames through the stand-in in
// stubs/ and prints what each script did.
using UnityEngine;
using UnityEngine.SceneManagement;

// This is the first PlayerPrefs read, made before any manager exists, so it reports what an
// earlier run left in the file.
var run = PlayerPrefs.HasKey("settingsDone1497") ? "Later run, settings kept" : "First run, defaults saved";
var global = Make<GlobalGameObject>();
var music = Make<MusicManager>();
music.songs = [new("Menu theme", 4), new("Race theme", 6)];
var sound = Make<SoundManager>();
sound.soundToPlay = new("Click", 0.5f);
// The printout lists the sources in this order, music first and then the sound effect.
AudioSource[] sources = [music.gameObject.AddComponent<AudioSource>(), sound.gameObject.AddComponent<AudioSource>()];
Make<Loading>();
// At time scale zero, Time.time stays still; the scene still changes on the fourth frame, so the 3
// and 1 split prints it before and after that load.
Time.timeScale = 0;
Frames(3, "Loading, 2 s");
Frames(1, "Loading, 3 s");
Console.WriteLine($"{run}: Level1Time {PlayerPrefs.GetFloat("Level1Time")}, Level2Locked {PlayerPrefs.GetInt("Level2Locked")}");

var wheel = Make<WheelCollider>();
var model = Make<CarWheel>();
model.targetWheel = wheel;
var spinner = Make<rotate>();
var finish = Make<CollisionChecker>().gameObject;
// Only the collider is posed; after the frames, the printout shows the model with the same pose.
wheel.transform.position = new(1, 0.4f, 2);
wheel.transform.Rotate(90, 0, 0);
Frames(30, "30 frames");
Console.WriteLine($"Wheel model {model.transform.position} {model.transform.rotation}\nSpinner {spinner.transform.rotation}");
// The untagged wheel does not trigger the finish, while the BODY-tagged collider below leads to
// scene 3 a second later.
finish.SendMessage("OnTriggerEnter", wheel);
Frames(2, "Wheel in the finish, 2 s");
finish.SendMessage("OnTriggerEnter", new GameObject { tag = "BODY" }.AddComponent<Collider>());
Frames(1, "Body in the finish, 1 s");

// The first MusicManager is still alive, so this one destroys itself and prints False.
var second = Make<MusicManager>();
Console.WriteLine($"Managers alive: {(bool)global}, {(bool)music}, {(bool)sound}; a second one: {(bool)second}");
music.pauseMusic();
Frames(2, "Music paused, 2 frames");
music.resumeMusic();
Frames(1, "Music resumed");
music.changeMusic();
sound.playSound();
Frames(0, "Next track, click");

void Frames(int count, string step)
{
    // Each frame adds one second times Time.timeScale to Time.time.
    for (var i = 0; i < count; i++) Engine.Frame(1);
    var playing = sources.Select(source => source.isPlaying ? source.clip.name : "silent");
    Console.WriteLine($"{step}: scene {SceneManager.activeScene}, playing {string.Join(", ", playing)}");
}

T Make<T>() where T : Component, new() => new GameObject().AddComponent<T>();
