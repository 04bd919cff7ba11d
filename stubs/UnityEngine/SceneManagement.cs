// A stand-in for Unity, not Unity's code: PieceBoard only has a using of this namespace.
// A namespace reaches another assembly only through a type in it, so it holds an empty one.

namespace UnityEngine.SceneManagement
{
    static class SceneManagementNamespace
    {
    }
}
