using UnityEngine;

// The script on the main camera.
public class BoardCamera : MonoBehaviour
{
    // The board that all pieces hang under.
    public RectTransform pieceParent;
}
