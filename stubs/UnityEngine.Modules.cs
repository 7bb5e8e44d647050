// Part of the plain stand-in for the Unity engine.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // Takes effect at the start of the next frame, as in Unity.
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.active };
    }
}
