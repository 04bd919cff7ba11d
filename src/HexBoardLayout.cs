/*
 * Builds a board of four circles of radius s: three outer ones 120° apart, each centred s from the
 * central one, and 33 pieces in three groups, whose spots are listed here and then scrambled by
 * the inherited Setup. The constructor runs from BoardCamera.Start, so Camera.main must already
 * carry a BoardCamera with pieceParent set. A piece's target is both its colour index and, outside
 * the central circle, the index of the circle that must hold it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

class HexBoardLayout : IBoardLayout
{
    // 盤面の辺の長さ
    readonly static float sqrt3 = Mathf.Sqrt(3f);
    /// <summary>
    /// s is each circle's radius and so also the side of its inscribed hexagon, the length of a
    /// segment piece.
    /// </summary>
    readonly static float s = 300f;
    readonly static float dy = 75f;
    /// <summary>
    /// Index i colours the pieces that belong in guideCircles[i]; black, the fourth, marks the
    /// central circle.
    /// </summary>
    readonly Color[] colors = new Color[] { Color.blue, Color.green, Color.yellow, Color.black };
    /// <summary>
    /// Pieces per group; Setup takes one spot per piece unchecked, so each group needs at least
    /// this many spots.
    /// </summary>
    readonly int[] numPieces = new int[] { 15, 9, 9 };
    // 木片の形状
    readonly Vector2[][] shapes = new Vector2[][] {
        new Vector2[] { s / 2 * Vector2.up, s / 2 * Vector2.down },
        new Vector2[] { sqrt3 * s / 2 * Vector2.up, sqrt3 * s / 2 * Vector2.down, s / 2 * Vector2.right, s / 2 * Vector2.left },
    };

    public HexBoardLayout () {
        RectTransform parent = Camera.main.GetComponent<BoardCamera>().pieceParent;
        Shader pieceShader = Shader.Find("Unlit/piece");
        pieces = new List<Piece>();

        // 木片が生成できる範囲
        guideCircles = new[] {
            new BoardRegion(-sqrt3 * s / 2, s / 2 + dy, s, 6, 0f),
            new BoardRegion(sqrt3 * s / 2, s / 2 + dy, s, 6, 0f),
            new BoardRegion(0f, -s + dy, s, 6, 0f),
            new BoardRegion(0f, dy, s, 6, 0f),
        };
        InitializeRegions();

        // A piece centred in the central circle, even where an outer circle overlaps it, counts
        // only with target 3; any other counts when guideCircles[target] holds its centre. Corners
        // are not tested.
        pieceFilter = p =>
        {
            if (guideCircles[3].Contains(p.transform.localPosition))
            {
                // 礎を狙う人の木片は礎にしか設置できない
                return p.target == 3;
            }
            return guideCircles[p.target].Contains(p.transform.localPosition);
        };

        // 色ぬりぬり
        Material[] mats = new Material[colors.Length];
        vertexGroups = new List<PointSet>();
        List<Vector3> points;

        float d = s;
        for (int i = 0; i < colors.Length; i++)
        {
            mats[i] = new Material(pieceShader);
            mats[i].SetColor("_Color", colors[i]);
            mats[i].SetFloat("_Line", 1f / d);
            mats[i].SetVector("_Circle1", new Vector4(-sqrt3 / 2, 0f, 1f, 1f));
            mats[i].SetVector("_Circle2", new Vector4(sqrt3 / 2, 0f, 1f, 1f));
        }

        // 板本体の追加
        for (int i = 0; i < numPieces[0]; i++)
        {
            GameObject pieceObj = new GameObject(string.Format("piece{0}", pieces.Count), new Type[] { typeof(RectTransform), typeof(Piece), typeof(Image) });
            pieceObj.transform.SetParent(parent, false);
            RectTransform pieceRect = (RectTransform)pieceObj.transform;
            pieceRect.sizeDelta = d * Vector2.one;

            Piece piece = pieceObj.GetComponent<Piece>();
            // 4 pieces each for circles 0 to 2, and 3 for the sides that two outer hexagons share,
            // which run from the board centre to the central rim.
            piece.target = i < 4 ? 0 : i < 8 ? 1 : i < 12 ? 2 : 3;
            piece.shape = 0;
            piece.layer = 0;
            piece.localVertices = shapes[0];

            Image image = pieceObj.GetComponent<Image>();
            image.material = mats[piece.target];
            image.raycastTarget = false;

            pieces.Add(piece);
        }

        vertexGroups.Add(new PointSet() { Symmetry = 2, Points = new List<Vector3>() });
        points = vertexGroups[0].Points;
        for (int i = 0; i < 6; i++)
        {
            // Each outer circle's hexagon sides: midpoints sqrt3·s/2 out at 60i degrees, the
            // segment turned 60i so both ends touch the rim.
            points.Add(sqrt3 * s / 2 * (Vector3)UnitCircle.Direction(60 * i) + new Vector3(-sqrt3 * s / 2, s / 2 + dy, 60 * i));
            points.Add(sqrt3 * s / 2 * (Vector3)UnitCircle.Direction(60 * i) + new Vector3(sqrt3 * s / 2, s / 2 + dy, 60 * i));
            points.Add(sqrt3 * s / 2 * (Vector3)UnitCircle.Direction(60 * i) + new Vector3(0f, -s + dy, 60 * i));
        }
        // Shared sides come twice, 180° apart: circle 0 at 300° and circle 2 at 120° both give
        // (-sqrt3·s/4, dy - s/4). 18 spots less 3 pairs leaves 15.
        vertexGroups[0].RemoveDuplicates();

        for (int i = 0; i < numPieces[1]; i++)
        {
            GameObject pieceObj = new GameObject(string.Format("piece{0}", pieces.Count), new Type[] { typeof(RectTransform), typeof(Piece), typeof(Image) });
            pieceObj.transform.SetParent(parent, false);
            RectTransform pieceRect = (RectTransform)pieceObj.transform;
            pieceRect.sizeDelta = d * Vector2.one;

            Piece piece = pieceObj.GetComponent<Piece>();
            piece.target = i < 3 ? i : 3;
            piece.shape = 0;
            piece.layer = 1;
            piece.localVertices = shapes[0];

            Image image = pieceObj.GetComponent<Image>();
            image.material = mats[piece.target];
            image.raycastTarget = false;

            pieces.Add(piece);
        }

        vertexGroups.Add(new PointSet() { Symmetry = 2, Points = new List<Vector3>() });
        points = vertexGroups[1].Points;
        for (int i = 0; i < 6; i++)
        {
            points.Add(sqrt3 * s / 2 * (Vector3)UnitCircle.Direction(60 * i) + new Vector3(0f, dy, 60 * i));
            if (i < 3)
            {
                // Spokes 1.5·s from the board centre at 30°, 150° and 270°, turned to lie along
                // that line, so each runs from an outer centre to its rim.
                points.Add(s * 1.5f * (Vector3)UnitCircle.Direction(120 * i + 30) + new Vector3(0f, dy, 120 * i + 120));
            }
        }
        vertexGroups[1].RemoveDuplicates();

        // Rhombi are sqrt3·s across their long diagonal, so size and materials are rebuilt; new
        // Material objects fill the array, and earlier images keep the old ones.
        d = s * sqrt3;
        for (int i = 0; i < colors.Length; i++)
        {
            mats[i] = new Material(pieceShader);
            mats[i].SetColor("_Color", colors[i]);
            mats[i].SetFloat("_Line", 1f / d);
            mats[i].SetVector("_Circle1", new Vector4(1f / sqrt3, 0.5f, 1f / sqrt3, -1f));
            mats[i].SetVector("_Circle2", new Vector4(1f / sqrt3, -0.5f, 1f / sqrt3, -1f));
            mats[i].SetVector("_Circle3", new Vector4(-1f / sqrt3, 0.5f, 1f / sqrt3, -1f));
            mats[i].SetVector("_Circle4", new Vector4(-1f / sqrt3, -0.5f, 1f / sqrt3, -1f));
        }

        for (int i = 0; i < numPieces[2]; i++)
        {
            GameObject pieceObj = new GameObject(string.Format("piece{0}", pieces.Count), new Type[] { typeof(RectTransform), typeof(Piece), typeof(Image) });
            pieceObj.transform.SetParent(parent, false);
            RectTransform pieceRect = (RectTransform)pieceObj.transform;
            pieceRect.sizeDelta = d * Vector2.one;

            Piece piece = pieceObj.GetComponent<Piece>();
            // 2 each for circles 0 to 2, then 3 for the rhombi whose centres lie s/2 from the
            // board centre.
            piece.target = i < 2 ? 0 : i < 4 ? 1 : i < 6 ? 2 : 3;
            piece.shape = 1;
            piece.layer = 2;
            piece.localVertices = shapes[1];

            Image image = pieceObj.GetComponent<Image>();
            image.material = mats[piece.target];
            image.raycastTarget = false;

            pieces.Add(piece);
        }

        vertexGroups.Add(new PointSet() { Symmetry = 2, Points = new List<Vector3>() });
        points = vertexGroups[2].Points;
        for (int i = 0; i < 3; i++)
        {
            // Three rhombi per outer circle at -30°, 90° and 210°: the short diagonal joins the
            // centre to the rim and the long one ends on the rim, so together they fill its
            // hexagon.
            points.Add(s / 2 * (Vector3)UnitCircle.Direction(120 * i - 30) + new Vector3(-sqrt3 * s / 2, s / 2 + dy, 120 * i - 30));
            points.Add(s / 2 * (Vector3)UnitCircle.Direction(120 * i - 30) + new Vector3(sqrt3 * s / 2, s / 2 + dy, 120 * i - 30));
            points.Add(s / 2 * (Vector3)UnitCircle.Direction(120 * i - 30) + new Vector3(0f, -s + dy, 120 * i - 30));
        }
    }
}
