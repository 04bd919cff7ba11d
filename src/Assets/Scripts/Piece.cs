using UnityEngine;

// One piece on the board. The layouts name its fields in several ways; the properties forward to them.
public class Piece : MonoBehaviour
{
    // The colour that the layout's check reads.
    public int colorIndex;
    /// <summary>
    /// Layouts set this once per shape.
    /// </summary>
    public int shapeIndex;
    // The index of the PointSet whose spots the piece may stand on.
    public int groupIndex;
    // The piece's corners, relative to its centre, at angle 0.
    public Vector2[] outline;

    /// <summary>
    /// Every name in a block reads and writes the same field, so the last one set wins.
    /// </summary>
    public int ColorIndex { get { return colorIndex; } set { colorIndex = value; } }
    public int target { get { return colorIndex; } set { colorIndex = value; } }
    public int color { get { return colorIndex; } set { colorIndex = value; } }
    public int Region { get { return colorIndex; } set { colorIndex = value; } }
    public int Side { get { return colorIndex; } set { colorIndex = value; } }

    public int shape { get { return shapeIndex; } set { shapeIndex = value; } }
    public int typeIndex { get { return shapeIndex; } set { shapeIndex = value; } }
    public int track { get { return shapeIndex; } set { shapeIndex = value; } }
    public int Shape { get { return shapeIndex; } set { shapeIndex = value; } }
    public int ShapeIndex { get { return shapeIndex; } set { shapeIndex = value; } }

    /// <summary>
    /// Rotate indexes vertexGroups with this, so it must be below the layout's vertexGroups.Count.
    /// </summary>
    public int layer { get { return groupIndex; } set { groupIndex = value; } }
    public int templateIndex { get { return groupIndex; } set { groupIndex = value; } }
    public int kind { get { return groupIndex; } set { groupIndex = value; } }
    public int VertexGroup { get { return groupIndex; } set { groupIndex = value; } }
    public int PointSetIndex { get { return groupIndex; } set { groupIndex = value; } }
    public int layoutIndex { get { return groupIndex; } set { groupIndex = value; } }
    public int GroupIndex { get { return groupIndex; } set { groupIndex = value; } }

    /// <summary>
    /// Layouts hand all pieces of a shape the same array, so changing one element reshapes all of
    /// them.
    /// </summary>
    public Vector2[] Outline { get { return outline; } set { outline = value; } }
    public Vector2[] localVertices { get { return outline; } set { outline = value; } }
    public Vector2[] relativePositions { get { return outline; } set { outline = value; } }
    public Vector2[] layout { get { return outline; } set { outline = value; } }
    public Vector2[] Anchors { get { return outline; } set { outline = value; } }
    public Vector2[] Vertices { get { return outline; } set { outline = value; } }
    public Vector2[] corners { get { return outline; } set { outline = value; } }
    public Vector2[] Corners { get { return outline; } set { outline = value; } }
}
