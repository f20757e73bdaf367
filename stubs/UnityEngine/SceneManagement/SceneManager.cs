// Stand-in for Unity's scene loading.
namespace UnityEngine.SceneManagement;

public struct Scene { public string name; }

public static class SceneManager {
    static Scene active;
    public static Scene GetActiveScene() => active;
    /// <summary>
    /// Unlike Unity, which finishes a load on the next frame, this stub swaps at once and drops
    /// every component.
    /// </summary>
    public static void LoadScene(string sceneName) { GameObject.components.Clear(); active.name = sceneName; }
}
