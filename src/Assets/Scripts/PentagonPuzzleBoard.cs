/*
 * Builds a pentagon-themed puzzle board: three guide circles, six piece shapes, their shader
 * materials and the anchor points each shape may occupy. The constructor works shape by shape in
 * one pattern. It configures materials, defines the outline, spawns one UI GameObject per piece
 * under the camera's piece parent, then appends a PointSet whose index equals the shape number.
 * Pieces, outlines and point sets are linked only by index, so a piece's Shape and VertexGroup
 * both name the block that created it. Every length derives from the static radius and a few
 * pentagon angles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

internal class PentagonPuzzleBoard : IBoardLayout
{
	/// <summary>
	/// Tints indexed by region: entries 0–2 colour the pieces of regions 0–2, and entry 3 is shared
	/// by every region-3 piece.
	/// </summary>
	private readonly Color[] regionColors = new Color[] {
		new Color(1f, 1f, 0.5f),
		new Color(1f, 0.5f, 1f),
		new Color(0.5f, 1f, 1f),
		Color.white,
	};
	/// <summary>
	/// Pieces to spawn per shape; 13+11+3+3+1+1 gives 32 pieces, named piece0 to piece31 from the
	/// running pieces.Count.
	/// </summary>
	private readonly int[] pieceCounts = new int[] {
		13, 11, 3, 3, 1, 1,
	};
	/// <summary>
	/// Outline polygon per shape in board units; every piece of a shape is handed the same array
	/// reference.
	/// </summary>
	private readonly Vector2[][] pieceOutlines = new Vector2[6][];

	/// <summary>
	/// Static fields initialise in textual order, so these trig values must stay above the fields
	/// that use them; moved below, those fields would read 0.
	/// </summary>
	private static readonly float sin18 = Mathf.Sin(18f * Mathf.Deg2Rad);
	private static readonly float cos18 = Mathf.Cos(18f * Mathf.Deg2Rad);
	private static readonly float tan18 = sin18 / cos18;
	private static readonly float sin36 = Mathf.Sin(36f * Mathf.Deg2Rad);
	private static readonly float cos36 = Mathf.Cos(36f * Mathf.Deg2Rad);
	private static readonly float radius = 450f;
	/// <summary>
	/// With radius 450, pentagonSpan = 900 · cos36 ≈ 728.1, twice the x distance of each large
	/// guide circle from the origin.
	/// </summary>
	private static readonly float pentagonSpan = (2f * radius) * cos36;
	/// <summary>
	/// innerRadius ≈ 450 · 0.5878 − 364.06 · 0.3249 ≈ 264.5 − 118.3 ≈ 146.2, the radius of the
	/// third guide circle.
	/// </summary>
	private static readonly float innerRadius = radius * sin36 - (pentagonSpan / 2f) * tan18;
	/// <summary>
	/// cornerDistance ≈ 364.06 / 0.9511 ≈ 382.8; divided by radius it gives cornerRatio ≈ 0.851.
	/// </summary>
	private static readonly float cornerDistance = (pentagonSpan / 2f) / cos18;
	/// <summary>
	/// Everything is built here, so each new instance spawns another 32 GameObjects under the same
	/// parent.
	/// </summary>
	public PentagonPuzzleBoard()
	{
		// Needs a camera tagged MainCamera that carries a BoardCamera; otherwise this line throws
		// before anything is built.
		RectTransform boardRoot = Camera.main.GetComponent<BoardCamera>().pieceParent;
        Shader shader = Shader.Find("Unlit/piece");
        pieces = new List<Piece>();
        // Two circles of radius 450 centred at x = ±364.06, and one of radius ≈146.2 centred at
        // (0, ≈118.3).
        guideCircles = new BoardRegion[]
        {
            new BoardRegion(-pentagonSpan / 2f, 0f, radius, 2, 0f),
            new BoardRegion(pentagonSpan / 2f, 0f, radius, 2, 0f),
            new BoardRegion(0f, (pentagonSpan / 2) * tan18, innerRadius, 5, 0f),
        };
        InitializeRegions();
        // Region-3 pieces always pass. Any other piece inside circle 2 passes only if it is in
        // region 2; outside circle 2 it must lie in the circle indexed by its own region. So a
        // region-2 piece outside circle 2 fails, and a region-0 piece passes only inside circle 0
        // but outside circle 2.
        pieceFilter = (Piece p) => p.Region == 3
            || (guideCircles[2].Contains(p.transform.localPosition) ?
            p.Region == 2 : guideCircles[p.Region].Contains(p.transform.localPosition));
        // One material per coloured region; the array is refilled for shapes 0–2, but earlier
        // pieces keep their instances because each Image already holds its own reference.
        Material[] materials = new Material[3];
        vertexGroups = new List<PointSet>();
        // innerRatio ≈ 0.325 and cornerRatio ≈ 0.851 express those lengths as multiples of radius.
        float cornerRatio = cornerDistance / radius;
        float innerRatio = innerRadius / radius;
        float pieceSize = radius;
        // Shape 0 is shifted down by 0.2 · 450 = 90 units, and its anchor points lie 90 units from
        // their centres.
        float offset = 0.2f;
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i] = new Material(shader);
            materials[i].SetColor("_Color", regionColors[i]);
            // _Line is the reciprocal of the piece's side length: 1/450 ≈ 0.00222 here, 1/900 for
            // shapes 4 and 5.
            materials[i].SetFloat("_Line", 1f / pieceSize);
            // In each circle vector the third component times pieceSize gives 450 (1 × 450, or 0.5
            // × 900 for shapes 4 and 5), or innerRadius where innerRatio is used.
            materials[i].SetVector("_Circle1", new Vector4(0f, -cornerRatio - offset, 1f, -1f));
            materials[i].SetVector("_Circle2", new Vector4(-cornerRatio * cos18, -cornerRatio * sin18 - offset, 1f, 1f));
            materials[i].SetVector("_Circle3", new Vector4(cornerRatio * cos18, -cornerRatio * sin18 - offset, 1f, 1f));
        }
        // Triangle with apex (0, (0.325 − 0.2) · 450 ≈ 56.2) and base corners (±47.0, ≈ −25.3).
        pieceOutlines[0] = new Vector2[]
        {
            new Vector2(0f, innerRatio - offset) * radius,
            new Vector2(0.104528f, 0.143871f - offset) * radius,
            new Vector2(-0.104528f, 0.143871f - offset) * radius,
        };
        for (int j = 0; j < pieceCounts[0]; j++)
        {
            // The components are added at creation, so the GetComponent calls below always find
            // them.
            GameObject pieceObject = new GameObject($"piece{pieces.Count}", new Type[]
            {
                typeof(RectTransform),
                typeof(Piece),
                typeof(Image),
            });
            // Passing false keeps local values, so the piece starts at the parent's origin in
            // board space; sizeDelta makes it a pieceSize square.
            pieceObject.transform.SetParent(boardRoot, false);
            (pieceObject.transform as RectTransform).sizeDelta = pieceSize * Vector2.one;
            Piece piece = pieceObject.GetComponent<Piece>();
            // Indices 0–3 go to region 0, 4–7 to region 1, and 8–12 (five pieces) to region 2.
            piece.Region = (j < 4) ? 0 : ((j < 8) ? 1 : 2);
            piece.Shape = 0;
            piece.VertexGroup = 0;
            piece.Outline = pieceOutlines[0];
            Image image = pieceObject.GetComponent<Image>();
            image.material = materials[piece.Region];
            // Keeps the Image out of UI pointer raycasts.
            image.raycastTarget = false;
            pieces.Add(piece);
        }
        // Holds one anchor per shape-0 piece: 5 + 4 + 4 = 13 points.
        vertexGroups.Add(new PointSet
        {
            Symmetry = 1,
            Points = new List<Vector3>(),
        });
        List<Vector3> points = vertexGroups[0].Points;
        for (int k = 0; k < 5; k++)
        {
            // x and y lie 90 units from a centre, and z equals the offset direction minus 90
            // degrees. For k = 0 this gives about (0, 208.3, 0); the side points use centres
            // (∓728.1, −118.3).
            points.Add(offset * radius * (Vector3)UnitCircle.FromDegrees(72 * k + 90) + new Vector3(0f, (pentagonSpan / 2f) * tan18, 72 * k));
            if (k < 4)
            {
                points.Add(offset * radius * (Vector3)UnitCircle.FromDegrees(72 * k - 90) + new Vector3(-pentagonSpan, -(pentagonSpan / 2f) * tan18, 72 * k - 180));
                points.Add(offset * radius * (Vector3)UnitCircle.FromDegrees(72 * k + 54) + new Vector3(pentagonSpan, -(pentagonSpan / 2f) * tan18, 72 * k - 36));
            }
        }
        // Shape 1 keeps the 450 size and 0.2 shift, but its circles sit on the inner circle and
        // two lower corners.
        pieceSize = radius;
        offset = 0.2f;
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i] = new Material(shader);
            materials[i].SetColor("_Color", regionColors[i]);
            materials[i].SetFloat("_Line", 1f / pieceSize);
            materials[i].SetVector("_Circle1", new Vector4(0f, -offset, innerRatio, 1f));
            materials[i].SetVector("_Circle2", new Vector4(-cornerRatio * sin36, -cornerRatio * cos36 - offset, 1f, -1f));
            materials[i].SetVector("_Circle3", new Vector4(cornerRatio * sin36, -cornerRatio * cos36 - offset, 1f, -1f));
        }
        // Upper corners at about (±85.9, 28.3) and a lower tip at (0, (0.177834 − 0.2) · 450 ≈
        // −10.0).
        pieceOutlines[1] = new Vector2[]
        {
            new Vector2(innerRatio * sin36, innerRatio * cos36 - offset) * radius,
            new Vector2(-innerRatio * sin36, innerRatio * cos36 - offset) * radius,
            new Vector2(0f, 0.177834f - offset) * radius,
        };
        for (int j = 0; j < pieceCounts[1]; j++)
        {
            GameObject pieceObject = new GameObject($"piece{pieces.Count}", new Type[]
            {
                typeof(RectTransform),
                typeof(Piece),
                typeof(Image),
            });
            pieceObject.transform.SetParent(boardRoot, false);
            (pieceObject.transform as RectTransform).sizeDelta = pieceSize * Vector2.one;
            Piece piece = pieceObject.GetComponent<Piece>();
            // Indices 0–2 go to region 0, 3–5 to region 1, and 6–10 (five) to region 2.
            piece.Region = ((j < 3) ? 0 : ((j < 6) ? 1 : 2));
            piece.Shape = 1;
            piece.VertexGroup = 1;
            piece.Outline = pieceOutlines[1];
            Image image = pieceObject.GetComponent<Image>();
            image.material = materials[piece.Region];
            image.raycastTarget = false;
            pieces.Add(piece);
        }
        vertexGroups.Add(new PointSet
        {
            Symmetry = 1,
            Points = new List<Vector3>(),
        });
        points = vertexGroups[1].Points;
        // 5 + 3 + 3 = 11 anchors, one per piece; again z is the offset direction minus 90 degrees.
        for (int k = 0; k < 5; k++)
        {
            points.Add(offset * radius * (Vector3)UnitCircle.FromDegrees(72 * k + 54) + new Vector3(0f, (pentagonSpan / 2f) * tan18, 72 * k - 36));
            if (k < 3)
            {
                points.Add(offset * radius * (Vector3)UnitCircle.FromDegrees(72 * k - 54) + new Vector3(-pentagonSpan, -(pentagonSpan / 2f) * tan18, 72 * k - 144));
                points.Add(offset * radius * (Vector3)UnitCircle.FromDegrees(72 * k + 90) + new Vector3(pentagonSpan, -(pentagonSpan / 2f) * tan18, 72 * k));
            }
        }
        // No shift here. Five circles and five outline corners lie toward 90°, 18°, 162°, −54° and
        // −126°, at cornerRatio and at 0.177834 of radius respectively.
        pieceSize = radius;
        offset = 0f;
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i] = new Material(shader);
            materials[i].SetColor("_Color", regionColors[i]);
            materials[i].SetFloat("_Line", 1f / pieceSize);
            materials[i].SetVector("_Circle1", new Vector4(0f, cornerRatio, 1f, 1f));
            materials[i].SetVector("_Circle2", new Vector4(cornerRatio * cos18, cornerRatio * sin18, 1f, 1f));
            materials[i].SetVector("_Circle3", new Vector4(-cornerRatio * cos18, cornerRatio * sin18, 1f, 1f));
            materials[i].SetVector("_Circle4", new Vector4(cornerRatio * sin36, -cornerRatio * cos36, 1f, 1f));
            materials[i].SetVector("_Circle5", new Vector4(-cornerRatio * sin36, -cornerRatio * cos36, 1f, 1f));
        }
        pieceOutlines[2] = new Vector2[]
        {
            new Vector2(0f, 0.177834f) * radius,
            new Vector2(0.177834f * cos18, 0.177834f * sin18) * radius,
            new Vector2(0.177834f * -cos18, 0.177834f * sin18) * radius,
            new Vector2(0.177834f * sin36, 0.177834f * -cos36) * radius,
            new Vector2(0.177834f * -sin36, 0.177834f * -cos36) * radius,
        };
        for (int j = 0; j < pieceCounts[2]; j++)
        {
            GameObject pieceObject = new GameObject($"piece{pieces.Count}", new Type[]
            {
                typeof(RectTransform),
                typeof(Piece),
                typeof(Image),
            });
            pieceObject.transform.SetParent(boardRoot, false);
            (pieceObject.transform as RectTransform).sizeDelta = pieceSize * Vector2.one;
            Piece piece = pieceObject.GetComponent<Piece>();
            // One piece per coloured region, so j doubles as region and material slot.
            piece.Region = j;
            piece.Shape = 2;
            piece.VertexGroup = 2;
            piece.Outline = pieceOutlines[2];
            Image image = pieceObject.GetComponent<Image>();
            image.material = materials[piece.Region];
            image.raycastTarget = false;
            pieces.Add(piece);
        }
        // Symmetry 5, with one anchor per piece: the inner centre (z 180) and the two side centres
        // (z 0).
        vertexGroups.Add(new PointSet
        {
            Symmetry = 5,
            Points = new List<Vector3>(),
        });
        vertexGroups[2].Points.Add(new Vector3(0f, (pentagonSpan / 2f) * tan18, 180f));
        vertexGroups[2].Points.Add(new Vector3(-pentagonSpan, -(pentagonSpan / 2f) * tan18, 0f));
        vertexGroups[2].Points.Add(new Vector3(pentagonSpan, -(pentagonSpan / 2f) * tan18, 0f));
        // Shapes 3–5 are all region 3 and each uses one material in regionColors[3]; shape 3 is
        // shifted by 0.3 · 450 = 135 units.
        pieceSize = radius;
        offset = 0.3f;
        Material material = new Material(shader);
        material.SetColor("_Color", regionColors[3]);
        material.SetFloat("_Line", 1f / pieceSize);
        material.SetVector("_Circle1", new Vector4(cos36, -offset, 1f, 1f));
        material.SetVector("_Circle2", new Vector4(-cos36, -offset, 1f, 1f));
        material.SetVector("_Circle3", new Vector4(0f, -cos36 * tan18 - offset, innerRatio, -1f));
        // Triangle with apex (0, (0.5878 − 0.3) · 450 ≈ 129.5) and base corners (±85.9, −135).
        pieceOutlines[3] = new Vector2[]
        {
            new Vector2(0f, sin36 - offset) * radius,
            new Vector2(-0.190983f, -offset) * radius,
            new Vector2(0.190983f, -offset) * radius,
        };
        for (int j = 0; j < pieceCounts[3]; j++)
        {
            GameObject pieceObject = new GameObject($"piece{pieces.Count}", new Type[]
            {
                typeof(RectTransform),
                typeof(Piece),
                typeof(Image),
            });
            pieceObject.transform.SetParent(boardRoot, false);
            (pieceObject.transform as RectTransform).sizeDelta = pieceSize * Vector2.one;
            Piece piece = pieceObject.GetComponent<Piece>();
            piece.Region = 3;
            piece.Shape = 3;
            piece.VertexGroup = 3;
            piece.Outline = pieceOutlines[3];
            Image image = pieceObject.GetComponent<Image>();
            image.material = material;
            image.raycastTarget = false;
            pieces.Add(piece);
        }
        vertexGroups.Add(new PointSet
        {
            Symmetry = 1,
            Points = new List<Vector3>(),
        });
        // Anchors sit 135 units below the origin (z 180) or 135 above the side centres (z 0),
        // matching the 0.3 shift.
        vertexGroups[3].Points.Add(new Vector3(0, -offset * radius, 180f));
        vertexGroups[3].Points.Add(new Vector3(-pentagonSpan, offset * radius, 0f));
        vertexGroups[3].Points.Add(new Vector3(pentagonSpan, offset * radius, 0f));
        // Shapes 4 and 5 are 900 units wide, so their circle radii are halved: 0.5 · 900 = 450.
        pieceSize = radius * 2f;
        offset = 0f;
        material = new Material(shader);
        material.SetColor("_Color", regionColors[3]);
        material.SetFloat("_Line", 1f / pieceSize);
        material.SetVector("_Circle1", new Vector4(0f, 0f, 0.5f, 1f));
        material.SetVector("_Circle2", new Vector4(-cos36, 0f, 0.5f, -1f));
        material.SetVector("_Circle3", new Vector4(cos36, 0f, 0.5f, -1f));
        material.SetVector("_Circle4", new Vector4(cos36 / 2f, cos36 / 2f * tan18, innerRatio / 2f, -1f));
        material.SetVector("_Circle5", new Vector4(-cos36 / 2f, -cos36 / 2f * tan18, innerRatio / 2f, -1f));
        // Four corners at radius toward ±36° and ±144°, a point innerRadius from (364.06, 118.3)
        // toward −126° with its mirror through the origin, and the top and bottom of the radius
        // circle.
        pieceOutlines[4] = new Vector2[]
        {
            UnitCircle.FromDegrees(36f) * radius,
            UnitCircle.FromDegrees(144f) * radius,
            UnitCircle.FromDegrees(-144f) * radius,
            UnitCircle.FromDegrees(-36f) * radius,
            new Vector2(pentagonSpan / 2f, (pentagonSpan / 2f) * tan18) + innerRadius * UnitCircle.FromDegrees(-126f),
            -new Vector2(pentagonSpan / 2f, (pentagonSpan / 2f) * tan18) - innerRadius * UnitCircle.FromDegrees(-126f),
            radius * Vector2.up,
            radius * Vector2.down,
        };
        for (int j = 0; j < pieceCounts[4]; j++)
        {
            GameObject pieceObject = new GameObject($"piece{pieces.Count}", new Type[]
            {
                typeof(RectTransform),
                typeof(Piece),
                typeof(Image),
            });
            pieceObject.transform.SetParent(boardRoot, false);
            (pieceObject.transform as RectTransform).sizeDelta = pieceSize * Vector2.one;
            Piece piece = pieceObject.GetComponent<Piece>();
            piece.Region = 3;
            piece.Shape = 4;
            piece.VertexGroup = 4;
            piece.Outline = pieceOutlines[4];
            Image image = pieceObject.GetComponent<Image>();
            image.material = material;
            image.raycastTarget = false;
            pieces.Add(piece);
        }
        // Symmetry 2 with a single anchor at (−364.06, 0), the centre of guide circle 0.
        vertexGroups.Add(new PointSet
        {
            Symmetry = 2,
            Points = new List<Vector3>
            {
                pentagonSpan / 2f * Vector3.left,
            },
        });
        // Shape 5 mirrors shape 4 across the y axis: circles 2–5 and the two inner outline points
        // flip the sign of x, and its anchor moves to (364.06, 0).
        pieceSize = radius * 2f;
        offset = 0f;
        material = new Material(shader);
        material.SetColor("_Color", regionColors[3]);
        material.SetFloat("_Line", 1f / pieceSize);
        material.SetVector("_Circle1", new Vector4(0f, 0f, 0.5f, 1f));
        material.SetVector("_Circle2", new Vector4(cos36, 0f, 0.5f, -1f));
        material.SetVector("_Circle3", new Vector4(-cos36, 0f, 0.5f, -1f));
        material.SetVector("_Circle4", new Vector4(-cos36 / 2f, cos36 / 2f * tan18, innerRatio / 2f, -1f));
        material.SetVector("_Circle5", new Vector4((cos36 / 2f), -cos36 / 2f * tan18, innerRatio / 2f, -1f));
        pieceOutlines[5] = new Vector2[]
        {
            UnitCircle.FromDegrees(36f) * radius,
            UnitCircle.FromDegrees(144f) * radius,
            UnitCircle.FromDegrees(-144f) * radius,
            UnitCircle.FromDegrees(-36f) * radius,
            new Vector2(-pentagonSpan / 2f, (pentagonSpan / 2f) * tan18) + innerRadius * UnitCircle.FromDegrees(-54f),
            -new Vector2(-pentagonSpan / 2f, (pentagonSpan / 2f) * tan18) - innerRadius * UnitCircle.FromDegrees(-54f),
            radius * Vector2.up,
            radius * Vector2.down,
        };
        for (int j = 0; j < pieceCounts[5]; j++)
        {
            GameObject pieceObject = new GameObject($"piece{pieces.Count}", new Type[]
            {
                typeof(RectTransform),
                typeof(Piece),
                typeof(Image),
            });
            pieceObject.transform.SetParent(boardRoot, false);
            (pieceObject.transform as RectTransform).sizeDelta = pieceSize * Vector2.one;
            Piece piece = pieceObject.GetComponent<Piece>();
            piece.Region = 3;
            piece.Shape = 5;
            piece.VertexGroup = 5;
            piece.Outline = pieceOutlines[5];
            Image image = pieceObject.GetComponent<Image>();
            image.material = material;
            image.raycastTarget = false;
            pieces.Add(piece);
        }
        vertexGroups.Add(new PointSet
        {
            Symmetry = 2,
            Points = new List<Vector3>
            {
                pentagonSpan / 2f * Vector3.right,
            },
        });
    }
}
