/*
 * Builds a board layout by creating its pieces as UI Images under the camera's piece parent, in
 * four groups. Each group shares a corner outline, an image size and a pair of side-colored
 * materials, and gets a PointSet of target spots. A PointSet keeps positions in x and y, an angle
 * in degrees in z, and a symmetry order. SnapToPoint aligns a transform to a nearby point when its
 * angle is a whole symmetry step off, and RandomizedPoints hands the points out shuffled with
 * equivalent random angles. Each piece's PointSetIndex links it to its group's set, and IsSameSide
 * judges sides against the second cutter region.
 */
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// The z of each point is an angle in degrees, not a depth, and valid angles at a point differ by
/// multiples of 360/Symmetry.
/// </summary>
public struct PointSet{
    public int Symmetry;
    public List<Vector3>Points;
    public void RemoveDuplicates(){
        for(int p=0;p<Points.Count;p++){
            for(int t=p+1;t<Points.Count;t++){
                // Vector2.Distance drops z, so points at one spot with different angles count as
                // duplicates. The earlier point is kept, and t-- re-checks the element that slid
                // into slot t.
                if(Vector2.Distance(Points[p],Points[t]) < 1f){
                    Points.RemoveAt(t--);
                }
            }
        }
    }
    public void SnapToPoint(Transform t){
        // Takes the first point within 1 unit of the transform's local x and y. If none is found,
        // the transform is left unchanged.
        int p = Points.FindIndex(v=>Vector2.Distance(v,t.localPosition)<1f);
        if(p >= 0){
            // Counts symmetry steps between the two angles. Example: with Symmetry 2, point angle
            // 90 and transform at 270, (270-90)*2/360 = 1, so it snaps to 1*180+90 = 270. At 135
            // the result is 0.25 and nothing moves.
            float steps = (t.eulerAngles.z-Points[p].z)*Symmetry/360;
            // Position and rotation change together, and only when the step count is within 0.01
            // of a whole number.
            if(Mathf.Abs(steps-Mathf.Round(steps))<.01f){
                t.localPosition = (Vector2)Points[p];
                t.rotation = Quaternion.Euler(0,0,Mathf.Round(steps)*360/Symmetry + Points[p].z);
            }
        }
    }
    /// <summary>
    /// Runs lazily as an iterator, so each enumeration reshuffles and draws new random angles.
    /// </summary>
    public IEnumerable<Vector3> RandomizedPoints(){
        // Holds the indices not yet yielded; removing a random one per step returns each point
        // once, in random order.
        List<int> left = new List<int>();
        for(int t=0;t<Points.Count;t++){
            left.Add(t);
        }
        for(int v=0;v<Points.Count;v++){
            int pick = UnityEngine.Random.Range(0,left.Count);
            // Adds a random whole number of steps using integer math: Symmetry 4 gives 0, 90, 180
            // or 270, Symmetry 2 gives 0 or 180, and Symmetry 1 adds nothing.
            yield return Points[left[pick]] + (Symmetry==1?0 : UnityEngine.Random.Range(0,Symmetry)*360/Symmetry)*Vector3.forward;
            left.RemoveAt(pick);
        }
    }
}
internal partial class TangramBoard:IBoardLayout{
    /// <summary>
    /// Indexed by Piece.Side, so side 0 is orange and side 1 white.
    /// </summary>
    readonly Color[]sideColors=new[]{
        new Color(1f,.5f,0f),
        Color.white
    };
    /// <summary>
    /// Piece counts for the four groups in build order. Each equals the number of points its
    /// PointSet keeps after duplicate removal.
    /// </summary>
    readonly int[]pieceCounts = new[]{
        7,
        10,
        10,
        6
    };
    /// <summary>
    /// Corner outlines for the three shapes; the two middle groups share the second entry. These
    /// initializers read the static Size and Sqrt3 declared below, which are set before any
    /// instance is built.
    /// </summary>
    readonly Vector2[][]pieceCorners=new Vector2[][]{
        new Vector2[]{
            Size/2*Vector2.up,
            Size/2*Vector2.down,
            (1-Sqrt3/2)*Size*Vector2.right,
            (1-Sqrt3/2)*Size*Vector2.left
        },
        new Vector2[]{
            -Size/4*Vector2.one,
            new Vector2((1.5f-Sqrt3)*Size/2,Size/4),
            new Vector2(Size/4,(1.5f-Sqrt3)*Size/2),
        },
        new Vector2[]{
            (Sqrt3-1)/2*Size*Vector2.right,
            (Sqrt3-1)/2*Size*Vector2.left,
            (Sqrt3-1)/2*Size*Vector2.up,
            (Sqrt3-1)/2*Size*Vector2.down
        }
    };
    public TangramBoard(){
        RectTransform t = Camera.main.GetComponent<BoardCamera>().pieceParent;
        Shader v = Shader.Find("Unlit/piece");
        Pieces = new List<Piece>();
        // The point sets below are built around x = -Size/2 and x = +Size/2, the first arguments
        // of these two regions.
        Cutters=new[]{
            new BoardRegion(-Size/2,0f,Size,4,0f),
            new BoardRegion(Size/2,0f,Size,4,0f)
        };
        InitializeRegions();
        // This parses as (p.Side == 1) == Contains(...): a side 1 piece is on its side inside
        // Cutters[1], and a side 0 piece outside it.
        IsSameSide=p=>p.Side==1==Cutters[1].Contains(p.transform.localPosition);
        // Each group replaces these entries with new materials, while images already built keep
        // the ones they were given.
        Material[]w=new Material[sideColors.Length];
        PointSets=new List<PointSet>();
        List<Vector3>points;
        float size=Size;

        for(int m=0;m<sideColors.Length;m++){
            w[m]=new Material(v);
            w[m].SetColor("_Color",sideColors[m]);
            // _Line is the inverse of the group's image size: 1/480 here and 1/240 for the
            // half-size groups.
            w[m].SetFloat("_Line",1f/size);
            w[m].SetVector("_Circle1",new Vector4(1f,.5f,1f,-1f));
            w[m].SetVector("_Circle2",new Vector4(1f,-.5f,1f,-1f));
            w[m].SetVector("_Circle3",new Vector4(-1f,.5f,1f,-1f));
            w[m].SetVector("_Circle4",new Vector4(-1f,-.5f,1f,-1f));
        }
        for(int i=0;i<pieceCounts[0];i++){
            // Names continue across groups through Pieces.Count, running from piece0 to piece32.
            GameObject go=new GameObject(string.Format("piece{0}",Pieces.Count),typeof(RectTransform),typeof(Piece),typeof(Image));
            // Passing false keeps the object's local values instead of preserving a world
            // position.
            go.transform.SetParent(t,false);
            ((RectTransform)go.transform).sizeDelta=size*Vector2.one;
            Piece piece=go.GetComponent<Piece>();
            // The first 3 of these 7 pieces are side 0 and the other 4 are side 1.
            piece.Side=i<3?0:1;
            piece.Shape=0;
            piece.PointSetIndex=0;
            piece.Corners=pieceCorners[0];
            Image image=go.GetComponent<Image>();
            image.material=w[piece.Side];
            image.raycastTarget=false;
            Pieces.Add(piece);
        }
        PointSets.Add(new PointSet{Symmetry=2,Points=new List<Vector3>()});
        points=PointSets[0].Points;
        for(int i=0;i<4;i++){
            // Four points at radius Size/2 around each center, each angled 90 degrees past its
            // direction. The left center's 0-degree point and the right center's 180-degree point
            // both fall on the origin, so 8 points become 7.
            points.Add(Size/2*(Vector3)UnitCircle.FromDegrees(90*i)+new Vector3(-Size/2,0f,90*i+90));
            points.Add(Size/2*(Vector3)UnitCircle.FromDegrees(90*i)+new Vector3(Size/2,0f,90*i+90));
        }
        PointSets[0].RemoveDuplicates();

        // The two middle groups use half-size images and share the materials made next.
        size=Size/2;
        for(int m=0;m<sideColors.Length;m++){
            w[m]=new Material(v);
            w[m].SetColor("_Color",sideColors[m]);
            w[m].SetFloat("_Line",1f/size);
            w[m].SetVector("_Circle1",new Vector4(1.5f,1.5f,2f,-1f));
            w[m].SetVector("_Circle2",new Vector4(1.5f,-.5f,2f,1f));
            w[m].SetVector("_Circle3",new Vector4(-.5f,1.5f,2f,1f));
        }
        for(int i=0;i<pieceCounts[1];i++){
            GameObject go=new GameObject(string.Format("piece{0}",Pieces.Count),typeof(RectTransform),typeof(Piece),typeof(Image));
            go.transform.SetParent(t,false);
            ((RectTransform)go.transform).sizeDelta=size*Vector2.one;
            Piece piece=go.GetComponent<Piece>();
            piece.Side=i<2?0:1;
            piece.Shape=1;
            piece.PointSetIndex=1;
            piece.Corners=pieceCorners[1];
            Image image=go.GetComponent<Image>();
            image.material=w[piece.Side];
            image.raycastTarget=false;
            Pieces.Add(piece);
        }
        PointSets.Add(new PointSet{Symmetry=1,Points=new List<Vector3>()});
        points=PointSets[1].Points;
        for(int i=0;i<4;i++){
            // Three points per quarter turn. At Size 1, left i=0 and the first right point at i=0
            // both give (-0.25, 0.25) at angle 0, and left i=3 and the second right point at i=3
            // both give (-0.25, -0.25), so 12 points become 10.
            points.Add(Size*Sqrt2/4*(Vector3)UnitCircle.FromDegrees(90*i+45)+new Vector3(-Size/2,0f,90*i));
            points.Add(Size*(Vector3)UnitCircle.FromDegrees(90*i+180)+Size*Sqrt2/4*(Vector3)UnitCircle.FromDegrees(90*i+45)+new Vector3(Size/2,0f,90*i));
            points.Add(Size*(Vector3)UnitCircle.FromDegrees(90*i+270)+Size*Sqrt2/4*(Vector3)UnitCircle.FromDegrees(90*i+45)+new Vector3(Size/2,0f,90*i));
        }
        PointSets[1].RemoveDuplicates();

        // Reuses the half-size materials from the previous group; 6 of these 10 pieces are side 0.
        for(int i=0;i<pieceCounts[2];i++){
            GameObject go=new GameObject(string.Format("piece{0}",Pieces.Count),typeof(RectTransform),typeof(Piece),typeof(Image));
            go.transform.SetParent(t,false);
            ((RectTransform)go.transform).sizeDelta=size*Vector2.one;
            Piece piece=go.GetComponent<Piece>();
            piece.Side=i<6?0:1;
            piece.Shape=1;
            piece.PointSetIndex=2;
            piece.Corners=pieceCorners[1];
            Image image=go.GetComponent<Image>();
            image.material=w[piece.Side];
            image.raycastTarget=false;
            Pieces.Add(piece);
        }
        PointSets.Add(new PointSet{Symmetry=1,Points=new List<Vector3>()});
        points=PointSets[2].Points;
        for(int i=0;i<4;i++){
            // Mirrors the previous set with the centers swapped, so it also keeps 10 points.
            points.Add(Size*Sqrt2/4*(Vector3)UnitCircle.FromDegrees(90*i+45)+new Vector3(Size/2,0f,90*i));
            points.Add(Size*(Vector3)UnitCircle.FromDegrees(90*i+180)+Size*Sqrt2/4*(Vector3)UnitCircle.FromDegrees(90*i+45)+new Vector3(-Size/2,0f,90*i));
            points.Add(Size*(Vector3)UnitCircle.FromDegrees(90*i+270)+Size*Sqrt2/4*(Vector3)UnitCircle.FromDegrees(90*i+45)+new Vector3(-Size/2,0f,90*i));
        }
        PointSets[2].RemoveDuplicates();

        // Full-size images again, for shape 2 with fourfold symmetry.
        size=Size;
        for(int m=0;m<sideColors.Length;m++){
            w[m]=new Material(v);
            w[m].SetColor("_Color",sideColors[m]);
            w[m].SetFloat("_Line",1f/size);
            w[m].SetVector("_Circle1",new Vector4(.5f,.5f,1f,1f));
            w[m].SetVector("_Circle2",new Vector4(.5f,-.5f,1f,1f));
            w[m].SetVector("_Circle3",new Vector4(-.5f,.5f,1f,1f));
            w[m].SetVector("_Circle4",new Vector4(-.5f,-.5f,1f,1f));
        }
        for(int i=0;i<pieceCounts[3];i++){
            GameObject go=new GameObject(string.Format("piece{0}",Pieces.Count),typeof(RectTransform),typeof(Piece),typeof(Image));
            go.transform.SetParent(t,false);
            ((RectTransform)go.transform).sizeDelta=size*Vector2.one;
            Piece piece=go.GetComponent<Piece>();
            piece.Side=i<2?0:1;
            piece.Shape=2;
            piece.PointSetIndex=3;
            piece.Corners=pieceCorners[2];
            Image image=go.GetComponent<Image>();
            image.material=w[piece.Side];
            image.raycastTarget=false;
            Pieces.Add(piece);
        }
        PointSets.Add(new PointSet{Symmetry=4,Points=new List<Vector3>()});
        points=PointSets[3].Points;
        for(int i=0;i<4;i++){
            // Vector2 math leaves z at 0, so all angles are multiples of 90. At Size 1 the points
            // sit at (±0.5, ±0.5) around each center, and the shared (0, 0.5) and (0, -0.5) leave
            // 6 points.
            points.Add(Size/Sqrt2*UnitCircle.FromDegrees(90*i+45)+Size/2*Vector2.left);
            points.Add(Size/Sqrt2*UnitCircle.FromDegrees(90*i+45)+Size/2*Vector2.right);
        }
        PointSets[3].RemoveDuplicates();
    }
    static readonly float Sqrt2=Mathf.Sqrt(2f);
    static readonly float Sqrt3=Mathf.Sqrt(3f);
    /// <summary>
    /// Base length for every image size, outline and point; the 1-unit snap and duplicate tolerance
    /// is small against it.
    /// </summary>
    static readonly float Size=480f;
}
