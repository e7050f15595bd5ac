// Stand-in for the Unity engine: UnityEngine.SceneManagement. A scene is a name: loading one destroys the
// objects that are not kept across scenes; the objects made after it belong to it.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.loadScene(sceneName);
    }
}
