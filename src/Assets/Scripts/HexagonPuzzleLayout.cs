/*
 * Builds a hexagonal two-circle puzzle board by filling the inherited pieces, guideCircles,
 * vertexGroups and pieceFilter fields in the constructor. Two guide regions are centred at x =
 * ∓Size/2. Then 19 segment-shaped pieces and 10 triangular pieces are created as non-raycast UI
 * Images under the camera's piece parent, and each group is drawn with its own pair of per-colour
 * materials of the Unlit/piece shader. Each group also gets a PointSet of positions whose z
 * component carries an angle in degrees. The filter built last reads guideCircles[1] each time it
 * is called.
 */
using System;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;



internal class HexagonPuzzleLayout : IBoardLayout
{
    private readonly Color[] colors = new Color[]
    {
        Color.blue,
        Color.cyan
    };

    private readonly int[] pieceCounts = new int[2] { 19, 10 };
    /// <summary>
    /// Shape 0 is a vertical segment of length Size. Shape 1 is an equilateral triangle of side
    /// Size centred on the origin, with circumradius Size/√3 ≈ 277. The static Size and Sqrt3 are
    /// already set when this initializer runs.
    /// </summary>
    private readonly Vector2[][] shapeVertices = new Vector2[2][]
    {
        new Vector2[2]
        {
            Size / 2f * Vector2.up,
            Size / 2f * Vector2.down
        },
        new Vector2[3]
        {
            Size / Sqrt3 * Vector2.up,
            new Vector2(Size / 2f, -Size / 2f / Sqrt3),
            new Vector2(-Size / 2f, -Size / 2f / Sqrt3)
        }
    };

