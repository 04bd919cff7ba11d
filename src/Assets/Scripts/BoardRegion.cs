using UnityEngine;

// One circle of the board that turns, with the pieces inside it.
public class BoardRegion
{
    public Vector2 center;
    public float radius;
    // The steps that make a full turn: one step is 360 / symmetry degrees.
    public int symmetry;
    // The hole of a ring; 0 for a disc.
    public float innerRadius;

    public BoardRegion(float x, float y, float radius, int symmetry, float innerRadius)
    {
        center = new Vector2(x, y);
        this.radius = radius;
        this.symmetry = symmetry;
        this.innerRadius = innerRadius;
    }

    // Spots and corners lie exactly on the rims: half a unit of slack on either side takes them in.
    // A point a whole unit off, as the layouts place it, is off.
    public bool Contains(Vector2 point)
    {
        float distance = Vector2.Distance(center, point);
        return distance >= innerRadius - 0.5f && distance <= radius + 0.5f;
    }
}
