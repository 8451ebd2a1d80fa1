// Stand-in for UnityEngine.SceneManagement: the game has one scene and loads no other.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
