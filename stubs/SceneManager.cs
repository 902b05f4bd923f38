// Stands in for the Unity engine's scene loads; the host creates what a scene holds.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static int activeScene { get; internal set; }

    public static void LoadScene(int sceneBuildIndex)
    {
        Engine.objects.Where(obj => !obj.kept).ToList().ForEach(Object.DestroyImmediate);
        activeScene = sceneBuildIndex;
    }

    public static void LoadSceneAsync(int sceneBuildIndex) => LoadScene(sceneBuildIndex);
}
