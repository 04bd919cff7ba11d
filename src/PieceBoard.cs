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
	RectTransform t=Camera.main.GetComponent<BoardCamera>().pieceParent;
	Shader v=Shader.Find("Unlit/piece");
	pieces=new List<Piece>();
	guideCircles=new BoardRegion[] {
		new BoardRegion(-unit/2,unit/2/sqrt3+dy,unit,6,0),
		new BoardRegion(unit/2,unit/2/sqrt3+dy,unit,6,0),
		new BoardRegion(0,-unit/sqrt3+dy,unit,6,0)
	};
	InitializeRegions();
	pieceFilter=(p) => {
		var cc=(Vector2)p.transform.localPosition-dy*Vector2.up;
		if(cc.magnitude<1)
			return p.colorIndex==6&&Mathf.Abs(p.transform.eulerAngles.z-90)<1;
		float ce=UnitCircle.Angle360(Vector2.right,cc);
		return Mathf.Abs(ce-30)<1 ? p.colorIndex==3&&Mathf.Abs(Mathf.DeltaAngle(p.transform.eulerAngles.z,30))<1
			: Mathf.Abs(ce-150)<1 ? p.colorIndex==5&&Mathf.Abs(Mathf.DeltaAngle(p.transform.eulerAngles.z,150))<1
			: Mathf.Abs(ce-270)<1 ? p.colorIndex==4&&Mathf.Abs(Mathf.DeltaAngle(p.transform.eulerAngles.z,270))<1
			: p.colorIndex==(ce>30&&ce<150 ? 0 : ce>150&&ce<270 ? 2 : 1)
		;
	};
	Material[] w=new Material[pieceColors.Length];
	vertexGroups=new List<PointSet>();
	float y=unit;
	List<Vector3> x;
	for(int z=0;z<pieceColors.Length;z++) {
		w[z]=new Material(v);
		w[z].SetColor("_Color",pieceColors[z][0]);
		if(pieceColors[z].Length>1)
			w[z].SetColor("_Color2",pieceColors[z][1]);
		if(pieceColors[z].Length>2)
			w[z].SetColor("_Color3",pieceColors[z][2]);
		w[z].SetFloat("_Line",1/y);
		w[z].SetVector("_Circle1",new Vector4(-sqrt3/2,0,1,1));
		w[z].SetVector("_Circle2",new Vector4(sqrt3/2,0,1,1));
	}
	for(int z=0;z<pieceCounts[0];z++) {
		GameObject g=new GameObject(string.Format("piece{0}",pieces.Count),typeof(RectTransform),typeof(Piece),typeof(UI.Image));
		g.transform.SetParent(t,false);
		(g.transform as RectTransform).sizeDelta=y*Vector2.one;
		Piece j=g.GetComponent<Piece>();
		j.colorIndex=z<21?z/7:z-18;
		j.shapeIndex=0;
		j.groupIndex=0;
		j.outline=pieceOutlines[0];
		UI.Image h=g.GetComponent<UI.Image>();
		h.material=w[j.colorIndex];
		h.raycastTarget=false;
		pieces.Add(j);
	}
	vertexGroups.Add(new PointSet() {
		Symmetry=2,
		Points=new List<Vector3>()
	});
	x=vertexGroups[0].Points;
	for(int z=0;z<6;z++) {
		x.Add(unit/2*(Vector3)UnitCircle.FromDegrees(60*z)+new Vector3(unit/2,unit/2/sqrt3+dy,60*z-90));
		x.Add(unit/2*(Vector3)UnitCircle.FromDegrees(60*z)+new Vector3(-unit/2,unit/2/sqrt3+dy,60*z-90));
		x.Add(unit/2*(Vector3)UnitCircle.FromDegrees(60*z)+new Vector3(0,-unit/sqrt3+dy,60*z-90));
		x.Add(unit*sqrt3/2*(Vector3)UnitCircle.FromDegrees(60*z+30)+new Vector3(unit/2,unit/2/sqrt3+dy,60*z+30));
		x.Add(unit*sqrt3/2*(Vector3)UnitCircle.FromDegrees(60*z+30)+new Vector3(-unit/2,unit/2/sqrt3+dy,60*z+30));
		x.Add(unit*sqrt3/2*(Vector3)UnitCircle.FromDegrees(60*z+30)+new Vector3(0,-unit/sqrt3+dy,60*z+30));
	}
	vertexGroups[0].RemoveDuplicates();
	for(int z=0;z<pieceColors.Length;z++) {
		w[z]=new Material(v);
		w[z].SetColor("_Color",pieceColors[z][0]);
		if(pieceColors[z].Length>1)
			w[z].SetColor("_Color2",pieceColors[z][1]);
		if(pieceColors[z].Length>2)
			w[z].SetColor("_Color3",pieceColors[z][2]);
		w[z].SetFloat("_Line",1/y);
		w[z].SetFloat("_Line",1/y);
		w[z].SetVector("_Circle1",new Vector4(-sqrt3/3,1,1,-1));
		w[z].SetVector("_Circle2",new Vector4(-sqrt3/3,-1,1,-1));
		w[z].SetVector("_Circle3",new Vector4(2/sqrt3,0,1,-1));
	}
	for(int z=0;z<pieceCounts[1];z++) {
		GameObject q=new GameObject(string.Format("piece{0}",pieces.Count),typeof(RectTransform),typeof(Piece),typeof(UI.Image));
		q.transform.SetParent(t,false);
		(q.transform as RectTransform).sizeDelta=y*Vector2.one;
		Piece j=q.GetComponent<Piece>();
		j.colorIndex=z<9?z/3:z-6;
		j.shapeIndex=1;
		j.groupIndex=1;
		j.outline=pieceOutlines[1];
		UI.Image p=q.GetComponent<UI.Image>();
		p.material=w[j.colorIndex];
		p.raycastTarget=false;
		pieces.Add(j);
	}
	vertexGroups.Add(new PointSet() {
		Symmetry=3,
		Points=new List<Vector3>()
	});
	x=vertexGroups[1].Points;
	x.Add(new Vector3(0,dy,90));
	for(int z=0;z<6;z++) {
		x.Add(unit/sqrt3*(Vector3)UnitCircle.FromDegrees(60*z+30)+new Vector3(unit/2,unit/2/sqrt3+dy,60*z+30));
		x.Add(unit/sqrt3*(Vector3)UnitCircle.FromDegrees(60*z+30)+new Vector3(-unit/2,unit/2/sqrt3+dy,60*z+30));
		x.Add(unit/sqrt3*(Vector3)UnitCircle.FromDegrees(60*z+30)+new Vector3(0,-unit/sqrt3+dy,60*z+30));
	}
	vertexGroups[1].RemoveDuplicates();
}
}
