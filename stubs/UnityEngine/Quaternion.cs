// A stand-in for Unity, not Unity's code: a rotation as a unit quaternion.

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        // Turns by z degrees about the z axis, then x about the x axis, then y about the y axis.
        public static Quaternion Euler(float x, float y, float z)
        {
            Quaternion qx = new Quaternion(Mathf.Sin(x * Mathf.Deg2Rad / 2f), 0f, 0f, Mathf.Cos(x * Mathf.Deg2Rad / 2f));
            Quaternion qy = new Quaternion(0f, Mathf.Sin(y * Mathf.Deg2Rad / 2f), 0f, Mathf.Cos(y * Mathf.Deg2Rad / 2f));
            Quaternion qz = new Quaternion(0f, 0f, Mathf.Sin(z * Mathf.Deg2Rad / 2f), Mathf.Cos(z * Mathf.Deg2Rad / 2f));
            return qy * qx * qz;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }
}
