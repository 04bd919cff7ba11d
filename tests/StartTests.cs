/*
 * Drives BoardCamera as the game runs it: Start once through SendMessage, then one Update for each
 * simulated click, with Input set beforehand. The test checks that guides come first under the
 * board and the pieces after them. It also checks that a left then right click on the left circle
 * turns the pieces and puts them back, that a click off the circles changes nothing, and that a
 * cleared board logs Clear!.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    // As the player stand-in drives it: the board in the middle of the screen, Start once, then an Update a frame.
    [Fact]
    public void TheCameraStartsTheLayoutAndTurnsTheCircleThatIsClicked()
    {
        BoardCamera boardCamera = Scene.Build();
        Transform board = boardCamera.pieceParent;
        board.position = new Vector3(960f, 540f, 0f);
        boardCamera.layoutName = "PentagonBoard";
        // A fixed seed makes the scramble repeatable.
        UnityEngine.Random.InitState(7);
        boardCamera.gameObject.SendMessage("Start");

        IBoardLayout layout = boardCamera.layout;
        int guides = layout.guideCircles.Length;
        Assert.Equal(guides + layout.pieces.Count, board.childCount);
        for (int i = 0; i < guides; i++)
        {
            Assert.Equal("guide" + i, board.GetChild(i).gameObject.name);
            Assert.Equal(layout.guideCircles[i].center, (Vector2)board.GetChild(i).localPosition);
            Assert.NotNull(board.GetChild(i).GetComponent<Image>().material);
        }
        Assert.Equal(layout.pieces[0].transform, board.GetChild(guides));
        Scene.AssertOnSpots(layout);

        // The left circle's screen point is the board's screen position (960, 540) plus the
        // circle's local centre.
        Vector3 leftCircle = board.position + (Vector3)layout.guideCircles[0].center;
        List<Vector3> scrambled = Scene.Places(layout);
        Assert.Equal("", Clicks(boardCamera, leftCircle, 0));
        Assert.NotEqual(scrambled, Scene.Places(layout));
        Assert.Equal("", Clicks(boardCamera, leftCircle, 1));
        Scene.AssertPlaces(scrambled, layout);

        Clicks(boardCamera, new Vector3(10f, 10f, 0f), 0);
        Scene.AssertPlaces(scrambled, layout);

        Scene.StandCleared(layout);
        // The log text from both clicks is joined, so either click may be the one that writes
        // Clear!.
        Assert.Contains("Clear!", Clicks(boardCamera, leftCircle, 0) + Clicks(boardCamera, leftCircle, 1));
    }

    // One frame with a click of the button at the screen point; returns what the game logged.
    static string Clicks(BoardCamera boardCamera, Vector3 point, int button)
    {
        TextWriter output = Console.Out;
        StringWriter log = new StringWriter();
        // Output is captured only around this Update and restored afterwards, so the returned text
        // holds just what that frame wrote.
        Console.SetOut(log);
        Input.mousePosition = point;
        Input.mouseButtonDown = button;
        boardCamera.gameObject.SendMessage("Update");
        Console.SetOut(output);
        return log.ToString();
    }
}
