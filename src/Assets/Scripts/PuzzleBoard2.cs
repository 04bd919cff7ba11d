/*
 * Builds a two-color puzzle board in its constructor: 30 UI pieces of four shapes, each shown with
 * a per-color "Unlit/piece" shader material, plus one stroke point set per shape. Each of the four
 * blocks follows the same order: set shape constants, make materials, fix the shared template
 * offsets, create that shape's pieces, then add its stroke points. Pieces are appended to one
 * list, so their names and indices run on across blocks. Correctness is decided by which of two
 * snap zones, one per color, holds a piece's local position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

internal partial class PuzzleBoard2 : IBoardLayout
{
    /// <summary>
    /// Index 0 and 1 are the two piece colors; every Piece.color value set below indexes this array
    /// and snapZones.
    /// </summary>
    readonly Color[] colorList = new Color[] { new Color(1f, 0.5f, 0f), new Color(0f, 1f, 0.5f) };
    /// <summary>
    /// Piece counts per template: 14 + 10 + 3 + 3 gives 30 pieces in total.
    /// </summary>
    readonly int[] templatePieceNum = new int[] { 14, 10, 3, 3 };
    readonly Vector2[][] templatePositions = new Vector2[4][];

    public PuzzleBoard2()
    {
        // Needs Camera.main, the camera tagged MainCamera, to carry a BoardCamera component;
        // otherwise this line throws.
        RectTransform canvasRectTransform = Camera.main.GetComponent<BoardCamera>().pieceParent;
        Shader shader = Shader.Find("Unlit/piece");
        pieces = new List<Piece>();
        // One region per color, centered at x = -240 for color 0 and x = +240 for color 1.
        snapZones = new BoardRegion[]
        {
            new BoardRegion(-PIECE_SIZE / 2, 0, PIECE_SIZE, 3, WIDTH),
            new BoardRegion(PIECE_SIZE / 2, 0, PIECE_SIZE, 3, WIDTH),
        };
        InitializeRegions();
        // In the overlap of both zones, the y sign breaks the tie. For color 0 the test passes
        // only if y <= 0, and for color 1 only if y > 0. A color-0 piece at (0, 50) inside both
        // zones is therefore not correct, while the same spot is correct for color 1.
        isPieceCorrect = p =>
            snapZones[p.color].Contains(p.transform.localPosition)
            && (!snapZones[p.color ^ 1].Contains(p.transform.localPosition)
                || !(p.transform.localPosition.y > 0 == (p.color == 0)));
        // Reused by every block: each block replaces both entries with new materials. Images from
        // earlier blocks keep the material objects they were given, so each shape keeps its own
        // shader settings.
        Material[] materials = new Material[colorList.Length];
        strokes = new List<PointSet>();

        {
            // 288 / 480 = 0.6, the line width in units of the piece size; the same in all four
            // blocks.
            float lineWidth = WIDTH / PIECE_SIZE;
            float radius = PIECE_SIZE;
            float height = 0.8f;

            // The shader vectors are in units of the piece size, shifted by height, so the drawn
            // shape matches templatePositions below.
            for (int color = 0; color < colorList.Length; ++color)
            {
                materials[color] = new Material(shader);
                materials[color].SetColor("_Color", colorList[color]);
                materials[color].SetFloat("_Line", 1 / radius);
                materials[color].SetVector("_Circle1", new Vector4(0, -height, lineWidth, -1));
                materials[color].SetVector("_Circle2", new Vector4(SQRT3 / 2, 0.5f - height, 1, 1));
                materials[color].SetVector("_Circle3", new Vector4(-SQRT3 / 2, 0.5f - height, 1, 1));
            }

            // Every piece of this shape gets a reference to this one array, so changing it later
            // affects all of them.
            templatePositions[0] = new[]
            {
                new Vector2(-0.130297f, 0.585681f - height) * PIECE_SIZE,
                new Vector2(0.130297f, 0.585681f - height) * PIECE_SIZE,
                new Vector2(0, 1f - height) * PIECE_SIZE,
            };

            for (int i = 0; i < templatePieceNum[0]; ++i)
            {
                // Named from the running list count, giving unique names piece0 to piece29 across
                // all four blocks.
                GameObject ins = new GameObject(
                    string.Format("piece{0}", pieces.Count),
                    new[] { typeof(RectTransform), typeof(Piece), typeof(Image) }
                );
                // Passing false keeps the local layout values instead of keeping the world
                // position under the new parent.
                ins.transform.SetParent(canvasRectTransform, false);
                ((RectTransform)ins.transform).sizeDelta = radius * Vector2.one;

                Piece p = ins.GetComponent<Piece>();
                // Split evenly: the first 7 pieces are color 0 and the next 7 are color 1.
                p.color = i < 7 ? 0 : 1;
                p.typeIndex = 0;
                p.templateIndex = 0;
                p.relativePositions = templatePositions[0];

                Image image = ins.GetComponent<Image>();
                image.material = materials[p.color];
                // Keeps the images from catching UI raycasts.
                image.raycastTarget = false;
                pieces.Add(p);
            }

            // strokes[k] is added in the same order as templates, so the stroke index matches
            // templateIndex.
            strokes.Add(new PointSet { Symmetry = 1, Points = new List<Vector3>() });
            List<Vector3> points = strokes[0].Points;
            // Makes 4 × 2 + 3 × 2 = 14 points, one per piece of this shape. Each point lies 96
            // units, that is (1 - 0.8) × 480, from one of four centers: (0, ∓415.7) or (∓720, 0).
            // The third offset component adds a degree value that moves in steps of 60 with i.
            for (int i = 0; i < 4; ++i)
            {
                points.Add((1 - height) * PIECE_SIZE * (Vector3)UnitCircle.FromDegrees(60 * i) + new Vector3(0, -PIECE_SIZE * SQRT3 / 2, 60 * i + 90));
                points.Add((1 - height) * PIECE_SIZE * (Vector3)UnitCircle.FromDegrees(60 * i + 180) + new Vector3(0, PIECE_SIZE * SQRT3 / 2, 60 * i - 90));
                if (i < 3)
                {
                    points.Add((1 - height) * PIECE_SIZE * (Vector3)UnitCircle.FromDegrees(60 * i - 60) + new Vector3(-1.5f * PIECE_SIZE, 0, 60 * i + 30));
                    points.Add((1 - height) * PIECE_SIZE * (Vector3)UnitCircle.FromDegrees(60 * i + 120) + new Vector3(1.5f * PIECE_SIZE, 0, 60 * i - 150));
                }
            }
        }

        {
            // Second shape: half-height, one piece size across, with four shader circles instead
            // of three.
            float lineWidth = WIDTH / PIECE_SIZE;
            float radius = PIECE_SIZE;
            float height = 0.5f;

            for (int color = 0; color < colorList.Length; ++color)
            {
                materials[color] = new Material(shader);
                materials[color].SetColor("_Color", colorList[color]);
                materials[color].SetFloat("_Line", 1 / radius);
                materials[color].SetVector("_Circle1", new Vector4(-0.5f, -SQRT3 / 2 + height, lineWidth, -1));
                materials[color].SetVector("_Circle2", new Vector4(0.5f, -SQRT3 / 2 + height, lineWidth, -1));
                materials[color].SetVector("_Circle3", new Vector4(-1, height, 1, -1));
                materials[color].SetVector("_Circle4", new Vector4(1, height, 1, -1));
            }

            templatePositions[1] = new[]
            {
                new Vector2(0, height) * PIECE_SIZE,
                new Vector2(-0.0943187f, -0.423959f + height) * PIECE_SIZE,
                new Vector2(0.0943187f, -0.423959f + height) * PIECE_SIZE,
                new Vector2(0, -0.534363f + height) * PIECE_SIZE,
            };

            for (int i = 0; i < templatePieceNum[1]; ++i)
            {
                GameObject ins = new GameObject(
                    string.Format("piece{0}", pieces.Count),
                    new[] { typeof(RectTransform), typeof(Piece), typeof(Image) }
                );
                ins.transform.SetParent(canvasRectTransform, false);
                ((RectTransform)ins.transform).sizeDelta = radius * Vector2.one;

                Piece p = ins.GetComponent<Piece>();
                // As with the first shape, an even split: 5 pieces of color 0 and 5 of color 1.
                p.color = i < 5 ? 0 : 1;
                p.typeIndex = 1;
                p.templateIndex = 1;
                p.relativePositions = templatePositions[1];

                Image image = ins.GetComponent<Image>();
                image.material = materials[p.color];
                image.raycastTarget = false;
                pieces.Add(p);
            }

            strokes.Add(new PointSet { Symmetry = 1, Points = new List<Vector3>() });
            List<Vector3> points = strokes[1].Points;
            // Makes 3 × 2 + 2 × 2 = 10 points, matching the 10 pieces, each 240 units (0.5 × 480)
            // from the same four centers used by the first shape.
            for (int i = 0; i < 3; ++i)
            {
                points.Add(height * PIECE_SIZE * (Vector3)UnitCircle.FromDegrees(60 * i + 30) + new Vector3(0, -PIECE_SIZE * SQRT3 / 2, 60 * i + 120));
                points.Add(height * PIECE_SIZE * (Vector3)UnitCircle.FromDegrees(60 * i - 150) + new Vector3(0, PIECE_SIZE * SQRT3 / 2, 60 * i - 60));
                if (i < 2)
                {
                    points.Add(height * PIECE_SIZE * (Vector3)UnitCircle.FromDegrees(60 * i - 30) + new Vector3(-1.5f * PIECE_SIZE, 0, 60 * i + 60));
                    points.Add(height * PIECE_SIZE * (Vector3)UnitCircle.FromDegrees(60 * i + 150) + new Vector3(1.5f * PIECE_SIZE, 0, 60 * i - 120));
                }
            }
        }

        {
            float lineWidth = WIDTH / PIECE_SIZE;
            // These last two shapes use a 960-unit image, twice the others, so the shader values
            // are relative to twice the piece size.
            float radius = PIECE_SIZE * 2;
            float height = 0.4f;

            for (int color = 0; color < colorList.Length; ++color)
            {
                materials[color] = new Material(shader);
                materials[color].SetColor("_Color", colorList[color]);
                materials[color].SetFloat("_Line", 1 / radius);
                materials[color].SetVector("_Circle1", new Vector4(-height, 0, 0.5f, 1));
                materials[color].SetVector("_Circle2", new Vector4(-height, 0, lineWidth / 2, -1));
                materials[color].SetVector("_Circle3", new Vector4(0.5f - height, 0, lineWidth / 2, 1));
            }
            // The x offsets are -0.3 × 480 and -0.66 × 480 here; the fourth block flips their sign
            // to +0.3 and +0.66 to mirror this shape.
            templatePositions[2] = new[]
            {
                new Vector2(0.5f - height * 2, 0.331662f) * PIECE_SIZE,
                new Vector2(0.5f - height * 2, -0.331662f) * PIECE_SIZE,
                new Vector2(0.82f - height * 2, 0.572364f) * PIECE_SIZE,
                new Vector2(0.82f - height * 2, -0.572364f) * PIECE_SIZE,
            };

            for (int i = 0; i < templatePieceNum[2]; ++i)
            {
                GameObject ins = new GameObject(
                    string.Format("piece{0}", pieces.Count),
                    new[] { typeof(RectTransform), typeof(Piece), typeof(Image) }
                );
                ins.transform.SetParent(canvasRectTransform, false);
                ((RectTransform)ins.transform).sizeDelta = radius * Vector2.one;

                Piece p = ins.GetComponent<Piece>();
                // Every piece of this shape is color 0, and every piece of the next is color 1.
                p.color = 0;
                p.typeIndex = 2;
                p.templateIndex = 2;
                p.relativePositions = templatePositions[2];

                Image image = ins.GetComponent<Image>();
                image.material = materials[p.color];
                image.raycastTarget = false;
                pieces.Add(p);
            }
            strokes.Add(new PointSet { Symmetry = 1, Points = new List<Vector3>() });
            List<Vector3> rectangles = strokes[2].Points;
            // Three points 384 units (0.4 × 2 × 480) from (-240, 0), at 0, 120 and 240 degrees;
            // one per piece.
            for (int i = 0; i < 3; ++i)
            {
                rectangles.Add(height * 2 * PIECE_SIZE * (Vector3)UnitCircle.FromDegrees(120 * i) + new Vector3(-PIECE_SIZE / 2, 0, 120 * i));
            }
        }

        {
            // Mirror of the third shape: the shader circle x values and the template x values
            // change sign.
            float lineWidth = WIDTH / PIECE_SIZE;
            float radius = PIECE_SIZE * 2;
            float height = 0.4f;

            for (int color = 0; color < colorList.Length; ++color)
            {
                materials[color] = new Material(shader);
                materials[color].SetColor("_Color", colorList[color]);
                materials[color].SetFloat("_Line", 1 / radius);
                materials[color].SetVector("_Circle1", new Vector4(height, 0, 0.5f, 1));
                materials[color].SetVector("_Circle2", new Vector4(height, 0, lineWidth / 2, -1));
                materials[color].SetVector("_Circle3", new Vector4(height - 0.5f, 0, lineWidth / 2, 1));
            }
            templatePositions[3] = new[]
            {
                new Vector2(height * 2 - 0.5f, 0.331662f) * PIECE_SIZE,
                new Vector2(height * 2 - 0.5f, -0.331662f) * PIECE_SIZE,
                new Vector2(height * 2 - 0.82f, 0.572364f) * PIECE_SIZE,
                new Vector2(height * 2 - 0.82f, -0.572364f) * PIECE_SIZE,
            };

            for (int i = 0; i < templatePieceNum[3]; ++i)
            {
                GameObject ins = new GameObject(
                    string.Format("piece{0}", pieces.Count),
                    new[] { typeof(RectTransform), typeof(Piece), typeof(Image) }
                );
                ins.transform.SetParent(canvasRectTransform, false);
                ((RectTransform)ins.transform).sizeDelta = radius * Vector2.one;

                Piece p = ins.GetComponent<Piece>();
                p.color = 1;
                p.typeIndex = 3;
                p.templateIndex = 3;
                p.relativePositions = templatePositions[3];

                Image image = ins.GetComponent<Image>();
                image.material = materials[p.color];
                image.raycastTarget = false;
                pieces.Add(p);
            }
            strokes.Add(new PointSet { Symmetry = 1, Points = new List<Vector3>() });
            List<Vector3> rectangles = strokes[3].Points;
            for (int i = 0; i < 3; ++i)
            {
                // Adding 180 degrees and centering at (+240, 0) mirrors the third shape's three
                // points across x = 0.
                rectangles.Add(height * 2 * PIECE_SIZE * (Vector3)UnitCircle.FromDegrees(120 * i + 180) + new Vector3(PIECE_SIZE / 2, 0, 120 * i));
            }
        }
    }

    /// <summary>
    /// Static initializers run in text order. PIECE_SIZE must stay above WIDTH, since WIDTH is
    /// computed from it: 480 × 0.6 = 288.
    /// </summary>
    static readonly float SQRT3 = Mathf.Sqrt(3);
    static readonly float PIECE_SIZE = 480;
    static readonly float WIDTH = PIECE_SIZE * 0.6f;
}
