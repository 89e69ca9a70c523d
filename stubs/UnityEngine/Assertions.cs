// Stand-in for the UnityEngine.Assertions namespace, which the game names but does not call (Unity is not rebuilt; see README).
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
