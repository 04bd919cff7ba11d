// A stand-in for the Unity player, not Unity's code. It does Unity's part and no more: builds the scene that the game
// expects, sends the main camera's Start, then runs one frame for each line of standard input, and prints the board in
// place of rendering it.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: dotnet run --project stubs/Player -- <LayoutName> [seed]");
            return 2;
        }

        // The scene: the board in the middle of a 1920x1080 screen, and the main camera with the game's script.
        GameObject board = new GameObject("board", typeof(RectTransform));
        board.transform.position = new Vector3(960f, 540f, 0f);
        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(BoardCamera));
        camera.tag = "MainCamera";
        BoardCamera boardCamera = camera.GetComponent<BoardCamera>();
        boardCamera.pieceParent = (RectTransform)board.transform;
        boardCamera.layoutName = args[0];
        if (args.Length > 1)
            Random.InitState(int.Parse(args[1], CultureInfo.InvariantCulture));

        camera.SendMessage("Start");
        Draw(board.transform);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // "x y" is a left click at that screen point, "x y right" a right click.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Input.mousePosition = new Vector3(float.Parse(words[0], CultureInfo.InvariantCulture), float.Parse(words[1], CultureInfo.InvariantCulture), 0f);
            Input.mouseButtonDown = words.Length > 2 && words[2] == "right" ? 1 : 0;
            camera.SendMessage("Update");
            Draw(board.transform);
        }
        return 0;
    }

    // One line per child of the board: its name, x, y, angle, and the colour of its material where it has an Image.
    static void Draw(Transform board)
    {
        for (int i = 0; i < board.childCount; i++)
        {
            Transform child = board.GetChild(i);
            string line = string.Format(CultureInfo.InvariantCulture, "{0} {1:0.##} {2:0.##} {3:0.##}", child.gameObject.name, child.localPosition.x, child.localPosition.y, child.eulerAngles.z);
            Image image = child.GetComponent<Image>();
            if (image != null)
            {
                Color color = image.material.color;
                line += string.Format(CultureInfo.InvariantCulture, " {0:0.##} {1:0.##} {2:0.##} {3:0.##}", color.r, color.g, color.b, color.a);
            }
            Console.WriteLine(line);
        }
    }
}
