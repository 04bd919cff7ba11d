/*
 * Builds a ring-shaped board: seven circular regions where pieces may be spawned, a filter that
 * tests whether a piece lies in the sector of its target, and 28 pieces of four shapes. Each shape
 * gets its own size, six colour materials, and a PointSet appended to vertexGroups right after its
 * pieces are made. A piece's shape index therefore matches its entry in both shapes and
 * vertexGroups. Pieces are created as UI children of BoardCamera.pieceParent on the main camera.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

class RingBoardLayout : IBoardLayout
{
    // 盤面の辺の長さ
    readonly static float sqrt3 = Mathf.Sqrt(3f);
    /// <summary>
    /// Base length that every size here is derived from. With 280, the triangle side is 280 and the
    /// long bar is √3·280 ≈ 485.
    /// </summary>
    readonly static float s = 280f;
    /// <summary>
    /// Indexed by piece target 0–5. Target 6 has no colour here.
    /// </summary>
    readonly Color[] colors = new Color[] { Color.red, new Color(1f, 0.5f, 0f), Color.yellow, Color.green, Color.cyan, Color.blue };
    /// <summary>
    /// Pieces per shape, 14 + 6 + 7 + 1 = 28 in all. The loops below read these counts in this
    /// order.
    /// </summary>
    readonly int[] numPieces = new int[] { 14, 6, 7, 1 };
    // 木片の形状
    readonly Vector2[][] shapes = new Vector2[][] {
        new Vector2[] { s / 2 * Vector2.up, s / 2 * Vector2.down },
        new Vector2[] { s / sqrt3 * Vector2.up, new Vector2(s / 2f, -s / 2f / sqrt3), new Vector2(-s / 2f, -s / 2f / sqrt3) },
        new Vector2[] { sqrt3 * s / 2 * Vector2.up, sqrt3 * s / 2 * Vector2.down },
        new Vector2[] { new Vector2(s / 2f + 1f, sqrt3 * s / 2), new Vector2(s / 2f + 1f, -sqrt3 * s / 2) }
    };

    /// <summary>
    /// Fills pieces, guideCircles, pieceFilter and vertexGroups. Piece names run piece0 to piece27
    /// because each is taken from pieces.Count before the add.
    /// </summary>
    public RingBoardLayout () {
        // Needs Camera.main to carry a BoardCamera, otherwise the constructor fails here.
        RectTransform parent = Camera.main.GetComponent<BoardCamera>().pieceParent;
        Shader pieceShader = Shader.Find("Unlit/piece");
        pieces = new List<Piece>();

        // 木片が生成できる範囲
        guideCircles = new[] {
            new BoardRegion(0f, 0f, s, 6, 0f),
            new BoardRegion(s, 0f, s, 2, 0f),
            new BoardRegion(s / 2, sqrt3 * s / 2, s, 2, 0f),
            new BoardRegion(-s / 2, sqrt3 * s / 2, s, 2, 0f),
            new BoardRegion(-s, 0f, s, 2, 0f),
            new BoardRegion(-s / 2, -sqrt3 * s / 2, s, 2, 0f),
            new BoardRegion(s / 2, -sqrt3 * s / 2, s, 2, 0f),
        };
        // Runs only after guideCircles holds all seven regions: the central one and six whose
        // centres lie at distance s, 60° apart.
        InitializeRegions();

        pieceFilter = p =>
        {
            // Inside radius s, the centre of the board, only targets 0 and 6 count as placed.
            if (p.transform.localPosition.magnitude < s)
            {
                return p.target == 0 || p.target == 6;
            }
            // The angle from the -59° direction, cast to int after dividing by 60, gives a sector
            // 0–5. For example, a piece at 0° measures 59, giving 0 and so target 0, and one at
            // 60° measures 119, giving 1.
            return (int)(UnitCircle.Angle(UnitCircle.Direction(-59f), p.transform.localPosition) / 60f) == p.target;
        };

        // 色ぬりぬり
        Material[] mats = new Material[colors.Length];
        vertexGroups = new List<PointSet>();
        List<Vector3> points;

        // d is the piece's square size, and _Line is scaled by 1/d. Here d = 280.
        float d = s;
        for (int i = 0; i < colors.Length; i++)
        {
            mats[i] = new Material(pieceShader);
            mats[i].SetColor("_Color", colors[i]);
            mats[i].SetFloat("_Line", 1f / d);
            mats[i].SetVector("_Circle1", new Vector4(-sqrt3 / 2, 0f, 1f, 1f));
            mats[i].SetVector("_Circle2", new Vector4(sqrt3 / 2, 0f, 1f, 1f));
        }

        for (int i = 0; i < numPieces[0]; i++)
        {
            GameObject pieceObj = new GameObject(string.Format("piece{0}", pieces.Count), new Type[] { typeof(RectTransform), typeof(Piece), typeof(Image) });
            pieceObj.transform.SetParent(parent, false);
            RectTransform pieceRect = (RectTransform)pieceObj.transform;
            pieceRect.sizeDelta = d * Vector2.one;

            Piece piece = pieceObj.GetComponent<Piece>();
            // Gives i = 0–3 target 0, then pairs: i = 4,5 → 1 and so on up to 12,13 → 5. Colour 0
            // gets four bars and each other colour two.
            piece.target = i < 4 ? 0 : i / 2 - 1;
            piece.shape = 0;
            piece.layer = 0;
            piece.localVertices = shapes[0];

            Image image = pieceObj.GetComponent<Image>();
            image.material = mats[piece.target];
            // Pieces never intercept UI raycasts.
            image.raycastTarget = false;

            pieces.Add(piece);
        }

        vertexGroups.Add(new PointSet() { Symmetry = 2, Points = new List<Vector3>() });
        points = vertexGroups[0].Points;
        // Two points per side of the hexagon, plus two more, give 14 points, one per bar. The z
        // component holds an angle in degrees, such as 60i+90, not a depth.
        for (int i = 0; i < 6; i++)
        {
            points.Add(s / sqrt3 * 2f * (Vector3)UnitCircle.Direction(60 * i + 30) + s / sqrt3 / 2f * (Vector3)UnitCircle.Direction(60 * i + 90) + (60 * i + 90) * Vector3.forward);
            points.Add(s / sqrt3 * 2f * (Vector3)UnitCircle.Direction(60 * i + 30) + s / sqrt3 / 2f * (Vector3)UnitCircle.Direction(60 * i - 30) + (60 * i - 30) * Vector3.forward);
        }
        points.Add(new Vector3(s * 3f / 4f, s * sqrt3 / 4f, 30f));
        points.Add(new Vector3(s * 3f / 4f, -s * sqrt3 / 4f, -30f));

        // Twice the circumradius s/√3 of the triangle in shapes[1], about 323.3.
        d = s * 2f / sqrt3;
        for (int i = 0; i < colors.Length; i++)
        {
            // Overwrites the mats entries with new materials. Images made earlier keep the
            // materials they were given.
            mats[i] = new Material(pieceShader);
            mats[i].SetColor("_Color", colors[i]);
            mats[i].SetFloat("_Line", 1f / d);
            mats[i].SetVector("_Circle1", new Vector4(-sqrt3 / 2, 0.5f, sqrt3 / 2, -1f));
            mats[i].SetVector("_Circle2", new Vector4(sqrt3 / 2, 0.5f, sqrt3 / 2, -1f));
            mats[i].SetVector("_Circle3", new Vector4(0f, -1f, sqrt3 / 2, -1f));
            mats[i].SetVector("_Circle4", new Vector4(0f, 0f, 0.5f, 1f));
        }

        for (int i = 0; i < numPieces[1]; i++)
        {
            GameObject pieceObj = new GameObject(string.Format("piece{0}", pieces.Count), new Type[] { typeof(RectTransform), typeof(Piece), typeof(Image) });
            pieceObj.transform.SetParent(parent, false);
            RectTransform pieceRect = (RectTransform)pieceObj.transform;
            pieceRect.sizeDelta = d * Vector2.one;

            Piece piece = pieceObj.GetComponent<Piece>();
            // Each of the six colours gets exactly one triangle.
            piece.target = i;
            piece.shape = 1;
            piece.layer = 1;
            piece.localVertices = shapes[1];

            Image image = pieceObj.GetComponent<Image>();
            image.material = mats[piece.target];
            image.raycastTarget = false;

            pieces.Add(piece);
        }

        vertexGroups.Add(new PointSet() { Symmetry = 3, Points = new List<Vector3>() });
        points = vertexGroups[1].Points;
        for (int i = 0; i < 6; i++)
        {
            // Six points at distance 2s/√3. The z component holds 60i degrees.
            points.Add(s / sqrt3 * 2f * (Vector3)UnitCircle.Direction(60 * i - 30) + (60 * i) * Vector3.forward);
        }

        // About 485, the length of the bar in shapes[2].
        d = s * sqrt3;
        for (int i = 0; i < colors.Length; i++)
        {
            mats[i] = new Material(pieceShader);
            mats[i].SetColor("_Color", colors[i]);
            mats[i].SetFloat("_Line", 1f / d);
            mats[i].SetVector("_Circle1", new Vector4(-0.5f / sqrt3, 0f, 1f / sqrt3, 1f));
            mats[i].SetVector("_Circle2", new Vector4(-1f / sqrt3, -0.5f, 1f / sqrt3, -1f));
            mats[i].SetVector("_Circle3", new Vector4(-1f / sqrt3, 0.5f, 1f / sqrt3, -1f));
        }

        for (int i = 0; i < numPieces[2]; i++)
        {
            GameObject pieceObj = new GameObject(string.Format("piece{0}", pieces.Count), new Type[] { typeof(RectTransform), typeof(Piece), typeof(Image) });
            pieceObj.transform.SetParent(parent, false);
            RectTransform pieceRect = (RectTransform)pieceObj.transform;
            pieceRect.sizeDelta = d * Vector2.one;

            Piece piece = pieceObj.GetComponent<Piece>();
            // Gives targets 0, 0, 1, 2, 3, 4, 5, so colour 0 gets two long bars.
            piece.target = i == 0 ? 0 : i - 1;
            piece.shape = 2;
            piece.layer = 2;
            piece.localVertices = shapes[2];

            Image image = pieceObj.GetComponent<Image>();
            image.material = mats[piece.target];
            image.raycastTarget = false;

            pieces.Add(piece);
        }

        vertexGroups.Add(new PointSet() { Symmetry = 1, Points = new List<Vector3>() });
        points = vertexGroups[2].Points;
        for (int i = 0; i < 6; i++)
        {
            points.Add(s * 1.5f * (Vector3)UnitCircle.Direction(60 * i) + (60 * i) * Vector3.forward);
        }
        // Seventh point, for the seventh long bar, at (s/2, 0) with 180 degrees in z.
        points.Add(new Vector3(s * 0.5f, 0f, 180f));

        // 全体黒
        d = s * 2f;
        for (int i = 0; i < numPieces[3]; i++)
        {
            // No Image component, so this piece is not drawn and no material lookup happens. That
            // matters because mats has only six entries and this piece's target is 6.
            GameObject pieceObj = new GameObject(string.Format("piece{0}", pieces.Count), new Type[] { typeof(RectTransform), typeof(Piece) });
            pieceObj.transform.SetParent(parent, false);
            RectTransform pieceRect = (RectTransform)pieceObj.transform;
            pieceRect.sizeDelta = d * Vector2.one;

            Piece piece = pieceObj.GetComponent<Piece>();
            // Target 6 is the one that pieceFilter accepts at the centre alongside target 0.
            piece.target = 6;
            piece.shape = 3;
            piece.layer = 3;
            piece.localVertices = shapes[3];

            pieces.Add(piece);
        }

        // A single point, Vector3.left, with 0 in z.
        vertexGroups.Add(new PointSet() { Symmetry = 1, Points = new List<Vector3>() { Vector3.left } });
    }
}
