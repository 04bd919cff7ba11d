using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// A board: its circles, its pieces, the spots where they may stand and the check of each piece.
// The layouts name the fields in several ways; the other names forward.
public abstract class IBoardLayout
{
    public List<Piece> pieces;
    public BoardRegion[] guideCircles;
    // Whether a piece stands where its colour belongs.
    public Predicate<Piece> pieceFilter;
    // The spots of each group of pieces: x, y and the angle in z.
    public List<PointSet> vertexGroups;

    public List<Piece> Pieces { get { return pieces; } set { pieces = value; } }

    /// <summary>
    /// Each name here reads and writes the same field, so setting one replaces what another set.
    /// </summary>
    public BoardRegion[] snapZones { get { return guideCircles; } set { guideCircles = value; } }
    public BoardRegion[] hitRegions { get { return guideCircles; } set { guideCircles = value; } }
    public BoardRegion[] boundaryZones { get { return guideCircles; } set { guideCircles = value; } }
    public BoardRegion[] Cutters { get { return guideCircles; } set { guideCircles = value; } }

    public Predicate<Piece> isPieceCorrect { get { return pieceFilter; } set { pieceFilter = value; } }
    public Predicate<Piece> isSolved { get { return pieceFilter; } set { pieceFilter = value; } }
    public Predicate<Piece> IsSameSide { get { return pieceFilter; } set { pieceFilter = value; } }

    public List<PointSet> strokes { get { return vertexGroups; } set { vertexGroups = value; } }
    public List<PointSet> edgeGroups { get { return vertexGroups; } set { vertexGroups = value; } }
    public List<PointSet> PointSets { get { return vertexGroups; } set { vertexGroups = value; } }

    // Draws the guide circles on the board, behind the pieces that the layout creates next.
    protected void InitializeRegions()
    {
        // The camera tagged MainCamera must carry a BoardCamera. Shader.Find returns null when
        // Unlit/piece is not in the build.
        RectTransform board = Camera.main.GetComponent<BoardCamera>().pieceParent;
        Shader shader = Shader.Find("Unlit/piece");
        for (int i = 0; i < guideCircles.Length; i++)
        {
            BoardRegion region = guideCircles[i];
            float size = 2f * region.radius;
            GameObject guide = new GameObject("guide" + i, typeof(RectTransform), typeof(Image));
            guide.transform.SetParent(board, false);
            guide.transform.localPosition = region.center;
            ((RectTransform)guide.transform).sizeDelta = size * Vector2.one;

            Material material = new Material(shader);
            material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f));
            // Circle data is in quad sides from the quad's centre. The quad is 2·radius across, so
            // (0, 0, 0.5) traces the region's own edge, and innerRadius/size is the inner radius
            // in that unit.
            material.SetFloat("_Line", 1f / size);
            material.SetVector("_Circle1", new Vector4(0f, 0f, 0.5f, 1f));
            if (region.innerRadius > 0f)
                material.SetVector("_Circle2", new Vector4(0f, 0f, region.innerRadius / size, -1f));
            Image image = guide.GetComponent<Image>();
            image.material = material;
            image.raycastTarget = false;
        }
    }

    // The scramble: each group's pieces stand on its spots in a random order.
    public virtual void Setup()
    {
        for (int g = 0; g < vertexGroups.Count; g++)
        {
            // Each group needs at least as many spots as pieces with its groupIndex, because
            // MoveNext's result is not read. The spot's z becomes the piece's angle.
            IEnumerator<Vector3> points = vertexGroups[g].RandomizedPoints().GetEnumerator();
            foreach (Piece piece in pieces)
            {
                if (piece.groupIndex != g)
                    continue;
                points.MoveNext();
                piece.transform.localPosition = (Vector2)points.Current;
                piece.transform.rotation = Quaternion.Euler(0f, 0f, points.Current.z);
            }
        }
    }

    // A click at a board point turns the circle whose centre is nearest among those that contain it, by steps (positive: counterclockwise).
    public void Rotate(Vector2 point, int steps)
    {
        BoardRegion circle = null;
        foreach (BoardRegion region in guideCircles)
        {
            // The comparison is strict, so on an equal distance the circle earlier in guideCircles
            // wins.
            if (region.Contains(point) && (circle == null || Vector2.Distance(point, region.center) < Vector2.Distance(point, circle.center)))
                circle = region;
        }
        if (circle == null)
            return;

        // The pieces are collected before any of them moves, so the turn cannot change which
        // pieces it takes. With symmetry 6, one step is 60°.
        List<Piece> inside = pieces.FindAll(piece => IsInside(circle, piece.transform, piece.outline));
        float angle = steps * 360f / circle.symmetry;
        foreach (Piece piece in inside)
        {
            Transform t = piece.transform;
            t.localPosition = circle.center + Turn((Vector2)t.localPosition - circle.center, angle);
            t.rotation = Quaternion.Euler(0f, 0f, t.eulerAngles.z + angle);
            vertexGroups[piece.groupIndex].SnapToPoint(t);
        }
    }

    public bool IsCleared()
    {
        // This returns true when there are no pieces.
        return pieces.TrueForAll(pieceFilter);
    }

    // A piece is inside a circle when its centre and every corner are.
    static bool IsInside(BoardRegion circle, Transform t, Vector2[] outline)
    {
        if (!circle.Contains(t.localPosition))
            return false;
        foreach (Vector2 corner in outline)
        {
            // Each corner is turned by the piece's z angle before testing.
            if (!circle.Contains((Vector2)t.localPosition + Turn(corner, t.eulerAngles.z)))
                return false;
        }
        return true;
    }

    static Vector2 Turn(Vector2 v, float degrees)
    {
        Vector2 d = UnitCircle.FromDegrees(degrees);
        // This multiplies v by d as complex numbers: d = (0, 1) takes (1, 0) to (0, 1).
        return new Vector2(d.x * v.x - d.y * v.y, d.y * v.x + d.x * v.y);
    }
}
