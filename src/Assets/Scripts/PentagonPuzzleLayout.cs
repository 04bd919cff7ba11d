/*
 * Builds a pentagonal two-circle puzzle board in the constructor, filling the inherited pieces,
 * guideCircles, vertexGroups and pieceFilter fields. Five scoped blocks each create one piece
 * shape: its own per-colour materials of the Unlit/piece shader, its vertex list, and its
 * non-raycast UI Image pieces under the camera's piece parent. Shapes 0 to 2 follow one layout
 * rule. A y-offset d is applied alike to their vertices and shader circle centres, and their
 * PointSet positions sit d·Size from the left centre (−Radius/2) and the right centre
 * (3·Radius/2), with z holding an angle in degrees. Shapes 3 and 4 are single centre pieces whose
 * positions are added in later blocks, followed by the filter.
 */
using System;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;



internal class PentagonPuzzleLayout : IBoardLayout
{
    private readonly Color[] colors = new Color[]
    {
        new Color(1f, 0f, .5f, 1f),
        new Color(.5f, 0f, 1f, 1f)
    };
    /// <summary>
    /// Each count equals the number of positions given to the matching PointSet below: 9 = 5 + 4, 8
    /// = 5 + 3, 7 = 5 + 2, then 2 and 1.
    /// </summary>
    private readonly int[] pieceCounts = new int[5] { 9, 8, 7, 2, 1 };
    /// <summary>
    /// Filled entry by entry inside the constructor's blocks, before the pieces of that shape take
    /// a reference to it.
    /// </summary>
    private readonly Vector2[][] shapeVertices = new Vector2[5][];

    public PentagonPuzzleLayout()
    {
        RectTransform t = Camera.main.GetComponent<BoardCamera>().pieceParent;
        Shader v = Shader.Find("Unlit/piece");
        pieces = new List<Piece>();
        // The left region is centred at −Radius/2 with radius Radius. The filter at the end tests
        // membership in it.
        guideCircles = new BoardRegion[]
        {
            new BoardRegion(-Radius / 2f, 0f, Radius, 5, 0f),
            new BoardRegion(Radius / 2f, 0f, Size, 2, 0f)
        };
        InitializeRegions();

        float y;
        // Radius = Size/(2·sin36°) is the circumradius of a regular pentagon of side Size, ≈ 408.3
        // for Size = 480. f ≈ 0.851 is the same length in units of Size. That is also the unit of
        // the shader circles for shapes 0 to 3, whose rects are all Size wide.
        float f = Radius / Size;

        {
            Material[] w = new Material[colors.Length];
            y = Size;
            // d moves the shape-0 vertices and the material circle centres down by the same
            // amount, 0.2 in Size units (96 at Size = 480), so the outline and the vertices stay
            // aligned. The same 96 is the distance of this group's positions from each centre.
            float d = 0.2f;
            for (int c = 0; c < colors.Length; c++)
            {
                w[c] = new Material(v);
                w[c].SetColor("_Color", colors[c]);
                w[c].SetFloat("_Line", 1f / y);
                w[c].SetVector("_Circle1", new Vector4(0f, -f - d, 1f, -1f));
                w[c].SetVector("_Circle2", new Vector4(-f * cos18, -f * sin18 - d, 1f, 1f));
                w[c].SetVector("_Circle3", new Vector4(f * cos18, -f * sin18 - d, 1f, 1f));
            }

            shapeVertices[0] = new Vector2[]
            {
                new Vector2(0f, .32492f - d) * Size,
                new Vector2(.104528f, .143871f - d) * Size,
                new Vector2(-.104528f, .143871f - d) * Size
            };

            int i;
            for (i = 0; i < pieceCounts[0]; i++)
            {
                GameObject g = new GameObject(string.Format("piece{0}", pieces.Count), new Type[] { typeof(RectTransform), typeof(Piece), typeof(Image) });
                g.transform.SetParent(t, false);
                (g.transform as RectTransform).sizeDelta = y * Vector2.one;

                Piece piece = g.GetComponent<Piece>();
                // 5 of the 9 pieces are colour 0, which matches the number of positions placed
                // around the left centre.
                piece.ColorIndex = i < 5 ? 0 : 1;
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
                Symmetry = 1,
                Points = new List<Vector3>()
            });

            List<Vector3> line = vertexGroups[0].Points;
            for (i = 0; i < 5; i++)
            {
                // Each step adds a left point at 72·i + 36°. Except for i = 0, it also adds a
                // right point at 72·i°. Both sit 96 from their centre, with z set 90° less than
                // the placement angle.
                line.Add(d * Size * (Vector3)UnitCircle.FromDegrees(72 * i + 36) + new Vector3(-Radius / 2f, 0f, 72 * i - 54));
                if (i != 0)
                    line.Add(d * Size * (Vector3)UnitCircle.FromDegrees(72 * i) + new Vector3(Radius * 3f / 2f, 0f, 72 * i - 90));
            }
        }

