/*
 * Builds a board of three overlapping circular regions whose centers form an equilateral triangle,
 * with pieces placed on three tracks. The constructor sets up the hit regions and the isSolved
 * test, then creates each track's pieces as UI objects with one colored material per color index,
 * and records outline and center point sets in vertexGroups. All of the geometry comes from
 * radius, dy and the square-root constants declared at the end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


partial class Melody : IBoardLayout
{
    // COLORS for different tracks and pieces
    private readonly Color[]        petalColors = { Color.red, Color.green, Color.blue, Color.yellow, Color.cyan, Color.magenta, Color.white };

    // NUMBERS of pieces sorted by its types
    private readonly int[]          petalNumbers = { 13, 15, 1, 1, 1 };

    // PETAL_LAYOUTS[track_index] = vectors describing relative positions of pieces belonging to the layout
    private readonly Vector2[][]    petalLayouts = { new Vector2[] 
                                     {        
                                         radius * (1f / t2 - 1f / t6) * Vector2.up, 
                                         radius * (1f / t2 - 1f / t6) * new Vector2(0.5F * t3, -0.5F),
                                         radius * (1f / t2 - 1f / t6) * new Vector2(-0.5F * t3, -0.5F) 
                                     },
                                     new Vector2[] 
                                     {
                                         radius * (t6 - t2) / 4 * Vector2.one,
                                         radius * (t6 - t2) / 4 * new Vector2(1, -1),
                                         radius * (t6 - t2) / 4 * new Vector2(-1, -1), 
                                         radius * (t6 - t2) / 4 * new Vector2(-1, 1)
                                     },
                                     new Vector2[] { } 
                                   };

    public Melody() 
    {
        // Pieces are created under the main camera's BoardCamera pieceParent, so that camera must
        // exist before this constructor runs.
        RectTransform root = Camera.main.GetComponent<BoardCamera>().pieceParent;
        Shader shader_planar = Shader.Find("Unlit/piece");

        pieces = new List<Piece>();

        // With radius 300 and dy -60 the three centers are about (0, 184.9), (-212.1, -182.5) and
        // (212.1, -182.5). Each side of the triangle is radius*t2, about 424.3, and its centroid
        // is (0, dy). The value radius*t2/t3 equals the radius*t6/3 used for the point sets below.
        hitRegions = new BoardRegion[]
        {
            new BoardRegion(0f, radius * t2 / t3 + dy, radius, 6, 0f),
            new BoardRegion(-radius / t2, -radius / t6 + dy, radius, 6, 0f),
            new BoardRegion(radius / t2, -radius / t6 + dy, radius, 6, 0f)
        };
        InitializeRegions();

        // The color index encodes which regions a piece belongs to: 0, 1 and 2 each belong to a
        // single region, 3 to the first and second, 4 to the second and third, 5 to the first and
        // third, and 6 to all three. For example, colorIndex 5 at a point inside regions 0 and 2
        // but not 1 counts as solved.
        isSolved = p =>
        {
            Vector2 position = p.transform.localPosition;
            bool inFirst  = p.colorIndex == 0 || p.colorIndex == 3 || p.colorIndex == 5 || p.colorIndex == 6;
            bool inSecond = p.colorIndex == 1 || p.colorIndex == 3 || p.colorIndex == 4 || p.colorIndex == 6;
            bool inThird  = p.colorIndex == 2 || p.colorIndex == 4 || p.colorIndex == 5 || p.colorIndex == 6;
            return inFirst == hitRegions[0].Contains(position)
                && inSecond == hitRegions[1].Contains(position)
                && inThird == hitRegions[2].Contains(position);
        };

        vertexGroups = new List<PointSet>();

        //
        // ----------- TRACK ONE -------------
        //
        float size = radius * (t2 - t6 / 3f);
        float rOne = (t6 + 3f * t2) / 4f;
        // Size is about 179.3, so each material's _Line is about 0.0056.
        Material[] materials = CreateMaterials(shader_planar, size,
            new Vector4(0f, (1f + t3) / 2f, rOne, 1f),
            new Vector4(0.75f + t3 / 4f, -(1f + t3) / 4f, rOne, 1f),
            new Vector4(-0.75f - t3 / 4f, -(1f + t3) / 4f, rOne, 1f));
        for (int i = 0; i < petalNumbers[0]; i++)
        {
            // Indices 0-2 map to color 0, 3-5 to 1 and 6-8 to 2, while 9-12 become 3, 4, 5 and 6:
            // three pieces of each single-region color and one of each overlap color.
            int colorIndex = i < 3 ? 0 : i < 6 ? 1 : i < 9 ? 2 : i - 6;
            AddPiece(root, size, materials, colorIndex, 0, 0);
        }
        // The distance, about 244.9, matches the distance from each circle center to the centroid.
        // Angles run 30, 90, 150 and so on, giving 18 points before duplicates are removed.
        AddOutline(3, radius * t6 / 3f, 30, 0);

        //
        // ----------- TRACK TWO -------------
        //
        size = (2f - t2) * radius;
        float rTwo = 1f + t2 / 2f;
        materials = CreateMaterials(shader_planar, size,
            new Vector4(0f, (1f + t2) / 2f, rTwo, 1f),
            new Vector4(0f, -(1f + t2) / 2f, rTwo, 1f),
            new Vector4((t6 + t3) / 2f, 0f, rTwo, -1f),
            new Vector4(-(t6 + t3) / 2f, 0f, rTwo, -1f));
        for (int i = 0; i < petalNumbers[1]; i++)
        {
            // Indices 12-14 become colors 3, 4 and 5, so track two has no piece of color 6.
            int colorIndex = i < 4 ? 0 : i < 8 ? 1 : i < 12 ? 2 : i - 9;
            AddPiece(root, size, materials, colorIndex, 1, 1);
        }
        // A distance of about 212.1 is half a triangle side. Rotations start at 90 and step by 60.
        AddOutline(2, radius / t2, 0, 90);

        //
        // ----------- TRACK THREE -------------
        //
        size = radius * (t3 - 1f) * t2;
        float rThree = (t6 + t2) / 4f;
        materials = CreateMaterials(shader_planar, size,
            new Vector4((1f + t3) / 2f, 0f, rThree, -1f),
            new Vector4(-(1f + t3) / 2f, 0f, rThree, -1f),
            new Vector4((t3 + 1f) / 4f, (t3 + 3f) / 4f, rThree, -1f),
            new Vector4((t3 + 1f) / 4f, -(t3 + 3f) / 4f, rThree, -1f),
            new Vector4(-(t3 + 1f) / 4f, (t3 + 3f) / 4f, rThree, -1f),
            new Vector4(-(t3 + 1f) / 4f, -(t3 + 3f) / 4f, rThree, -1f));
        // One piece each of colors 0, 1 and 2, with kinds 2, 3 and 4. Their layout is the empty
        // third entry of petalLayouts.
        for (int i = 0; i < 3; i++)
            AddPiece(root, size, materials, i, 2, i + 2);

        // These hold a single point per circle center, with z (rotation) set to 0.
        vertexGroups.Add(new PointSet { Symmetry = 6, Points = new List<Vector3> { new Vector3(0f, radius * t6 / 3f + dy) } });
        vertexGroups.Add(new PointSet { Symmetry = 6, Points = new List<Vector3> { new Vector3(-radius / t2, -radius / t6 + dy) } });
        vertexGroups.Add(new PointSet { Symmetry = 6, Points = new List<Vector3> { new Vector3(radius / t2, -radius / t6 + dy) } });
    }

    /// <summary>
    /// Returns one material for each entry of petalColors, so an array index matches a piece's
    /// colorIndex. Circles are passed as _Circle1, _Circle2 and so on, in argument order.
    /// </summary>
    private Material[] CreateMaterials(Shader shader, float size, params Vector4[] circles)
    {
        Material[] materials = new Material[petalColors.Length];
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i] = new Material(shader);
            materials[i].SetColor("_Color", petalColors[i]);
            materials[i].SetFloat("_Line", 1f / size);
            for (int c = 0; c < circles.Length; c++)
                materials[i].SetVector("_Circle" + (c + 1), circles[c]);
        }
        return materials;
    }

    /// <summary>
    /// The name uses pieces.Count before Add, so pieces are named piece0, piece1 and onward.
    /// raycastTarget is off so the Image does not catch UI raycasts.
    /// </summary>
    private void AddPiece(RectTransform root, float size, Material[] materials, int colorIndex, int track, int kind)
    {
        GameObject go = new GameObject(string.Format("piece{0}", pieces.Count), typeof(RectTransform), typeof(Piece), typeof(Image));
        go.transform.SetParent(root, false);
        ((RectTransform)go.transform).sizeDelta = size * Vector2.one;

        Piece piece = go.GetComponent<Piece>();
        piece.colorIndex = colorIndex;
        piece.track = track;
        piece.kind = kind;
        piece.layout = petalLayouts[track];

        Image image = go.GetComponent<Image>();
        image.material = materials[piece.colorIndex];
        image.raycastTarget = false;
        pieces.Add(piece);
    }

    /// <summary>
    /// Each point's z component carries a rotation of 60*i + rotationOffset. Six steps over three
    /// centers give 18 points, and RemoveDuplicates then drops any that repeat.
    /// </summary>
    private void AddOutline(int symmetry, float distance, int angleOffset, int rotationOffset)
    {
        PointSet outline = new PointSet { Symmetry = symmetry, Points = new List<Vector3>() };
        vertexGroups.Add(outline);
        for (int i = 0; i < 6; i++)
        {
            Vector3 shift = distance * (Vector3)UnitCircle.PointAt(60 * i + angleOffset);
            float rotation = 60 * i + rotationOffset;
            outline.Points.Add(shift + new Vector3(0f, radius * t6 / 3f + dy, rotation));
            outline.Points.Add(shift + new Vector3(-radius / t2, -radius / t6 + dy, rotation));
            outline.Points.Add(shift + new Vector3(radius / t2, -radius / t6 + dy, rotation));
        }
        outline.RemoveDuplicates();
    }

    /// <summary>
    /// These are static so they are set before instance field initializers such as petalLayouts
    /// read them.
    /// </summary>
    private static readonly float t2 = Mathf.Sqrt(2f);
    private static readonly float t3 = Mathf.Sqrt(3f);
    private static readonly float t6 = Mathf.Sqrt(6f);
    private static readonly float radius = 300f;

    // offset
    private static readonly float dy = -60f;
}
