/*
 * Builds a board of 21 UI pieces in three shape groups, with three guide regions, a per-piece
 * position or rotation test, and one PointSet of points per group. The constructor assigns
 * guideCircles and calls InitializeRegions before it defines the filter. Then, for each group, it
 * refills the shared materials array, creates that group's pieces under the camera's piece parent,
 * and appends the group's points. Group i's pieces carry shapeIndex and groupIndex i and take
 * shapeCorners[i], so counts, shapeCorners and vertexGroups must stay in the same order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

class PentagonBoard : IBoardLayout
{
    private static readonly Color grass = new Color(0.5f, 1.0f, 0.0f);
    /// <summary>
    /// sin18 and cos18 use π/10 rad (18°) and cos36 uses π/5 rad (36°); the corner and shader
    /// formulas below are built from them.
    /// </summary>
    private static readonly float sin18 = Mathf.Sin(Mathf.PI / 10.0f);
    private static readonly float cos18 = Mathf.Cos(Mathf.PI / 10.0f);
    private static readonly float cos36 = Mathf.Cos(Mathf.PI / 5.0f);
    private static readonly float size = 400.0f;
    /// <summary>
    /// circleOffset = 400 / cos18 ≈ 420.6. It is the x distance of the left and right guide regions
    /// and of the centers the vertex points are placed around.
    /// </summary>
    private static readonly float circleOffset = size / cos18;
    private static readonly float sqrt5 = Mathf.Sqrt(5.0f);

    /// <summary>
    /// Each entry is the (_Color, _Color2) pair for one material, and colorIndex selects the entry,
    /// so entries 2 and 3 give two-tone pieces.
    /// </summary>
    readonly (Color, Color)[] colors = new (Color, Color)[] {
        (Color.blue, Color.blue),
        (grass, grass),
        (Color.blue, grass),
        (grass, Color.blue),
    };
    /// <summary>
    /// Pieces per group in group order, 21 in all.
    /// </summary>
    readonly int[] counts = new int[] { 10, 10, 1 };
    /// <summary>
    /// Corner offsets per shape in pixels. For example, shape 0 gives about (-76.4, 0), (188.6,
    /// 94.9) and (188.6, -94.9), and shape 1 gives about (-174.2, 0) and (170.1, ±151.7). Shape 2
    /// has no corners, so its piece gets an empty array.
    /// </summary>
    readonly Vector2[][] shapeCorners = new Vector2[][] {
        new Vector2[] {
            (sin18 - 0.5f) * size * Vector2.right,
            new Vector2((-1.0f + sqrt5 + 2.0f * Mathf.Sqrt(1.0f - 2.0f / sqrt5)) / 4.0f, (1.0f - Mathf.Sqrt((5.0f - sqrt5) / 10.0f)) / 2.0f) * size,
            new Vector2((-1.0f + sqrt5 + 2.0f * Mathf.Sqrt(1.0f - 2.0f / sqrt5)) / 4.0f, -(1.0f - Mathf.Sqrt((5.0f - sqrt5) / 10.0f)) / 2.0f) * size,
        },
        new Vector2[] {
            (Mathf.Sqrt((3.0f - 2.0f * Mathf.Sqrt(sqrt5)) / sqrt5) - 0.5f) * size * Vector2.right,
            new Vector2(Mathf.Sqrt(50.0f + 10.0f * sqrt5) / 20.0f, (1.0f - sqrt5) / 4.0f + Mathf.Sqrt(1.0f + 2.0f / sqrt5) / 2.0f) * size,
            new Vector2(Mathf.Sqrt(50.0f + 10.0f * sqrt5) / 20.0f, -(1.0f - sqrt5) / 4.0f - Mathf.Sqrt(1.0f + 2.0f / sqrt5) / 2.0f) * size,
        },
        new Vector2[] { },
    };

    public PentagonBoard()
    {
        // Requires a main camera carrying a BoardCamera component; every piece is parented to its
        // pieceParent.
        var background = Camera.main.GetComponent<BoardCamera>().pieceParent;
        var shader = Shader.Find("Unlit/piece");
        pieces = new List<Piece>();
        // The left and right regions sit at x = ±420.6 with radius 400; the center region passes 2
        // where the others pass 5.
        guideCircles = new BoardRegion[] {
            new BoardRegion(-circleOffset, 0.0f, size, 5, 0.0f),
            new BoardRegion(circleOffset, 0.0f, size, 5, 0.0f),
            new BoardRegion(0.0f, 0.0f, size, 2, 0.0f),
        };
        // Runs after guideCircles is assigned, so the regions exist when it is called.
        InitializeRegions();
        // Color 0 pieces pass when above y = 2 and color 1 pieces when below y = -2. The two-tone
        // colors test the quaternion w = cos(θ/2): |w| > 0.9 means turned less than about 51.7°,
        // and |w| < 0.1 means within about 11.5° of a half turn.
        pieceFilter = (p) => p.colorIndex switch
        {
            0 => p.transform.localPosition.y > 2.0f,
            1 => p.transform.localPosition.y < -2.0f,
            2 => Mathf.Abs(p.transform.rotation.w) > 0.9f,
            _ => Mathf.Abs(p.transform.rotation.w) < 0.1f,
        };
        // One array is refilled with new Material objects before each group. Images already built
        // keep the materials they were given, so a group's materials must be made before its
        // pieces.
        var materials = new Material[colors.Length];

        vertexGroups = new List<PointSet>();
        // x is the piece edge in pixels and sets _Line = 1/x, which is 0.0025 here.
        float x = size;
        for (int i = 0; i < colors.Length; i++)
        {
            materials[i] = new Material(shader);
            materials[i].SetColor("_Color", colors[i].Item1);
            materials[i].SetColor("_Color2", colors[i].Item2);
            materials[i].SetFloat("_Line", 1.0f / x);
            // sin18/cos18 = tan 18° ≈ 0.325, so the first component is about -0.175.
            materials[i].SetVector("_Circle1", new Vector4(sin18 / cos18 - 0.5f, 1.0f, 1.0f, -1.0f));
            materials[i].SetVector("_Circle2", new Vector4(sin18 / cos18 - 0.5f, -1.0f, 1.0f, -1.0f));
            materials[i].SetVector("_Circle3", new Vector4(-0.5f, 0.0f, 1.0f, 1.0f));
            materials[i].SetVector("_Circle4", new Vector4(0.5f, 0.0f, 1.0f - sin18 / cos18, 1.0f));
        }
        for (int i = 0; i < counts[0]; i++)
        {
            // Names continue from pieces.Count, so the three groups produce piece0 through piece20
            // with no repeats.
            var piece = new GameObject($"piece{pieces.Count}", new System.Type[] {
                typeof(RectTransform),
                typeof(Piece),
                typeof(Image)
            });
            // Passing false for worldPositionStays keeps the piece's local values relative to the
            // background.
            piece.transform.SetParent(background, false);
            ((RectTransform)piece.transform).sizeDelta = x * Vector2.one;

            var p = piece.GetComponent<Piece>();
            // For i = 0..9 this gives four pieces of color 0, four of color 1, then 8 → 2 and 9 →
            // 3.
            p.colorIndex = i < 4 ? 0 : i < 8 ? 1 : i - 6;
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
        for (int j = 0; j < 5; j++)
        {
            // Ten points at radius 200, matching the ten pieces: around the left center at 0°,
            // 72°, …, and around the right center offset by 36°. The added vector's z holds the
            // same angle in degrees.
            v.Add(x / 2.0f * (Vector3)UnitCircle.FromAngle(72 * j) + new Vector3(-circleOffset, 0.0f, 72 * j));
            v.Add(x / 2.0f * (Vector3)UnitCircle.FromAngle(72 * j + 36) + new Vector3(circleOffset, 0.0f, 72 * j + 36));
        }

        // Group 1 keeps the 400 edge. These are new materials with only three circle vectors, so
        // _Circle4 from the first group does not carry over.
        x = size;
        for (int i = 0; i < colors.Length; i++)
        {
            materials[i] = new Material(shader);
            materials[i].SetColor("_Color", colors[i].Item1);
            materials[i].SetColor("_Color2", colors[i].Item2);
            materials[i].SetFloat("_Line", 1.0f / x);
            materials[i].SetVector("_Circle1", new Vector4(cos36 / cos18 - 0.5f, 2.0f * sin18, 1.0f, 1.0f));
            materials[i].SetVector("_Circle2", new Vector4(cos36 / cos18 - 0.5f, -2.0f * sin18, 1.0f, 1.0f));
            materials[i].SetVector("_Circle3", new Vector4(-0.5f, 0.0f, 1.0f, 1.0f));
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
            p.colorIndex = i < 4 ? 0 : i < 8 ? 1 : i - 6;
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
        for (int i = 0; i < 5; i++)
        {
            // The same ten points as group 0, with the 36° offset moved from the right center to
            // the left.
            v.Add(x / 2.0f * (Vector3)UnitCircle.FromAngle(72 * i + 36) + new Vector3(-circleOffset, 0.0f, 72 * i + 36));
            v.Add(x / 2.0f * (Vector3)UnitCircle.FromAngle(72 * i) + new Vector3(circleOffset, 0.0f, 72 * i));
        }

        // The single center piece is twice as large (800), giving _Line = 0.00125.
        x = size * 2.0f;
        for (int i = 0; i < colors.Length; i++)
        {
            materials[i] = new Material(shader);
            materials[i].SetColor("_Color", colors[i].Item1);
            materials[i].SetColor("_Color2", colors[i].Item2);
            materials[i].SetFloat("_Line", 1.0f / x);
            materials[i].SetVector("_Circle1", new Vector4(0.0f, 0.0f, 0.5f, 1.0f));
            materials[i].SetVector("_Circle2", new Vector4(-0.5f / cos18, 0.0f, 0.5f, -1.0f));
            materials[i].SetVector("_Circle3", new Vector4(0.5f / cos18, 0.0f, 0.5f, -1.0f));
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
            // Color 2 gives this piece the (blue, grass) two-tone material.
            p.colorIndex = 2;
            p.shapeIndex = 2;
            p.groupIndex = 2;
            p.corners = shapeCorners[2];

            var image = piece.GetComponent<Image>();
            image.material = materials[p.colorIndex];
            image.raycastTarget = false;
            pieces.Add(p);
        }
        // One point at the origin with angle 0 and Symmetry 2.
        vertexGroups.Add(new PointSet() { Symmetry = 2, Points = new List<Vector3> { new Vector3(0.0f, 0.0f, 0.0f) } });
    }
}