        {
            Material[] w = new Material[colors.Length];
            y = Size;
            // d = 0.5 puts this group's vertices and positions 240 from the centre.
            float d = 0.5f;
            for (int c = 0; c < colors.Length; c++)
            {
                w[c] = new Material(v);
                w[c].SetColor("_Color", colors[c]);
                w[c].SetFloat("_Line", 1f / y);
                w[c].SetVector("_Circle1", new Vector4(f * cos18, f * sin18 - d, 1f, 1f));
                w[c].SetVector("_Circle2", new Vector4(f * sin36, -f * cos36 - d, 1f, -1f));
                w[c].SetVector("_Circle3", new Vector4(-f * sin36, -f * cos36 - d, 1f, -1f));
                w[c].SetVector("_Circle4", new Vector4(-f * cos18, f * sin18 - d, 1f, 1f));
            }

            shapeVertices[1] = new Vector2[]
            {
                new Vector2(0f, .850651f - d) * Size,
                new Vector2(.190983f, .262866f - d) * Size,
                new Vector2(-.190983f, .262866f - d) * Size,
                new Vector2(0f, .177834f - d) * Size,
            };

            int i;
            for (i = 0; i < pieceCounts[1]; i++)
            {
                GameObject g = new GameObject(string.Format("piece{0}", pieces.Count), new Type[] { typeof(RectTransform), typeof(Piece), typeof(Image) });
                g.transform.SetParent(t, false);
                (g.transform as RectTransform).sizeDelta = y * Vector2.one;

                Piece piece = g.GetComponent<Piece>();
                piece.ColorIndex = i < 5 ? 0 : 1;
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
                Symmetry = 1,
                Points = new List<Vector3>()
            });

