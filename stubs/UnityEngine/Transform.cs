// A stand-in for Unity, not Unity's code: a place in the scene's tree. Only turns about z occur, so it keeps just that angle.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        float angle;
        Transform parent;
        readonly List<Transform> children = new List<Transform>();

        public Quaternion rotation
        {
            get { return Quaternion.Euler(0f, 0f, angle); }
            set { angle = 2f * Mathf.Atan2(value.z, value.w) * Mathf.Rad2Deg; }
        }

        // Euler angles in degrees, z in [0, 360).
        public Vector3 eulerAngles
        {
            get { return new Vector3(0f, 0f, Mathf.Repeat(angle, 360f)); }
        }

        // The parent's position plus localPosition.
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (this.parent != null)
            {
                this.parent.children.Remove(this);
            }
            this.parent = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
