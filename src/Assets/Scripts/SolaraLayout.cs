/*
 * Builds the board pieces for a two-disk layout. The constructor runs seven near-identical
 * sections, one per shape index 0 to 6. Each section makes fresh shader materials, an outline
 * polygon, `pieceCounts[k]` UI pieces under the camera's piece parent, and a `PointSet` of slots
 * whose x and y are a position and whose z is a rotation in degrees. Pieces are appended to the
 * shared `pieces` list in section order, so each shape owns a fixed index range. `Setup` depends
 * on those ranges when it shuffles shapes 3 and 4 into their slots after `base.Setup` has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Fills the base class's `pieces`, `guideCircles`, `vertexGroups` and `pieceFilter` in the
/// constructor; only `Setup` is overridden.
/// </summary>
internal class SolaraLayout : IBoardLayout {
	private static readonly Single Sqrt3 = Mathf.Sqrt(3f);
	private static readonly Single LargeDiameter = 480f;
	/// <summary>
	/// 480 × 0.75 = 360. This value sizes shapes 0 to 4, and half of it (180) is the x offset of
	/// both guide regions.
	/// </summary>
	private static readonly Single SmallDiameter = LargeDiameter * 0.75f;
	private readonly Color[] colors = { Color.blue, Color.white };
	/// <summary>
	/// The counts sum to 31, so piece indices run 0–4, 5–7, 8–14, 15–19, 20–24, 25–27 and 28–30 by
	/// shape. Changing any count shifts the indices 15 and 20 that `Setup` hard-codes.
	/// </summary>
	private readonly Int32[] pieceCounts = { 5, 3, 7, 5, 5, 3, 3 };
	/// <summary>
	/// Each shape's outline is filled once in the constructor, and every piece of that shape shares
	/// the same array.
	/// </summary>
	private readonly Vector2[][] pieceVertices = new Vector2[7][];

	public SolaraLayout() {
		// The constructor throws unless `Camera.main` exists and carries a `BoardCamera`
		// component.
		RectTransform rectTransform = Camera.main.GetComponent<BoardCamera>().pieceParent;
		Shader shader = Shader.Find("Unlit/piece");

		pieces = new List<Piece>();
		// The two regions are centred at (-180, 0) and (180, 0), with diameters 480 and 360.
		guideCircles = new[] {
			new BoardRegion(-SmallDiameter / 2f, 0f, LargeDiameter, 3, SmallDiameter),
			new BoardRegion(SmallDiameter / 2f, 0f, SmallDiameter, 3, 0f),
		};
		InitializeRegions();
		// Returns true when a blue piece (colour 0) lies inside the first region or a white piece
		// lies outside it. For example, a white piece at (-180, 0) fails the filter.
		pieceFilter = (p) => (p.ColorIndex == 0) == guideCircles[0].Contains(p.transform.localPosition);
		// Each shape section refills this array. Images created earlier keep the `Material`
		// objects they were given, so overwriting the entries does not recolour them.
		Material[] materials = new Material[colors.Length];
		vertexGroups = new List<PointSet>();
		List<Vector3> sequence;

		// `w` = 0.75 and `wt` ≈ 1.333. They express one disk's size relative to the other inside
		// the shader circle parameters.
		Single w = SmallDiameter / LargeDiameter;
		Single wt = LargeDiameter / SmallDiameter;
		Single ds, t;

		ds = SmallDiameter;
		// `t` shifts the shape along x. The same `-t` appears in the shader circle centres and in
		// the outline vertices, so the drawn shape and the polygon stay aligned.
		t = 0.2f;
		// Disk material
		for (Int32 i = 0; i < colors.Length; i++) {
			materials[i] = new Material(shader);
			materials[i].SetColor("_Color", colors[i]);
			materials[i].SetFloat("_Line", 1f / ds);
			// Each circle is passed as (x, y, radius, ±1), and the last component flips sign
			// between circles and between shapes.
			materials[i].SetVector("_Circle1", new Vector4(0.5f - t, -Sqrt3 / 2f, 1f, 1f));
			materials[i].SetVector("_Circle2", new Vector4(0.5f - t, Sqrt3 / 2f, 1f, 1f));
			materials[i].SetVector("_Circle3", new Vector4(-1f - t, 0f, wt, 1f));
		}
		// These vertices are in board units, scaled by `SmallDiameter` with the same `-t` offset
		// as the material.
		pieceVertices[0] = new[] {
			new Vector2(0.328006f - t, -0.119073f) * SmallDiameter,
			new Vector2(0.328006f - t, 0.119073f) * SmallDiameter,
			new Vector2(-t, 0f) * SmallDiameter,
		};
		// Piece
		for (Int32 i = 0; i < pieceCounts[0]; i++) {
			GameObject go = new GameObject(String.Format("piece{0}", pieces.Count), typeof(RectTransform), typeof(Piece), typeof(UnityEngine.UI.Image));
			// Passing `false` keeps the new object's local values instead of preserving its world
			// position, so positions set later are relative to the piece parent.
			go.transform.SetParent(rectTransform, false);
			((RectTransform)go.transform).sizeDelta = ds * Vector2.one;
			Piece a = go.GetComponent<Piece>();
			// Three blue and two white pieces of shape 0.
			a.ColorIndex = i < 3 ? 0 : 1;
			a.ShapeIndex = 0;
			a.GroupIndex = 0;
			a.Vertices = pieceVertices[0];
			UnityEngine.UI.Image ui = go.GetComponent<UnityEngine.UI.Image>();
			ui.material = materials[a.ColorIndex];
			// Lets pointer raycasts pass through the piece images.
			ui.raycastTarget = false;
			pieces.Add(a);
		}

		// `vertexGroups` is filled in shape order, so `vertexGroups[k]` matches `GroupIndex` k.
		// `Setup` indexes groups 3 and 4 on that basis.
		vertexGroups.Add(new PointSet { Symmetry = 1, Points = new List<Vector3>() });

		// Draw sequence
		sequence = vertexGroups[0].Points;
		// Adds 1 + 2 + 2 = 5 slots, matching `pieceCounts[0]`. The z component stores the slot's
		// rotation, which `Setup` turns into a quaternion.
		for (Int32 i = 0; i < 3; i++) {
			// With t = 0.2 the offset is 0.2 × 360 = 72 times the `UnitCircle` direction for 120·i
			// degrees, added to (180, 0). The rotation is 0, 120 or 240.
			sequence.Add(t * SmallDiameter * (Vector3)UnitCircle.FromDegrees(120 * i) + new Vector3(SmallDiameter / 2f, 0f, 120 * i));
			if (i > 0) sequence.Add((1f + t) * SmallDiameter * (Vector3)UnitCircle.FromDegrees(120 * i) + new Vector3(-SmallDiameter / 2f, 0f, 120 * i));
		}


		ds = SmallDiameter;
		t = 0.8f;
		// Disk material
		for (Int32 i = 0; i < colors.Length; i++) {
			materials[i] = new Material(shader);
			materials[i].SetColor("_Color", colors[i]);
			materials[i].SetFloat("_Line", 1f / ds);
			materials[i].SetVector("_Circle1", new Vector4(0.5f - t, -Sqrt3 / 2f, 1f, 1f));
			materials[i].SetVector("_Circle2", new Vector4(0.5f - t, Sqrt3 / 2f, 1f, 1f));
			materials[i].SetVector("_Circle3", new Vector4(-1f - t, 0f, wt, -1f));
		}
		pieceVertices[1] = new[] {
			new Vector2(0.328006f - t, -0.119073f) * SmallDiameter,
			new Vector2(0.328006f - t, 0.119073f) * SmallDiameter,
			new Vector2(1f - t, 0f) * SmallDiameter,
		};
		// Piece
		for (Int32 i = 0; i < pieceCounts[1]; i++) {
			GameObject go = new GameObject(String.Format("piece{0}", pieces.Count), typeof(RectTransform), typeof(Piece), typeof(UnityEngine.UI.Image));
			go.transform.SetParent(rectTransform, false);
			((RectTransform)go.transform).sizeDelta = ds * Vector2.one;
			Piece a = go.GetComponent<Piece>();
			// Every shape-1 piece is white.
			a.ColorIndex = 1;
			a.ShapeIndex = 1;
			a.GroupIndex = 1;
			a.Vertices = pieceVertices[1];
			UnityEngine.UI.Image ui = go.GetComponent<UnityEngine.UI.Image>();
			ui.material = materials[a.ColorIndex];
			ui.raycastTarget = false;
			pieces.Add(a);
		}

		vertexGroups.Add(new PointSet { Symmetry = 1, Points = new List<Vector3>() });

		// Draw sequence
		sequence = vertexGroups[1].Points;
		// Three slots at 0.8 × 360 = 288 times the `UnitCircle` direction from (180, 0).
		for (Int32 i = 0; i < 3; i++) {
			sequence.Add(t * SmallDiameter * (Vector3)UnitCircle.FromDegrees(120 * i) + new Vector3(SmallDiameter / 2f, 0f, 120 * i));
		}

		ds = SmallDiameter;
		t = 0.3f;
		// Disk material
		for (Int32 i = 0; i < colors.Length; i++) {
			materials[i] = new Material(shader);
			materials[i].SetColor("_Color", colors[i]);
			materials[i].SetFloat("_Line", 1f / ds);
			materials[i].SetVector("_Circle1", new Vector4(-0.5f - t, -Sqrt3 / 2f, 1f, -1f));
			materials[i].SetVector("_Circle2", new Vector4(-0.5f - t, Sqrt3 / 2f, 1f, -1f));
			// This shape passes four circles; `_Circle3` and `_Circle4` reuse the centres of the
			// first two with radius `wt`.
			materials[i].SetVector("_Circle3", new Vector4(-0.5f - t, -Sqrt3 / 2f, wt, 1f));
			materials[i].SetVector("_Circle4", new Vector4(-0.5f - t, Sqrt3 / 2f, wt, 1f));
		}
		pieceVertices[2] = new[] {
			new Vector2(-t, 0f) * SmallDiameter,
			new Vector2(0.267123f - t, -0.224525f) * SmallDiameter,
			new Vector2(0.267123f - t, 0.224525f) * SmallDiameter,
			new Vector2(0.513794f - t, 0f) * SmallDiameter,
		};
		// Piece
		for (Int32 i = 0; i < pieceCounts[2]; i++) {
			GameObject go = new GameObject(String.Format("piece{0}", pieces.Count), typeof(RectTransform), typeof(Piece), typeof(UnityEngine.UI.Image));
			go.transform.SetParent(rectTransform, false);
			((RectTransform)go.transform).sizeDelta = ds * Vector2.one;
			Piece a = go.GetComponent<Piece>();
			// Six blue and one white piece of shape 2.
			a.ColorIndex = i < 6 ? 0 : 1;
			a.ShapeIndex = 2;
			a.GroupIndex = 2;
			a.Vertices = pieceVertices[2];
			UnityEngine.UI.Image ui = go.GetComponent<UnityEngine.UI.Image>();
			ui.material = materials[a.ColorIndex];
			ui.raycastTarget = false;
			pieces.Add(a);
		}

		vertexGroups.Add(new PointSet { Symmetry = 1, Points = new List<Vector3>() });

		// Draw sequence
		sequence = vertexGroups[2].Points;
		// Adds 3 + 2 + 2 = 7 slots. Two of every three go around centres at (-360, ±311.77), since
		// 360 × √3/2 ≈ 311.77.
		for (Int32 i = 0; i < 3; i++) {
			sequence.Add(t * SmallDiameter * (Vector3)UnitCircle.FromDegrees(120 * i + 60) + new Vector3(SmallDiameter / 2f, 0f, 120 * i + 60));
			if (i < 2) {
				sequence.Add(t * SmallDiameter * (Vector3)UnitCircle.FromDegrees(120 * i + 60) + new Vector3(-SmallDiameter, SmallDiameter * Sqrt3/2f, 120 * i + 60));
				sequence.Add(t * SmallDiameter * (Vector3)UnitCircle.FromDegrees(120 * i + 180) + new Vector3(-SmallDiameter, -SmallDiameter * Sqrt3/2f, 120 * i + 180));
			}
		}


		ds = SmallDiameter;
		t = 0.7f;
		// Disk material
		for (Int32 i = 0; i < colors.Length; i++) {
			materials[i] = new Material(shader);
			materials[i].SetColor("_Color", colors[i]);
			materials[i].SetFloat("_Line", 1f / ds);
			materials[i].SetVector("_Circle1", new Vector4(-Sqrt3 / 2f - t, 0.5f, wt, -1f));
			materials[i].SetVector("_Circle2", new Vector4(-t, -1f, 1f, -1f));
			materials[i].SetVector("_Circle3", new Vector4(-t, -1f, wt, 1f));
			materials[i].SetVector("_Circle4", new Vector4(-t, 0f, 1f, 1f));
		}
		// Outline of shape 3. Shape 4 below uses the same points with y negated.
		pieceVertices[3] = new[] {
			new Vector2(0.343598f - t, -0.0608831f) * SmallDiameter,
			new Vector2(0.444958f - t, 0.256897f) * SmallDiameter,
			new Vector2(0.866025f - t, -0.5f) * SmallDiameter,
			new Vector2(0.993808f - t, -0.111111f) * SmallDiameter,
		};
		// Piece
		for (Int32 i = 0; i < pieceCounts[3]; i++) {
			GameObject go = new GameObject(String.Format("piece{0}", pieces.Count), typeof(RectTransform), typeof(Piece), typeof(UnityEngine.UI.Image));
			go.transform.SetParent(rectTransform, false);
			((RectTransform)go.transform).sizeDelta = ds * Vector2.one;
			Piece a = go.GetComponent<Piece>();
			// These become pieces 15–19, with the first three blue.
			a.ColorIndex = i < 3 ? 0 : 1;
			a.ShapeIndex = 3;
			a.GroupIndex = 3;
			a.Vertices = pieceVertices[3];
			UnityEngine.UI.Image ui = go.GetComponent<UnityEngine.UI.Image>();
			ui.material = materials[a.ColorIndex];
			ui.raycastTarget = false;
			pieces.Add(a);
		}

		vertexGroups.Add(new PointSet { Symmetry = 1, Points = new List<Vector3>() });

		// Draw sequence
		sequence = vertexGroups[3].Points;
		// Slots are added in the order A0, B0, A1, B1, A2. A slots sit 360 along 120·i from (-180,
		// 0) and then 252 along 120·i−90; B slots sit around (180, 0). `Setup` pairs slot k here
		// with slot k of shape 4.
		for (Int32 i = 0; i < 3; i++) {
			sequence.Add(t * SmallDiameter * (Vector3)UnitCircle.FromDegrees(120 * i - 90) + SmallDiameter * (Vector3)UnitCircle.FromDegrees(120 * i) + new Vector3(-SmallDiameter / 2f, 0f, 120 * i - 90));
			if (i < 2) {
				sequence.Add(t * SmallDiameter * (Vector3)UnitCircle.FromDegrees(120 * i + 30) + new Vector3(SmallDiameter / 2f, 0f, 120 * i + 30));
			}
		}


		ds = SmallDiameter;
		t = 0.7f;
		// Disk material
		for (Int32 i = 0; i < colors.Length; i++) {
			materials[i] = new Material(shader);
			materials[i].SetColor("_Color", colors[i]);
			materials[i].SetFloat("_Line", 1f / ds);
			materials[i].SetVector("_Circle1", new Vector4(-Sqrt3 / 2f - t, -0.5f, wt, -1f));
			materials[i].SetVector("_Circle2", new Vector4(-t, 1f, 1f, -1f));
			materials[i].SetVector("_Circle3", new Vector4(-t, 1f, wt, 1f));
			materials[i].SetVector("_Circle4", new Vector4(-t, 0f, 1f, 1f));
		}
		// Mirror of shape 3 in y, with a matching material above.
		pieceVertices[4] = new[] {
			new Vector2(0.343598f - t, 0.0608831f) * SmallDiameter,
			new Vector2(0.444958f - t, -0.256897f) * SmallDiameter,
			new Vector2(0.866025f - t, 0.5f) * SmallDiameter,
			new Vector2(0.993808f - t, 0.111111f) * SmallDiameter,
		};
		// Piece
		for (Int32 i = 0; i < pieceCounts[4]; i++) {
			GameObject go = new GameObject(String.Format("piece{0}", pieces.Count), typeof(RectTransform), typeof(Piece), typeof(UnityEngine.UI.Image));
			go.transform.SetParent(rectTransform, false);
			((RectTransform)go.transform).sizeDelta = ds * Vector2.one;
			Piece a = go.GetComponent<Piece>();
			// These become pieces 20–24, with the first three blue, in step with shape 3.
			a.ColorIndex = i < 3 ? 0 : 1;
			a.ShapeIndex = 4;
			a.GroupIndex = 4;
			a.Vertices = pieceVertices[4];
			UnityEngine.UI.Image ui = go.GetComponent<UnityEngine.UI.Image>();
			ui.material = materials[a.ColorIndex];
			ui.raycastTarget = false;
			pieces.Add(a);
		}

		vertexGroups.Add(new PointSet { Symmetry = 1, Points = new List<Vector3>() });

		// Draw sequence
		sequence = vertexGroups[4].Points;
		for (Int32 i = 0; i < 3; i++) {
			// The mirror of the shape-3 slots: rotations are 120·i+90 instead of 120·i−90, and the
			// B slots use 120·i−150.
			sequence.Add(t * SmallDiameter * (Vector3)UnitCircle.FromDegrees(120 * i + 90) + SmallDiameter * (Vector3)UnitCircle.FromDegrees(120 * i) + new Vector3(-SmallDiameter / 2f, 0f, 120 * i + 90));
			if (i < 2) {
				sequence.Add(t * SmallDiameter * (Vector3)UnitCircle.FromDegrees(120 * i - 150) + new Vector3(SmallDiameter / 2f, 0f, 120 * i - 150));
			}
		}


		// Shapes 5 and 6 size their image, outline and slot radius from `LargeDiameter` (480)
		// instead of 360.
		ds = LargeDiameter;
		t = 0.6f;
		// Disk material
		for (Int32 i = 0; i < colors.Length; i++) {
			materials[i] = new Material(shader);
			materials[i].SetColor("_Color", colors[i]);
			materials[i].SetFloat("_Line", 1f / ds);
			materials[i].SetVector("_Circle1", new Vector4(-t, 0f, w, 1f));
			materials[i].SetVector("_Circle2", new Vector4(-0.5f * w - t, w * Sqrt3 / 2f, 1f, -1f));
			materials[i].SetVector("_Circle3", new Vector4(-0.5f * w - t, w * -Sqrt3 / 2f, 1f, -1f));
		}
		pieceVertices[5] = new[] {
			new Vector2(0.603831f - t, 0.444847f) * LargeDiameter,
			new Vector2(0.603831f - t, -0.444847f) * LargeDiameter,
			new Vector2(0.385345f - t, 0f) * LargeDiameter,
		};
		// Piece
		for (Int32 i = 0; i < pieceCounts[5]; i++) {
			GameObject go = new GameObject(String.Format("piece{0}", pieces.Count), typeof(RectTransform), typeof(Piece), typeof(UnityEngine.UI.Image));
			go.transform.SetParent(rectTransform, false);
			((RectTransform)go.transform).sizeDelta = ds * Vector2.one;
			Piece a = go.GetComponent<Piece>();
			// Pieces 25–27, all white.
			a.ColorIndex = 1;
			a.ShapeIndex = 5;
			a.GroupIndex = 5;
			a.Vertices = pieceVertices[5];
			UnityEngine.UI.Image ui = go.GetComponent<UnityEngine.UI.Image>();
			ui.material = materials[a.ColorIndex];
			ui.raycastTarget = false;
			pieces.Add(a);
		}

		vertexGroups.Add(new PointSet { Symmetry = 1, Points = new List<Vector3>() });

		// Draw sequence
		sequence = vertexGroups[5].Points;
		for (Int32 i = 0; i < 3; i++) {
			// Three slots 0.6 × 480 = 288 units from (180, 0), at 60, 180 and 300 degrees.
			sequence.Add(t * LargeDiameter * (Vector3)UnitCircle.FromDegrees(120 * i + 60) + new Vector3(SmallDiameter / 2f, 0f, 120 * i + 60));
		}


		ds = LargeDiameter;
		t = 0.9f;
		// Disk material
		for (Int32 i = 0; i < colors.Length; i++) {
			materials[i] = new Material(shader);
			materials[i].SetColor("_Color", colors[i]);
			materials[i].SetFloat("_Line", 1f / ds);
			materials[i].SetVector("_Circle1", new Vector4(-t, 0f, 1f, 1f));
			materials[i].SetVector("_Circle2", new Vector4(0.5f * w - t, w * -Sqrt3 / 2f, w, -1f));
			materials[i].SetVector("_Circle3", new Vector4(0.5f * w - t, w * Sqrt3 / 2f, w, -1f));
		}
		pieceVertices[6] = new[] {
			new Vector2(w - t, 0f) * LargeDiameter,
			new Vector2(0.978831f - t, 0.204672f) * LargeDiameter,
			new Vector2(0.978831f - t, -0.204672f) * LargeDiameter,
		};
		// Piece
		for (Int32 i = 0; i < pieceCounts[6]; i++) {
			GameObject go = new GameObject(String.Format("piece{0}", pieces.Count), typeof(RectTransform), typeof(Piece), typeof(UnityEngine.UI.Image));
			go.transform.SetParent(rectTransform, false);
			((RectTransform)go.transform).sizeDelta = ds * Vector2.one;
			Piece a = go.GetComponent<Piece>();
			// Pieces 28–30, all blue.
			a.ColorIndex = 0;
			a.ShapeIndex = 6;
			a.GroupIndex = 6;
			a.Vertices = pieceVertices[6];
			UnityEngine.UI.Image ui = go.GetComponent<UnityEngine.UI.Image>();
			ui.material = materials[a.ColorIndex];
			ui.raycastTarget = false;
			pieces.Add(a);
		}

		vertexGroups.Add(new PointSet { Symmetry = 1, Points = new List<Vector3>() });

		// Draw sequence
		sequence = vertexGroups[6].Points;
		for (Int32 i = 0; i < 3; i++) {
			// Three slots 0.9 × 480 = 432 units from (-180, 0).
			sequence.Add(t * LargeDiameter * (Vector3)UnitCircle.FromDegrees(120 * i + 60) + new Vector3(-SmallDiameter / 2f, 0f, 120 * i + 60));
		}
	}


	/// <summary>
	/// Runs `base.Setup` first, then overwrites the position and rotation of pieces 15–24, whatever
	/// that call set for them.
	/// </summary>
	public override void Setup() {
		base.Setup();

		// Randomize
		List<Int32> indexList = new List<Int32>();
		// Slot indices 0–4 for the five slots of shapes 3 and 4.
		for (Int32 i = 0; i < 5; i++) indexList.Add(i);
		for (Int32 i = 0; i < 5; i++) {
			// For fair distribution
			Int32 j = Random.Range(0, indexList.Count);
			// The `Vector2` cast drops z, so only x and y become the position, and z is used below
			// as the rotation.
			pieces[15 + i].transform.localPosition = (Vector2)vertexGroups[3].Points[indexList[j]];
			pieces[15 + i].transform.rotation = Quaternion.Euler(0, 0, vertexGroups[3].Points[indexList[j]].z);
			pieces[20 + i].transform.localPosition = (Vector2)vertexGroups[4].Points[indexList[j]];
			pieces[20 + i].transform.rotation = Quaternion.Euler(0, 0, vertexGroups[4].Points[indexList[j]].z);
			// Removing the chosen index means each slot is used once. For example, picking 2 first
			// leaves [0, 1, 3, 4] for the next draw.
			indexList.RemoveAt(j);
		}
	}
}
