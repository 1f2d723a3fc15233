// Stand-in for Unity's scene loading (UnityEngine.SceneManagement), written for this project: the
// game has one scene, which the host's builder builds again at the end of the frame of a LoadScene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex => 0;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene();

        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad();
    }
}
