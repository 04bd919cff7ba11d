// A stand-in for Unity, not Unity's code: the mouse, as the player stand-in sets it for one frame.

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;
        // The button pressed in this frame: 0 left, 1 right, -1 none.
        public static int mouseButtonDown = -1;

        public static bool GetMouseButtonDown(int button)
        {
            return button == mouseButtonDown;
        }
    }
}
