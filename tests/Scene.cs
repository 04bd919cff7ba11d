/*
 * Gives the tests a fresh camera and board, makes layouts from their type names, and offers
 * helpers that read, compare and set piece places. StandCleared searches each vertex group for
 * spots and turns that pass the layout's pieceFilter. Match then pairs pieces with those spots so
 * that no two pieces share one. Tests run one at a time because Build tags a new main camera on
 * each call and StartTests swaps the global console output.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scene that the game has: a main camera with its BoardCamera, and the board that the pieces hang under.
static class Scene
{
    public static readonly string[] LayoutNames =
    {
        "PieceBoard", "HexBoardLayout", "RingBoardLayout", "PuzzleBoard2", "Melody",
        "PentagonPuzzleBoard", "PieceBoardLayout", "PentagonPuzzleLayout", "HexagonPuzzleLayout", "PentagonBoard",
        "SquareBoard", "TangramBoard", "PuzzleBoard", "BoardBuilder", "SolaraLayout",
    };

    public static IEnumerable<object[]> Layouts()
    {
        foreach (string name in LayoutNames)
            yield return new object[] { name };
    }

    public static BoardCamera Build()
    {
        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(BoardCamera));
        camera.tag = "MainCamera";
        BoardCamera boardCamera = camera.GetComponent<BoardCamera>();
        boardCamera.pieceParent = (RectTransform)new GameObject("board", typeof(RectTransform)).transform;
        return boardCamera;
    }

    public static IBoardLayout Layout(string name)
    {
        Build();
        // Build runs first so a camera and board exist before the layout is made; a name that
        // matches no type in Assembly-CSharp makes GetType return null, and CreateInstance then
        // throws.
        return (IBoardLayout)Activator.CreateInstance(Type.GetType(name + ", Assembly-CSharp"));
    }

    // Every piece stands on a spot of its own group, its angle a whole number of the group's steps off the spot's.
    public static void AssertOnSpots(IBoardLayout layout)
    {
        foreach (Piece piece in layout.pieces)
        {
            PointSet set = layout.vertexGroups[piece.groupIndex];
            int spot = set.Points.FindIndex(point => Vector2.Distance(point, piece.transform.localPosition) < 1f);
            Assert.True(spot >= 0, piece.gameObject.name + " stands on no spot");
            // The difference is measured in group steps: with symmetry 4, 180 degrees gives 2
            // steps and passes, while 45 gives 0.5 and fails.
            float steps = Mathf.DeltaAngle(set.Points[spot].z, piece.transform.eulerAngles.z) * set.Symmetry / 360f;
            Assert.True(Mathf.Abs(steps - Mathf.Round(steps)) < 0.01f, piece.gameObject.name + " stands at an angle off its spot");
        }
    }

    // A point that turns the circle: its centre, or for a ring the middle of its band on the side away from the board's centre.
    public static Vector2 ClickPoint(BoardRegion circle)
    {
        if (circle.innerRadius == 0f)
            return circle.center;
        // Steps out from the centre along the centre's own direction to the middle of the band: a
        // ring at (0, 200) with radii 100 and 50 yields (0, 275).
        return circle.center + (circle.radius + circle.innerRadius) / 2f / circle.center.magnitude * circle.center;
    }

    // Each piece's x, y and angle.
    public static List<Vector3> Places(IBoardLayout layout)
    {
        return layout.pieces.ConvertAll(p => new Vector3(p.transform.localPosition.x, p.transform.localPosition.y, p.transform.eulerAngles.z));
    }

    public static void AssertPlaces(List<Vector3> expected, IBoardLayout layout)
    {
        List<Vector3> actual = Places(layout);
        for (int i = 0; i < expected.Count; i++)
        {
            Assert.True(Vector2.Distance(expected[i], actual[i]) < 0.01f, "piece" + i + " has moved");
            Assert.True(Mathf.Abs(Mathf.DeltaAngle(expected[i].z, actual[i].z)) < 0.01f, "piece" + i + " has turned");
        }
    }

    public static void Stand(Transform t, Vector3 spot, float angle)
    {
        // Only x and y are taken from the spot, since the cast drops z, which holds the spot's
        // angle.
        t.localPosition = (Vector2)spot;
        t.rotation = Quaternion.Euler(0f, 0f, angle);
    }

    // Stands the pieces where every one passes the check: a matching, group by group, of pieces to spots and turns.
    public static void StandCleared(IBoardLayout layout)
    {
        for (int g = 0; g < layout.vertexGroups.Count; g++)
        {
            PointSet set = layout.vertexGroups[g];
            List<Piece> group = layout.pieces.FindAll(p => p.groupIndex == g);
            var fits = new List<List<(int spot, float angle)>>();
            foreach (Piece piece in group)
            {
                var options = new List<(int spot, float angle)>();
                // Tries every spot with every turn a whole step off that spot's angle, and keeps
                // the ones pieceFilter accepts; this moves the piece as a side effect.
                for (int s = 0; s < set.Points.Count; s++)
                {
                    for (int k = 0; k < set.Symmetry; k++)
                    {
                        float angle = set.Points[s].z + k * 360f / set.Symmetry;
                        Stand(piece.transform, set.Points[s], angle);
                        if (layout.pieceFilter(piece))
                            options.Add((s, angle));
                    }
                }
                fits.Add(options);
            }
            // owner maps each spot to the piece holding it, with -1 for free; seen is fresh for
            // each piece so one search visits a spot at most once.
            int[] owner = new int[set.Points.Count];
            var chosen = new (int spot, float angle)[group.Count];
            Array.Fill(owner, -1);
            for (int i = 0; i < group.Count; i++)
                Assert.True(Match(i, fits, owner, chosen, new bool[set.Points.Count]), layout.GetType().Name + ": no spot passes for a piece of group " + g);
            for (int i = 0; i < group.Count; i++)
                Stand(group[i].transform, set.Points[chosen[i].spot], chosen[i].angle);
        }
    }

    /// <summary>
    /// Augmenting-path matching: a piece takes a free spot, or a taken one whose owner can be moved
    /// to another of its options, and seen stops the recursion from looping; on success the owners
    /// and choices along the path are rewritten.
    /// </summary>
    static bool Match(int piece, List<List<(int spot, float angle)>> fits, int[] owner, (int spot, float angle)[] chosen, bool[] seen)
    {
        foreach (var option in fits[piece])
        {
            if (seen[option.spot])
                continue;
            seen[option.spot] = true;
            if (owner[option.spot] < 0 || Match(owner[option.spot], fits, owner, chosen, seen))
            {
                owner[option.spot] = piece;
                chosen[piece] = option;
                return true;
            }
        }
        return false;
    }
}
