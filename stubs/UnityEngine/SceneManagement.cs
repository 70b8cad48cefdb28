// Stand-in for Unity's scene management: the host registers the build's scene list. Unity is the
// scripts' host and is not on this machine; see README.md.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name => Engine.scenes[buildIndex].name;
        public string path => Engine.ScenePath(name);
    }

    public class AsyncOperation { }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string nameOrPath) => Engine.RequestLoad(Engine.SceneIndex(nameOrPath), 0);
        public static void LoadScene(int buildIndex) => Engine.RequestLoad(buildIndex, 0);
        /// <summary>Done on the next frame.</summary>
        public static AsyncOperation LoadSceneAsync(string nameOrPath)
        {
            Engine.RequestLoad(Engine.SceneIndex(nameOrPath), 1);
            return new AsyncOperation();
        }
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
        public static Scene GetSceneAt(int index) => GetActiveScene();
    }
}
