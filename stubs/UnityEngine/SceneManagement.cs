// Stand-in for Unity's SceneManager: a scene is the list of root components in Engine.Scenes.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string sceneName;

        public Scene(string name) { sceneName = name; }

        public string name { get { return sceneName; } }
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene() { return active; }

        /// <summary>The scene loads at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName, null); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestScene(sceneName, op);
            return op;
        }
    }
}
