// Stand-in for the Unity engine's modules and the TextMesh Pro package (neither is Unity itself):
// scene loading, UI images, text and the shadow setting, keeping only their state.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode { Single }

    /// <summary>A load takes effect at the end of the frame; sceneLoaded then tells the host.</summary>
    public static class SceneManager
    {
        static Scene active;
        internal static string pending;
        public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) => pending = sceneName;
        public static Scene GetActiveScene() => active;

        internal static void Reset(string sceneName)
        {
            sceneLoaded = null;
            pending = null;
            active = new Scene { name = sceneName };
        }

        internal static void Finish(string sceneName)
        {
            pending = null;
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class RawImage : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public Texture texture;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
        public UnityEngine.Color color = new UnityEngine.Color(1, 1, 1, 1);
    }
}