    public HexagonPuzzleLayout()
    {
        RectTransform t = Camera.main.GetComponent<BoardCamera>().pieceParent;
        Shader v = Shader.Find("Unlit/piece");
        pieces = new List<Piece>();
        guideCircles = new BoardRegion[]
        {
            new BoardRegion(-Size / 2f, 0f, Size, 6, 0f),
            new BoardRegion(Size / 2f, 0f, Size, 6, 0f)
        };
        InitializeRegions();

        Material[] w = new Material[colors.Length];
        float y = Size;
        for (int i = 0; i < colors.Length; i++)
        {
            w[i] = new Material(v);
            w[i].SetColor("_Color", colors[i]);
            w[i].SetFloat("_Line", 1f / y);
            // Circle values are in units of the rect side y. With y = Size, unit-radius circles at
            // (±√3/2, 0) both pass through (0, ±1/2), which are the shape-0 vertices divided by
            // Size.
            w[i].SetVector("_Circle1", new Vector4(-Sqrt3 / 2f, 0f, 1f, 1f));
            w[i].SetVector("_Circle2", new Vector4(Sqrt3 / 2f, 0f, 1f, 1f));
        }

        int j;
        for (j = 0; j < pieceCounts[0]; j++)
        {
            GameObject g = new GameObject(string.Format("piece{0}", pieces.Count), new Type[] { typeof(RectTransform), typeof(Piece), typeof(Image) });
            g.transform.SetParent(t, false);
            (g.transform as RectTransform).sizeDelta = y * Vector2.one;

            Piece piece = g.GetComponent<Piece>();

            // Of the 19 segment pieces, 7 get colour 0 and 12 get colour 1. Names use
            // pieces.Count, so the numbering continues across groups.
            piece.ColorIndex = j < 7 ? 0 : 1;
            piece.ShapeIndex = 0;
            piece.GroupIndex = 0;
            piece.Vertices = shapeVertices[0];

            Image img = g.GetComponent<Image>();
            img.material = w[piece.ColorIndex];
            img.raycastTarget = false;
            pieces.Add(piece);
        }

        vertexGroups = new List<PointSet>();

        vertexGroups.Add(new PointSet()
        {
            Symmetry = 2,
            Points = new List<Vector3>()
        });

        List<Vector3> line = vertexGroups[0].Points;
        for (int i = 0; i < 6; i++)
        {
            // Each step adds four points with the angle in z: one at radius Size/2 around each
            // centre, and one at radius Size·√3/2 around each centre at a 30° offset. That gives
            // 24 points before RemoveDuplicates. Some positions coincide: left i = 0 and right i =
            // 3 both land at (0, 0), with z 90 and 270.
            line.Add(Size / 2f * (Vector3)UnitCircle.FromDegrees(60 * i) + new Vector3(-Size / 2f, 0f, 60 * i + 90));
            line.Add(Size / 2f * (Vector3)UnitCircle.FromDegrees(60 * i) + new Vector3(Size / 2f, 0f, 60 * i + 90));
            line.Add(Size * Sqrt3 / 2f * (Vector3)UnitCircle.FromDegrees(60 * i + 30) + new Vector3(-Size / 2f, 0f, 60 * i + 30));
            line.Add(Size * Sqrt3 / 2f * (Vector3)UnitCircle.FromDegrees(60 * i + 30) + new Vector3(Size / 2f, 0f, 60 * i + 30));
        }

        vertexGroups[0].RemoveDuplicates();

        {
            // The triangle rect is 2·Size/√3 ≈ 554 wide, so the circumradius Size/√3 is 0.5 in
            // rect units and Circle4 passes through the triangle's vertices.
            y = Size * 2f / Sqrt3;
            for (int i = 0; i < colors.Length; i++)
            {
                // Replacing these array entries does not change the shape-0 images, which already
                // hold references to the earlier Material objects.
                w[i] = new Material(v);
                w[i].SetColor("_Color", colors[i]);
                w[i].SetFloat("_Line", 1f / y);
                w[i].SetVector("_Circle1", new Vector4(-Sqrt3 / 2f, 0.5f, Sqrt3 / 2f, -1f));
                w[i].SetVector("_Circle2", new Vector4(Sqrt3 / 2f, 0.5f, Sqrt3 / 2f, -1f));
                w[i].SetVector("_Circle3", new Vector4(0f, -1f, Sqrt3 / 2f, -1f));
                w[i].SetVector("_Circle4", new Vector4(0f, 0f, 0.5f, 1f));
            }

            for (j = 0; j < pieceCounts[1]; j++)
            {
                GameObject g = new GameObject(string.Format("piece{0}", pieces.Count), new Type[] { typeof(RectTransform), typeof(Piece), typeof(Image) });
                g.transform.SetParent(t, false);
                (g.transform as RectTransform).sizeDelta = y * Vector2.one;

                Piece piece = g.GetComponent<Piece>();

                piece.ColorIndex = j < 4 ? 0 : 1;
                piece.ShapeIndex = 1;
                piece.GroupIndex = 1;
                piece.Vertices = shapeVertices[1];

                Image img = g.GetComponent<Image>();
                img.material = w[piece.ColorIndex];
                img.raycastTarget = false;
                pieces.Add(piece);
            }

            vertexGroups.Add(new PointSet()
            {
                Symmetry = 3,
                Points = new List<Vector3>()
            });

            line = vertexGroups[1].Points;
            for (int i = 0; i < 6; i++)
            {
                line.Add(Size / Sqrt3 * (Vector3)UnitCircle.FromDegrees(60 * i + 30) + new Vector3(-Size / 2f, 0f, 60 * i));
                line.Add(Size / Sqrt3 * (Vector3)UnitCircle.FromDegrees(60 * i + 30) + new Vector3(Size / 2f, 0f, 60 * i));
            }

            vertexGroups[1].RemoveDuplicates();
        }

        // True when a piece's colour-1 flag equals whether it is inside the right region. Colour 1
        // inside or colour 0 outside passes; the other two cases fail.
        pieceFilter = p => (p.ColorIndex == 1) == guideCircles[1].Contains(p.transform.localPosition);
    }

    private static readonly float Sqrt3 = Mathf.Sqrt(3f);
    private static readonly float Size = 480f;
}
