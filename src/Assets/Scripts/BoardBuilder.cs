/*
 * Builds the board pieces and their point groups in one constructor pass. It reads the piece
 * parent from the main camera, sets up two guide circles and a colour-based filter, then creates
 * three families of pieces. Each family gets its own per-colour materials made from one shader, a
 * batch of UI Image objects under the canvas, and point groups tagged with a symmetry order. All
 * pieces go into one shared list in family order, so their names piece0, piece1, … run on across
 * families.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

class BoardBuilder : IBoardLayout
{
    /// <summary>
    /// Every position and size below is a multiple of Scale (480), while the shader circle vectors
    /// are given without it.
    /// </summary>
    static readonly float Sqrt2 = Mathf.Sqrt(2f);
    static readonly float Sqrt3 = Mathf.Sqrt(3f);
    static readonly float Sqrt6 = Mathf.Sqrt(6f);
    static readonly float Scale = 480f;
    /// <summary>
    /// Indexed by Piece.ColorIndex and sized to match each material array t, so a ColorIndex must
    /// stay below 3.
    /// </summary>
    readonly Color[] colors = new[]
    {
        Color.red,
        Color.green,
        Color.yellow
    };
    /// <summary>
    /// Entries 0 and 1 set how many triangles and squares are created.
    /// </summary>
    readonly int[] pieceCounts = new[]
    {
        10,
        11,
        1,
        1
    };
    /// <summary>
    /// Corner offsets from each piece centre: an equilateral triangle of circumradius Scale·(1/√2 −
    /// 1/√6) ≈ 143.5, a square of half-side Scale·(√6 − √2)/4 ≈ 124.2, and no corners for the third
    /// shape.
    /// </summary>
    readonly Vector2[][] pieceVertices = new[]
    {
        new Vector2[]
        {
            Scale * (1 / Sqrt2 - 1 / Sqrt6) * Vector2.up,
            Scale * (1 / Sqrt2 - 1 / Sqrt6) * new Vector2(0.5f * Sqrt3, -0.5f),
            Scale * (1 / Sqrt2 - 1 / Sqrt6) * new Vector2(-0.5f * Sqrt3, -0.5f)
        },
        new Vector2[]
        {
            Scale * (Sqrt6 - Sqrt2) / 4 * Vector2.one,
            Scale * (Sqrt6 - Sqrt2) / 4 * new Vector2(1, -1),
            Scale * (Sqrt6 - Sqrt2) / 4 * new Vector2(-1, -1),
            Scale * (Sqrt6 - Sqrt2) / 4 * new Vector2(-1, 1)
        },
        new Vector2[0]
    };

    public BoardBuilder()
    {
        // Requires a main camera carrying a BoardCamera component; otherwise this line throws.
        var canvas = Camera.main.GetComponent<BoardCamera>().pieceParent;
        var shader = Shader.Find("Unlit/piece");
        pieces = new List<Piece>();
        guideCircles = new BoardRegion[]
        {
            new BoardRegion(-Scale / Sqrt2, 0, Scale, 6, 0),
            new BoardRegion(Scale / Sqrt2, 0, Scale, 6, 0)
        };
        InitializeRegions();
        // A piece passes when its colour matches which circles contain it: red (0) must be inside
        // circle 0 only, green (1) inside circle 1 only, and yellow (2) inside both.
        pieceFilter = p => p.ColorIndex % 2 == 0 == guideCircles[0].Contains(p.transform.localPosition) && p.ColorIndex > 0 == guideCircles[1].Contains(p.transform.localPosition);

        var t = new Material[colors.Length];
        vertexGroups = new List<PointSet>();
        {
            for (int i = 0; i < colors.Length; i++)
            {
                // A fresh Material is made rather than editing t[i], because images from earlier
                // families keep references to the previous objects and must not change.
                t[i] = new Material(shader);
                t[i].SetColor("_Color", colors[i]);
                // _Line is the reciprocal of the image edge, 1/(480·(√2 − √6/3)) ≈ 1/286.9, the
                // same size given to sizeDelta below.
                t[i].SetFloat("_Line", 1 / (Scale * (Sqrt2 - Sqrt6 / 3)));
                t[i].SetVector("_Circle1", new Vector4(0, (Sqrt3 + 1) / 2, (Sqrt6 + 3 * Sqrt2) / 4, 1));
                t[i].SetVector("_Circle2", new Vector4(0.75f + Sqrt3 / 4, -(1 + Sqrt3) / 4, (Sqrt6 + 3 * Sqrt2) / 4, 1));
                t[i].SetVector("_Circle3", new Vector4(-0.75f - Sqrt3 / 4, -(1 + Sqrt3) / 4, (Sqrt6 + 3 * Sqrt2) / 4, 1));
            }

            for (int i = 0; i < pieceCounts[0]; i++)
            {
                var obj = new GameObject($"piece{pieces.Count}", typeof(RectTransform), typeof(Piece), typeof(Image));
                // Passing false keeps the local position instead of preserving the world position.
                obj.transform.SetParent(canvas, false);
                (obj.transform as RectTransform).sizeDelta = Scale * (Sqrt2 - Sqrt6 / 3) * Vector2.one;

                var p = obj.GetComponent<Piece>();
                // i = 0–3 gives red, 4–7 green, 8–9 yellow, so 4/4/2 triangles.
                p.ColorIndex = i < 4 ? 0 : i < 8 ? 1 : 2;
                p.Shape = 0;
                p.GroupIndex = 0;
                p.Vertices = pieceVertices[0];
                var image = obj.GetComponent<Image>();
                image.material = t[p.ColorIndex];
                // Keeps the image from catching UI raycasts.
                image.raycastTarget = false;
                pieces.Add(p);
            }

            vertexGroups.Add(new PointSet
            {
                Symmetry = 3,
                Points = new List<Vector3>()
            });
            var r = vertexGroups[0].Points;
            for (int i = 0; i < 6; i++)
            {
                // Twelve points on circles of radius Scale·√6/3 ≈ 391.9 around x = ∓339.4; the z
                // component carries 60·i rather than a depth.
                r.Add(Scale * Sqrt6 / 3 * (Vector3)UnitCircle.Point(60 * i + 30) + new Vector3(-Scale / Sqrt2, 0, 60 * i));
                r.Add(Scale * Sqrt6 / 3 * (Vector3)UnitCircle.Point(60 * i + 30) + new Vector3(Scale / Sqrt2, 0, 60 * i));
            }
        }

        vertexGroups[0].RemoveDuplicates();

        {
            // Square image edge, (2 − √2)·480 ≈ 281.2, also used for _Line.
            float a = (2 - Sqrt2) * Scale;
            for (int i = 0; i < colors.Length; i++)
            {
                t[i] = new Material(shader);
                t[i].SetColor("_Color", colors[i]);
                t[i].SetFloat("_Line", 1 / a);
                t[i].SetVector("_Circle1", new Vector4(0, 0.5f + Sqrt2 / 2, 1 + Sqrt2 / 2, 1));
                t[i].SetVector("_Circle2", new Vector4(0, -0.5f - Sqrt2 / 2, 1 + Sqrt2 / 2, 1));
                t[i].SetVector("_Circle3", new Vector4((Sqrt6 + Sqrt3) / 2, 0, 1 + Sqrt2 / 2, -1));
                t[i].SetVector("_Circle4", new Vector4(-(Sqrt6 + Sqrt3) / 2, 0, 1 + Sqrt2 / 2, -1));
            }

            for (int i = 0; i < pieceCounts[1]; i++)
            {
                var obj = new GameObject($"piece{pieces.Count}", typeof(RectTransform), typeof(Piece), typeof(Image));
                obj.transform.SetParent(canvas, false);
                (obj.transform as RectTransform).sizeDelta = a * Vector2.one;

                var p = obj.GetComponent<Piece>();
                // i = 0–4 gives red, 5–9 green, 10 yellow, so 5/5/1 squares.
                p.ColorIndex = i < 5 ? 0 : i < 10 ? 1 : 2;
                p.Shape = 1;
                p.GroupIndex = 1;
                p.Vertices = pieceVertices[1];
                var image = obj.GetComponent<Image>();
                image.material = t[p.ColorIndex];
                image.raycastTarget = false;
                pieces.Add(p);
            }

            vertexGroups.Add(new PointSet
            {
                Symmetry = 2,
                Points = new List<Vector3>()
            });
            var r = vertexGroups[1].Points;
            for (int i = 0; i < 6; i++)
            {
                // Radius Scale/√2 ≈ 339.4, the same as the centre offset; here z carries 60·i +
                // 90.
                r.Add(Scale / Sqrt2 * (Vector3)UnitCircle.Point(60 * i) + new Vector3(-Scale / Sqrt2, 0, 60 * i + 90));
                r.Add(Scale / Sqrt2 * (Vector3)UnitCircle.Point(60 * i) + new Vector3(Scale / Sqrt2, 0, 60 * i + 90));
            }

            vertexGroups[1].RemoveDuplicates();

            // Edge for the third family, 480·(√3 − 1)·√2 ≈ 497.1.
            a = Scale * (Sqrt3 - 1) * Sqrt2;
            for (int i = 0; i < colors.Length; i++)
            {
                t[i] = new Material(shader);
                t[i].SetColor("_Color", colors[i]);
                t[i].SetFloat("_Line", 1 / a);
                t[i].SetVector("_Circle1", new Vector4((Sqrt3 + 1) / 2, 0, (Sqrt6 + Sqrt2) / 4, -1));
                t[i].SetVector("_Circle2", new Vector4(-(Sqrt3 + 1) / 2, 0, (Sqrt6 + Sqrt2) / 4, -1));
                t[i].SetVector("_Circle3", new Vector4((Sqrt3 + 1) / 4, (Sqrt3 + 3) / 4, (Sqrt6 + Sqrt2) / 4, -1));
                t[i].SetVector("_Circle4", new Vector4((Sqrt3 + 1) / 4, -(Sqrt3 + 3) / 4, (Sqrt6 + Sqrt2) / 4, -1));
                t[i].SetVector("_Circle5", new Vector4(-(Sqrt3 + 1) / 4, (Sqrt3 + 3) / 4, (Sqrt6 + Sqrt2) / 4, -1));
                t[i].SetVector("_Circle6", new Vector4(-(Sqrt3 + 1) / 4, -(Sqrt3 + 3) / 4, (Sqrt6 + Sqrt2) / 4, -1));
            }

            for (int i = 0; i < 2; i++)
            {
                var obj = new GameObject($"piece{pieces.Count}", typeof(RectTransform), typeof(Piece), typeof(Image));
                obj.transform.SetParent(canvas, false);
                (obj.transform as RectTransform).sizeDelta = a * Vector2.one;

                var p = obj.GetComponent<Piece>();
                // One red and one green piece; GroupIndex 2 and 3, like 0 and 1 above, follow the
                // order in which vertexGroups entries are added.
                p.ColorIndex = i;
                p.Shape = 2;
                p.GroupIndex = i + 2;
                p.Vertices = pieceVertices[2];
                var image = obj.GetComponent<Image>();
                image.material = t[p.ColorIndex];
                image.raycastTarget = false;
                pieces.Add(p);
            }

            // One point each, at the left and right circle centres (x = ∓339.4), with sixfold
            // symmetry.
            vertexGroups.Add(new PointSet
            {
                Symmetry = 6,
                Points = new List<Vector3>
                {
                    Scale / Sqrt2 * Vector3.left
                }
            });
            vertexGroups.Add(new PointSet
            {
                Symmetry = 6,
                Points = new List<Vector3>
                {
                    Scale / Sqrt2 * Vector3.right
                }
            });
        }
    }
}
