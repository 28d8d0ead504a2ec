// Stands in for UnityEngine.SceneManagement: scenes come from the host's scene table
// (Engine.RegisterScene); a load happens at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        /// <summary>
        /// The scene's place in the scene table's registration order; -1 for an unknown name.
        /// </summary>
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// At the end of the frame, destroys the current scene's objects (not those kept with
        /// DontDestroyOnLoad) and builds the named scene.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return GetSceneByName(Engine.sceneName);
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene { name = name, buildIndex = Engine.SceneIndex(name) };
        }
    }
}
