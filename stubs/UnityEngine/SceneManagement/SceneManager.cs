// Engine stand-in: SceneManager; the start builds each scene through Player.SceneBuilder.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string sceneName;
        public string name => sceneName;
        public int buildIndex => System.Array.IndexOf(Player.SceneNames, sceneName);
        public bool IsValid() => !string.IsNullOrEmpty(sceneName);
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { sceneName = Player.sceneName };
        public static void LoadScene(string sceneName) => Player.LoadScene(sceneName);
        /// <summary>
        /// An index outside Player.SceneNames throws here, where Unity logs an error and loads
        /// nothing.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Player.LoadScene(Player.SceneNames[sceneBuildIndex]);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Player.sceneLoads.Add((op, sceneName, Time.frameCount));
            return op;
        }
    }
}
