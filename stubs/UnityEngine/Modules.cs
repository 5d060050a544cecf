// Stand-in for Unity's scene manager and UI text.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex; }

    public static class SceneManager
    {
        // The host's scene builders by build index.
        public static Action[] scenes;
        internal static int? pending;
        internal static int active;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        // Loads at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}
