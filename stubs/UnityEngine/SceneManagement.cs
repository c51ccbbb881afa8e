// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): the host builds the named scene
// at the start of the next frame.
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name
        {
            get { return Engine.SceneName; }
        }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene();
        }
    }
}
