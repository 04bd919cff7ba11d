/*
 * Builds a puzzle board of three overlapping guide circles and fills it with 37 UI pieces: 24
 * segment-shaped pieces in group 0 and 13 triangular pieces in group 1. Each piece gets a colour
 * index that selects a shader material. Each group also gets a set of allowed positions: x and y
 * hold a location, and z holds a rotation in degrees. The pieceFilter lambda tests whether one
 * piece sits where its colour belongs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UI=UnityEngine.UI;
using UnityEngine.SceneManagement;

class PieceBoard: IBoardLayout {
static readonly float sqrt3=Mathf.Sqrt(3f);
const float unit=360f;
const float dy=60f;
readonly Color[][] pieceColors=new Color[][] {
	new Color[]{Color.red},
	new Color[]{Color.green},
	new Color[]{Color.blue},
	new Color[]{Color.red,Color.green},
	new Color[]{Color.green,Color.blue},
	new Color[]{Color.blue,Color.red},
	new Color[]{Color.red,Color.green,Color.blue}
};
readonly int[] pieceCounts=new int[] {24,13};
readonly Vector2[][] pieceOutlines=new Vector2[][] {
	new Vector2[] {unit/2*Vector2.up,unit/2*Vector2.down},
	new Vector2[] {new Vector2(unit/sqrt3/2,unit/2),new Vector2(unit/sqrt3/2,-unit/2),new Vector2(-unit/sqrt3,0)}
};
public PieceBoard() {
	RectTransform board=Camera.main.GetComponent<BoardCamera>().pieceParent;
	Shader shader=Shader.Find("Unlit/piece");
	pieces=new List<Piece>();
	// The three centres form an equilateral triangle around (0,dy) with side unit. For example,
	// (-180, 103.92+dy) lies 207.85, which is unit/sqrt3, from (0,dy).
	guideCircles=new BoardRegion[] {
		new BoardRegion(-unit/2,unit/2/sqrt3+dy,unit,6,0),
		new BoardRegion(unit/2,unit/2/sqrt3+dy,unit,6,0),
		new BoardRegion(0,-unit/sqrt3+dy,unit,6,0)
	};
	InitializeRegions();
	// The piece's offset from (0,dy) is measured with a 1-unit distance tolerance and 1-degree
	// angle tolerances. At the centre, only colour 6 rotated to 90 passes. On the 30°, 150° and
	// 270° rays, only the two-colour pieces 3, 5 and 4 pass, at matching rotations. DeltaAngle is
	// used so that, for example, a z angle of -90 still matches 270. Any other angle must match
	// the sector colour: 30–150 gives 0, 150–270 gives 2, and the rest gives 1.
	pieceFilter=(p) => {
		var offset=(Vector2)p.transform.localPosition-dy*Vector2.up;
		if(offset.magnitude<1)
			return p.colorIndex==6&&Mathf.Abs(p.transform.eulerAngles.z-90)<1;
		float angle=UnitCircle.Angle360(Vector2.right,offset);
		return Mathf.Abs(angle-30)<1 ? p.colorIndex==3&&Mathf.Abs(Mathf.DeltaAngle(p.transform.eulerAngles.z,30))<1
			: Mathf.Abs(angle-150)<1 ? p.colorIndex==5&&Mathf.Abs(Mathf.DeltaAngle(p.transform.eulerAngles.z,150))<1
			: Mathf.Abs(angle-270)<1 ? p.colorIndex==4&&Mathf.Abs(Mathf.DeltaAngle(p.transform.eulerAngles.z,270))<1
			: p.colorIndex==(angle>30&&angle<150 ? 0 : angle>150&&angle<270 ? 2 : 1)
		;
	};
	Material[] materials=new Material[pieceColors.Length];
	vertexGroups=new List<PointSet>();
	float size=unit;
	List<Vector3> points;
	for(int i=0;i<pieceColors.Length;i++) {
		materials[i]=new Material(shader);
		materials[i].SetColor("_Color",pieceColors[i][0]);
		if(pieceColors[i].Length>1)
			materials[i].SetColor("_Color2",pieceColors[i][1]);
		if(pieceColors[i].Length>2)
			materials[i].SetColor("_Color3",pieceColors[i][2]);
		// The line width is set relative to the piece size: 1/360 of the piece.
		materials[i].SetFloat("_Line",1/size);
		materials[i].SetVector("_Circle1",new Vector4(-sqrt3/2,0,1,1));
		materials[i].SetVector("_Circle2",new Vector4(sqrt3/2,0,1,1));
	}
	for(int i=0;i<pieceCounts[0];i++) {
		// pieces.Count is used in the name so that names keep counting across both loops, from
		// piece0 to piece36.
		GameObject pieceObject=new GameObject(string.Format("piece{0}",pieces.Count),typeof(RectTransform),typeof(Piece),typeof(UI.Image));
		pieceObject.transform.SetParent(board,false);
		(pieceObject.transform as RectTransform).sizeDelta=size*Vector2.one;
		Piece piece=pieceObject.GetComponent<Piece>();
		// Indices 0–20 give seven pieces each of colours 0, 1 and 2. Indices 21–23 give colours 3,
		// 4 and 5.
		piece.colorIndex=i<21?i/7:i-18;
		piece.shapeIndex=0;
		piece.groupIndex=0;
		piece.outline=pieceOutlines[0];
		UI.Image image=pieceObject.GetComponent<UI.Image>();
		image.material=materials[piece.colorIndex];
		image.raycastTarget=false;
		pieces.Add(piece);
	}
	vertexGroups.Add(new PointSet() {
		Symmetry=2,
		Points=new List<Vector3>()
	});
	points=vertexGroups[0].Points;
	for(int i=0;i<6;i++) {
		// For i=0 on the right circle, this gives (360, 163.92, -90), taking unit/2/sqrt3 as
		// 103.92 and dy as 60.
		points.Add(unit/2*(Vector3)UnitCircle.FromDegrees(60*i)+new Vector3(unit/2,unit/2/sqrt3+dy,60*i-90));
		points.Add(unit/2*(Vector3)UnitCircle.FromDegrees(60*i)+new Vector3(-unit/2,unit/2/sqrt3+dy,60*i-90));
		points.Add(unit/2*(Vector3)UnitCircle.FromDegrees(60*i)+new Vector3(0,-unit/sqrt3+dy,60*i-90));
		points.Add(unit*sqrt3/2*(Vector3)UnitCircle.FromDegrees(60*i+30)+new Vector3(unit/2,unit/2/sqrt3+dy,60*i+30));
		points.Add(unit*sqrt3/2*(Vector3)UnitCircle.FromDegrees(60*i+30)+new Vector3(-unit/2,unit/2/sqrt3+dy,60*i+30));
		points.Add(unit*sqrt3/2*(Vector3)UnitCircle.FromDegrees(60*i+30)+new Vector3(0,-unit/sqrt3+dy,60*i+30));
	}
	// Positions coincide across circles. For example, the right circle at i=3 and the left circle
	// at i=0 both give x=0 and y=163.92, with z values of 90 and -90.
	vertexGroups[0].RemoveDuplicates();
	for(int i=0;i<pieceColors.Length;i++) {
		// New Material objects replace the array entries rather than changing the old ones. The
		// segment pieces therefore keep the first material set, while the triangles get this one.
		materials[i]=new Material(shader);
		materials[i].SetColor("_Color",pieceColors[i][0]);
		if(pieceColors[i].Length>1)
			materials[i].SetColor("_Color2",pieceColors[i][1]);
		if(pieceColors[i].Length>2)
			materials[i].SetColor("_Color3",pieceColors[i][2]);
		materials[i].SetFloat("_Line",1/size);
		materials[i].SetFloat("_Line",1/size);
		materials[i].SetVector("_Circle1",new Vector4(-sqrt3/3,1,1,-1));
		materials[i].SetVector("_Circle2",new Vector4(-sqrt3/3,-1,1,-1));
		materials[i].SetVector("_Circle3",new Vector4(2/sqrt3,0,1,-1));
	}
	for(int i=0;i<pieceCounts[1];i++) {
		GameObject pieceObject=new GameObject(string.Format("piece{0}",pieces.Count),typeof(RectTransform),typeof(Piece),typeof(UI.Image));
		pieceObject.transform.SetParent(board,false);
		(pieceObject.transform as RectTransform).sizeDelta=size*Vector2.one;
		Piece piece=pieceObject.GetComponent<Piece>();
		// Indices 0–8 give three pieces each of colours 0, 1 and 2. Indices 9–12 give colours 3 to
		// 6.
		piece.colorIndex=i<9?i/3:i-6;
		piece.shapeIndex=1;
		piece.groupIndex=1;
		piece.outline=pieceOutlines[1];
		UI.Image image=pieceObject.GetComponent<UI.Image>();
		image.material=materials[piece.colorIndex];
		image.raycastTarget=false;
		pieces.Add(piece);
	}
	vertexGroups.Add(new PointSet() {
		Symmetry=3,
		Points=new List<Vector3>()
	});
	points=vertexGroups[1].Points;
	// The centre slot at rotation 90 is where pieceFilter expects the three-colour piece.
	points.Add(new Vector3(0,dy,90));
	for(int i=0;i<6;i++) {
		points.Add(unit/sqrt3*(Vector3)UnitCircle.FromDegrees(60*i+30)+new Vector3(unit/2,unit/2/sqrt3+dy,60*i+30));
		points.Add(unit/sqrt3*(Vector3)UnitCircle.FromDegrees(60*i+30)+new Vector3(-unit/2,unit/2/sqrt3+dy,60*i+30));
		points.Add(unit/sqrt3*(Vector3)UnitCircle.FromDegrees(60*i+30)+new Vector3(0,-unit/sqrt3+dy,60*i+30));
	}
	vertexGroups[1].RemoveDuplicates();
}
}
