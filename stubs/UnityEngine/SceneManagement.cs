// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): the host gives the build's scene
// list, and a load takes effect at the next frame.
using StandIn;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.scene < 0 ? "" : Host.scenes[Host.scene], buildIndex = Host.scene };
        }

        public static void LoadScene(string sceneName)
        {
            // Only exact entries of the host's list match here, while Unity also accepts a scene
            // path.
            int index = System.Array.IndexOf(Host.scenes, sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Host.pending = index;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Host.scenes.Length)
            {
                Debug.LogError("Cannot load scene: Invalid scene index " + sceneBuildIndex);
                return;
            }
            Host.pending = sceneBuildIndex;
        }
    }
}
