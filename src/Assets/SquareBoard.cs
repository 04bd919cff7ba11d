/*
 * Builds a board of 35 UI pieces in three shape groups of 12, 16 and 7, with four guide regions, a
 * per-piece region test, and one PointSet of points per group. The constructor assigns
 * guideCircles and calls InitializeRegions before it defines the filter that reads those regions.
 * Then, for each group, it refills the shared materials array, creates the group's pieces under
 * the camera's piece parent, and appends the group's points. Group i uses shapeIndex, groupIndex
 * and shapeCorners i, so counts, shapeCorners and vertexGroups must stay in the same order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

class SquareBoard : IBoardLayout
{
    private static readonly float sqrt2 = Mathf.Sqrt(2.0f);
    private static readonly float sqrt3 = Mathf.Sqrt(3.0f);
    /// <summary>
    /// Angles of 15° (π/12 rad); sin15 ≈ 0.259 and cos15 ≈ 0.966.
    /// </summary>
    private static readonly float sin15 = Mathf.Sin(Mathf.PI / 12.0f);
    private static readonly float cos15 = Mathf.Cos(Mathf.PI / 12.0f);
    private static readonly float size = 400.0f;
    /// <summary>
    /// smallRadius = 800·sin15 ≈ 207.1, the radius of the top and bottom guide regions.
    /// </summary>
    private static readonly float smallRadius = 2.0f * size * sin15;

    /// <summary>
    /// One color per colorIndex; these materials set only _Color, not _Color2.
    /// </summary>
    readonly Color[] colors = new Color[] {
        new Color(1.0f, 0.0f, 0.5f),
        new Color(0.5f, 0.0f, 1.0f),
        new Color(0.0f, 1.0f, 0.5f),
    };
    /// <summary>
    /// Group 0's 12 pieces and group 1's 16 pieces match the 12 and 16 points their vertex loops
    /// add.
    /// </summary>
    readonly int[] counts = new int[] { 12, 16, 7 };
    /// <summary>
    /// Shape 0 corners are about (141.4, 141.4), (-37.9, 37.9) and (37.9, -37.9). Shape 1 corners
    /// are (0, 141.4), (103.5, -37.9) and (-103.5, -37.9). Shape 2 is a square at (±103.5, ±103.5).
    /// The fourth, empty entry is not taken by any group.
    /// </summary>
    readonly Vector2[][] shapeCorners = new Vector2[][] {
        new Vector2[] {
            size / 2.0f / sqrt2 * Vector2.one,
            new Vector2(-0.5f / sqrt2 + sin15, 1.5f / sqrt2 - cos15) * size,
            new Vector2(1.5f / sqrt2 - cos15, -0.5f / sqrt2 + sin15) * size,
        },
        new Vector2[] {
            size / 2.0f / sqrt2 * Vector2.up,
            new Vector2(-1f / sqrt2 + cos15, -0.5f / sqrt2 + sin15) * size,
            new Vector2(1f / sqrt2 - cos15, -0.5f / sqrt2 + sin15) * size,
        },
        new Vector2[] {
            new Vector2(-sqrt2 / 2.0f + cos15, sin15) * size,
            new Vector2(sqrt2 / 2.0f - cos15, sin15) * size,
            new Vector2(-sqrt2 / 2.0f + cos15, -sin15) * size,
            new Vector2(sqrt2 / 2.0f - cos15, -sin15) * size,
        },
        new Vector2[] { },
    };

    public SquareBoard()
    {
        // Requires a main camera carrying a BoardCamera component; all pieces are parented to its
        // pieceParent.
        var background = Camera.main.GetComponent<BoardCamera>().pieceParent;
        var shader = Shader.Find("Unlit/piece");
        pieces = new List<Piece>();
        // The top and bottom regions sit at y = ±282.8 with radius 207.1; the left and right
        // regions sit at x = ±282.8 with radius 400.
        guideCircles = new BoardRegion[] {
            new BoardRegion(0.0f, size / sqrt2, smallRadius, 4, 0.0f),
            new BoardRegion(0.0f, -size / sqrt2, smallRadius, 4, 0.0f),
            new BoardRegion(-size / sqrt2, 0.0f, size, 4, 0.0f),
            new BoardRegion(size / sqrt2, 0.0f, size, 4, 0.0f),
        };
        InitializeRegions();
        // Color 0 and color 1 pieces pass while their local position lies in the top or bottom
        // region respectively. Color 2 pieces pass only when outside both of those regions.
        pieceFilter = (p) => p.colorIndex < 2 ? guideCircles[p.colorIndex].Contains(p.transform.localPosition) : !guideCircles[0].Contains(p.transform.localPosition) && !guideCircles[1].Contains(p.transform.localPosition);
        // One array is refilled with new Material objects before each group; pieces already built
        // keep their earlier materials.
        var materials = new Material[colors.Length];
        // The edge is 400/√2 ≈ 282.8 for every group, so _Line ≈ 0.00354.
        float x = size / sqrt2;

        vertexGroups = new List<PointSet>();
        for (int i = 0; i < colors.Length; i++)
        {
            materials[i] = new Material(shader);
            materials[i].SetColor("_Color", colors[i]);
            materials[i].SetFloat("_Line", 1.0f / x);
            materials[i].SetVector("_Circle1", new Vector4(-0.5f, 1.5f, sqrt2, -1.0f));
            materials[i].SetVector("_Circle2", new Vector4(1.5f, -0.5f, sqrt2, -1.0f));
            materials[i].SetVector("_Circle3", new Vector4(0.5f, 0.5f, sqrt3 - 1.0f, 1.0f));
        }
        for (int i = 0; i < counts[0]; i++)
        {
            var piece = new GameObject($"piece{pieces.Count}", new System.Type[] {
                typeof(RectTransform),
                typeof(Piece),
                typeof(Image)
            });
            piece.transform.SetParent(background, false);
            ((RectTransform)piece.transform).sizeDelta = x * Vector2.one;

            var p = piece.GetComponent<Piece>();
            // For i = 0..11 this gives four each of colors 0, 1 and 2. Group 1 uses the same rule,
            // giving 4, 4 and 8 of its 16 pieces.
            p.colorIndex = i < 4 ? 0 : i < 8 ? 1 : 2;
            p.shapeIndex = 0;
            p.groupIndex = 0;
            p.corners = shapeCorners[0];

            var image = piece.GetComponent<Image>();
            image.material = materials[p.colorIndex];
            // With raycastTarget off, UI raycasts ignore the piece image.
            image.raycastTarget = false;
            pieces.Add(p);
        }
        vertexGroups.Add(new PointSet() { Symmetry = 1, Points = new List<Vector3>() });
        var v = vertexGroups[0].Points;
        // Each step j adds three points at radius 200 and angle 90j + 45. Two go around the left
        // and right centers with z = 90j, and one goes around a top or bottom center with z = 90j
        // + 180.
        for (int j = 0; j < 4; j++)
        {
            v.Add(size / 2.0f * (Vector3)UnitCircle.FromAngle(90 * j + 45) + new Vector3(-size / sqrt2, 0.0f, 90 * j));
            v.Add(size / 2.0f * (Vector3)UnitCircle.FromAngle(90 * j + 45) + new Vector3(size / sqrt2, 0.0f, 90 * j));
            // Integer division makes 1 - j/2*2 equal 1 for j = 0, 1 and -1 for j = 2, 3, moving
            // from the top center to the bottom.
            v.Add(size / 2.0f * (Vector3)UnitCircle.FromAngle(90 * j + 45) + new Vector3(0.0f, (1 - j / 2 * 2) * size / sqrt2, 90 * j + 180));
        }

        x = size / sqrt2;
        for (int i = 0; i < colors.Length; i++)
        {
            materials[i] = new Material(shader);
            materials[i].SetColor("_Color", colors[i]);
            materials[i].SetFloat("_Line", 1.0f / x);
            materials[i].SetVector("_Circle1", new Vector4(0.0f, 0.5f, sqrt3 - 1.0f, 1.0f));
            materials[i].SetVector("_Circle2", new Vector4(-1.0f, -0.5f, sqrt2, 1.0f));
            materials[i].SetVector("_Circle3", new Vector4(1.0f, -0.5f, sqrt2, 1.0f));
        }
        for (int i = 0; i < counts[1]; i++)
        {
            var piece = new GameObject($"piece{pieces.Count}", new System.Type[] {
                typeof(RectTransform),
                typeof(Piece),
                typeof(Image)
            });
            piece.transform.SetParent(background, false);
            ((RectTransform)piece.transform).sizeDelta = x * Vector2.one;

            var p = piece.GetComponent<Piece>();
            p.colorIndex = i < 4 ? 0 : i < 8 ? 1 : 2;
            p.shapeIndex = 1;
            p.groupIndex = 1;
            p.corners = shapeCorners[1];

            var image = piece.GetComponent<Image>();
            image.material = materials[p.colorIndex];
            image.raycastTarget = false;
            pieces.Add(p);
        }
        vertexGroups.Add(new PointSet() { Symmetry = 1, Points = new List<Vector3>() });
        v = vertexGroups[1].Points;
        for (int i = 0; i < 4; i++)
        {
            // Each i adds four points at radius 141.4 and angle 90i, with z = 90i + 90. They go
            // around the top and bottom centers, then around two far centers at x = ±565.7.
            v.Add(size / sqrt2 / 2.0f * (Vector3)UnitCircle.FromAngle(90 * i) + new Vector3(0.0f, size / sqrt2, 90 * i + 90));
            v.Add(size / sqrt2 / 2.0f * (Vector3)UnitCircle.FromAngle(90 * i) + new Vector3(0.0f, -size / sqrt2, 90 * i + 90));
            // i/2*2 - 1 is -1 for i = 0, 1 and 1 for i = 2, 3, so the center is (-565.7, -282.8)
            // and then (565.7, 282.8).
            v.Add(size / sqrt2 / 2.0f * (Vector3)UnitCircle.FromAngle(90 * i) + new Vector3((i / 2 * 2 - 1) * size * sqrt2, (i / 2 * 2 - 1) * size / sqrt2, 90 * i + 90));
            // (i ^ (i << 1)) & 2 is 0, 2, 2, 0 for i = 0..3, so this center is (-565.7, 282.8),
            // (565.7, -282.8), (565.7, -282.8) and (-565.7, 282.8).
            v.Add(size / sqrt2 / 2.0f * (Vector3)UnitCircle.FromAngle(90 * i) + new Vector3((((i ^ (i << 1)) & 2) - 1) * size * sqrt2, (1 - ((i ^ (i << 1)) & 2)) * size / sqrt2, 90 * i + 90));
        }

        // The center group's materials set four circle vectors, where the other groups set three.
        x = size / sqrt2;
        for (int i = 0; i < colors.Length; i++)
        {
            materials[i] = new Material(shader);
            materials[i].SetColor("_Color", colors[i]);
            materials[i].SetFloat("_Line", 1.0f / x);
            materials[i].SetVector("_Circle1", new Vector4(-1.0f, 0.0f, sqrt2, 1.0f));
            materials[i].SetVector("_Circle2", new Vector4(1.0f, 0.0f, sqrt2, 1.0f));
            materials[i].SetVector("_Circle3", new Vector4(0.0f, -1.0f, sqrt3 - 1.0f, -1.0f));
            materials[i].SetVector("_Circle4", new Vector4(0.0f, 1.0f, sqrt3 - 1.0f, -1.0f));
        }
        for (int i = 0; i < counts[2]; i++)
        {
            var piece = new GameObject($"piece{pieces.Count}", new System.Type[] {
                typeof(RectTransform),
                typeof(Piece),
                typeof(Image)
            });
            piece.transform.SetParent(background, false);
            ((RectTransform)piece.transform).sizeDelta = x * Vector2.one;

            var p = piece.GetComponent<Piece>();
            // Every piece in this group uses color 2, which the filter tests as lying outside both
            // small regions.
            p.colorIndex = 2;
            p.shapeIndex = 2;
            p.groupIndex = 2;
            p.corners = shapeCorners[2];

            var image = piece.GetComponent<Image>();
            image.material = materials[p.colorIndex];
            image.raycastTarget = false;
            pieces.Add(p);
        }
        vertexGroups.Add(new PointSet() { Symmetry = 2, Points = new List<Vector3>() });
        v = vertexGroups[2].Points;
        for (int i = 0; i < 4; i++)
        {
            // Eight points at radius 282.8 and angle 90i around the left and right centers, with z
            // = 90i.
            v.Add(size / sqrt2 * (Vector3)UnitCircle.FromAngle(90 * i) + new Vector3(-size / sqrt2, 0.0f, 90 * i));
            v.Add(size / sqrt2 * (Vector3)UnitCircle.FromAngle(90 * i) + new Vector3(size / sqrt2, 0.0f, 90 * i));
        }
        // Called only after the points from both centers are in the list.
        vertexGroups[2].RemoveDuplicates();
    }
}
