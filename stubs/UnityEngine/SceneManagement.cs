// Stand-in for UnityEngine.SceneManagement (loads complete at the start of the next Engine.Step) and the UnityEngine.Networking namespace.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { UnityStandIn.Engine.pendingScene = sceneName; }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(UnityStandIn.Engine.buildList[sceneBuildIndex], mode); }
        public static Scene GetActiveScene() { return UnityStandIn.Engine.activeScene; }
    }
}

namespace UnityEngine.Networking
{
    // Only `using UnityEngine.Networking;` is needed; a namespace exists in metadata only when it holds a type.
    internal static class NamespaceAnchor { }
}