            List<Vector3> line = vertexGroups[1].Points;
            for (i = 0; i < 5; i++)
            {
                line.Add(d * Size * (Vector3)UnitCircle.FromDegrees(72 * i) + new Vector3(-Radius / 2f, 0f, 72 * i - 90));
                // Only the first three right-side angles (108°, 180°, 252°) are used, giving 5 + 3
                // = 8 positions for 8 pieces.
                if (i < 3)
                    line.Add(d * Size * (Vector3)UnitCircle.FromDegrees(72 * i + 108) + new Vector3(Radius * 3f / 2f, 0f, 72 * i + 18));
            }
        }

        {
            Material[] w = new Material[colors.Length];
            y = Size;
            float d = 0.5f;
            for (int c = 0; c < colors.Length; c++)
            {
                w[c] = new Material(v);
                w[c].SetColor("_Color", colors[c]);
                w[c].SetFloat("_Line", 1f / y);
                // Circle1 sits d below the origin with radius f ≈ 0.851 in rect units. Circle2 and
                // Circle3 take the same form as shape 0's, shifted by this block's d.
                w[c].SetVector("_Circle1", new Vector4(0f, -d, f, 1f));
                w[c].SetVector("_Circle2", new Vector4(-f * cos18, -f * sin18 - d, 1f, -1f));
                w[c].SetVector("_Circle3", new Vector4(f * cos18, -f * sin18 - d, 1f, -1f));
            }

            shapeVertices[2] = new Vector2[]
            {
                new Vector2(0f, .32492f - d) * Size,
                new Vector2(-.5f, f * cos36 - d) * Size,
                new Vector2(.5f, f * cos36 - d) * Size
            };

            int i;
            for (i = 0; i < pieceCounts[2]; i++)
            {
                GameObject g = new GameObject(string.Format("piece{0}", pieces.Count), new Type[] { typeof(RectTransform), typeof(Piece), typeof(Image) });
                g.transform.SetParent(t, false);
                (g.transform as RectTransform).sizeDelta = y * Vector2.one;

                Piece piece = g.GetComponent<Piece>();
                piece.ColorIndex = i < 5 ? 0 : 1;
                piece.ShapeIndex = 2;
                piece.GroupIndex = 2;
                piece.Vertices = shapeVertices[2];

                Image img = g.GetComponent<Image>();
                img.material = w[piece.ColorIndex];
                img.raycastTarget = false;
                pieces.Add(piece);
            }

            vertexGroups.Add(new PointSet()
            {
                Symmetry = 1,
                Points = new List<Vector3>()
            });

            List<Vector3> line = vertexGroups[2].Points;
            for (i = 0; i < 5; i++)
            {
                line.Add(d * Size * (Vector3)UnitCircle.FromDegrees(72 * i + 36) + new Vector3(-Radius / 2f, 0f, 72 * i - 54));
                // Two right-side angles (144°, 216°) give 5 + 2 = 7 positions for 7 pieces.
                if (i < 2)
                    line.Add(d * Size * (Vector3)UnitCircle.FromDegrees(72 * i + 144) + new Vector3(Radius * 3f / 2f, 0f, 72 * i + 54));
            }
        }

        {
            Material[] w = new Material[colors.Length];
            y = Size;
            for (int i = 0; i < colors.Length; i++)
            {
                w[i] = new Material(v);
                w[i].SetColor("_Color", colors[i]);
                w[i].SetFloat("_Line", 1f / y);
                // Five unit-radius circles are centred f from the origin at 0°, 72°, 144°, 216°
                // and 288°. The vertices below lie at 0.177834·Size on the same five angles.
                w[i].SetVector("_Circle1", new Vector4(f, 0f, 1f, 1f));
                w[i].SetVector("_Circle2", new Vector4(f * sin18, f * cos18, 1f, 1f));
                w[i].SetVector("_Circle3", new Vector4(f * -cos36, f * sin36, 1f, 1f));
                w[i].SetVector("_Circle4", new Vector4(f * -cos36, f * -sin36, 1f, 1f));
                w[i].SetVector("_Circle5", new Vector4(f * sin18, f * -cos18, 1f, 1f));
            }

            shapeVertices[3] = new Vector2[]
            {
                new Vector2(.177834f, 0f) * Size,
                new Vector2(.177834f * sin18, .177834f * cos18) * Size,
                new Vector2(.177834f * -cos36, .177834f * sin36) * Size,
                new Vector2(.177834f * -cos36, .177834f * -sin36) * Size,
                new Vector2(.177834f * sin18, .177834f * -cos18) * Size
            };

            for (int i = 0; i < pieceCounts[3]; i++)
            {
                GameObject g = new GameObject(string.Format("piece{0}", pieces.Count), new Type[] { typeof(RectTransform), typeof(Piece), typeof(Image) });
                g.transform.SetParent(t, false);
                (g.transform as RectTransform).sizeDelta = y * Vector2.one;

                Piece piece = g.GetComponent<Piece>();

                // ColorIndex = i indexes w, which has colors.Length entries, so pieceCounts[3]
                // must stay at 2 or below. The two pieces get colours 0 and 1.
                piece.ColorIndex = i;
                piece.ShapeIndex = 3;
                piece.GroupIndex = 3;
                piece.Vertices = shapeVertices[3];

                Image img = g.GetComponent<Image>();
                img.material = w[piece.ColorIndex];
                img.raycastTarget = false;
                pieces.Add(piece);
            }
        }

        {
            vertexGroups.Add(new PointSet()
            {
                Symmetry = 5,
                Points = new List<Vector3>()
            });

            List<Vector3> line = vertexGroups[3].Points;
            // One position per centre, with z 0 on the left and 180 on the right, one for each of
            // the two shape-3 pieces.
            line.Add(new Vector3(-Radius / 2f, 0f, 0f));
            line.Add(new Vector3(Radius * 3f / 2f, 0f, 180f));
        }

        {
            Material[] w = new Material[colors.Length];
            // Shape 4's rect is 2·Size wide, so rect units are twice as large here. Circle1's 0.5
            // equals Size, and the ±f/2 circles are centred at ±Radius with radius Radius, so both
            // pass through the origin.
            y = Size * 2;
            for (int i = 0; i < colors.Length; i++)
            {
                w[i] = new Material(v);
                w[i].SetColor("_Color", colors[i]);
                w[i].SetFloat("_Line", 1f / y);
                w[i].SetVector("_Circle1", new Vector4(0f, 0f, .5f, 1f));
                w[i].SetVector("_Circle2", new Vector4(-f / 2f, 0f, f / 2f, -1f));
                w[i].SetVector("_Circle3", new Vector4(f / 2f, 0f, f / 2f, -1f));
            }

            // Four vertices at distance Size, which puts them on Circle1's rim, at ±54° and ±126°.
            shapeVertices[4] = new Vector2[4]
            {
                UnitCircle.FromDegrees(54f) * Size,
                UnitCircle.FromDegrees(126f) * Size,
                UnitCircle.FromDegrees(-126f) * Size,
                UnitCircle.FromDegrees(-54f) * Size,
            };

            for (int i = 0; i < pieceCounts[4]; i++)
            {
                GameObject g = new GameObject(string.Format("piece{0}", pieces.Count), new Type[] { typeof(RectTransform), typeof(Piece), typeof(Image) });
                g.transform.SetParent(t, false);
                (g.transform as RectTransform).sizeDelta = y * Vector2.one;

                Piece piece = g.GetComponent<Piece>();

                // Always colour 1, so only w[1] of this block is used.
                piece.ColorIndex = 1;
                piece.ShapeIndex = 4;
                piece.GroupIndex = 4;
                piece.Vertices = shapeVertices[4];

                Image img = g.GetComponent<Image>();
                img.material = w[piece.ColorIndex];
                img.raycastTarget = false;
                pieces.Add(piece);
            }
        }

        // Group 4's single position, Radius/2 to the right with z = 0.
        vertexGroups.Add(new PointSet()
        {
            Symmetry = 2,
            Points = new List<Vector3>() { Radius / 2f * Vector3.right }
        });

        // Passes a piece when being colour 0 matches being inside the left region, and always
        // passes group 4 pieces. For example, a colour-1 shape-0 piece inside the left region
        // fails.
        pieceFilter = p => (p.ColorIndex == 0) == guideCircles[0].Contains(p.transform.localPosition) || (p.GroupIndex == 4);
    }

    private static readonly float sin18 = Mathf.Sin(Mathf.PI / 10f);
    private static readonly float cos18 = Mathf.Cos(Mathf.PI / 10f);
    private static readonly float sin36 = Mathf.Sin(Mathf.PI / 5f);
    private static readonly float cos36 = Mathf.Cos(Mathf.PI / 5f);
    private static readonly float Size = 480f;
    /// <summary>
    /// Static initializers run in textual order, so Radius must stay below Size and sin36. Moved
    /// above them, it would read their unset values.
    /// </summary>
    private static readonly float Radius = Size / 2f / sin36;
}
