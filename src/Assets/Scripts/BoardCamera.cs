using System;
using UnityEngine;

// The script on the main camera: it starts the game and reads the clicks.
public class BoardCamera : MonoBehaviour
{
    // The board that all pieces hang under.
    public RectTransform pieceParent;
    // The name of the layout class to play, set in the scene.
    public string layoutName = "PieceBoard";
    public IBoardLayout layout;

    void Start()
    {
        layout = (IBoardLayout)Activator.CreateInstance(Type.GetType(layoutName));
        layout.Setup();
    }

    // A left click turns the circle under the mouse one step counterclockwise, a right click one step clockwise.
    void Update()
    {
        int steps = Input.GetMouseButtonDown(0) ? 1 : Input.GetMouseButtonDown(1) ? -1 : 0;
        if (steps == 0)
            return;
        layout.Rotate(Input.mousePosition - pieceParent.position, steps);
        if (layout.IsCleared())
            Debug.Log("Clear!");
    }
}
