// Stand-in for the Unity engine's math and small value types: Vector2, Vector3, Quaternion (its
// math handed to System.Numerics), Mathf, Random, Space, Color32, LayerMask and HideInInspector.
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }

        public Vector3 normalized
        {
            get
            {
                float length = (float)System.Math.Sqrt(sqrMagnitude);
                return length > 1e-5f ? this / length : new Vector3(0, 0, 0);
            }
        }

        public static float Distance(Vector3 a, Vector3 b) { return (float)System.Math.Sqrt((a - b).sqrMagnitude); }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        internal Num.Vector3 N() { return new Num.Vector3(x, y, z); }
        internal static Vector3 From(Num.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        Num.Quaternion N() { return new Num.Quaternion(x, y, z, w); }
        static Quaternion From(Num.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }

        public static Quaternion operator *(Quaternion a, Quaternion b) { return From(a.N() * b.N()); }

        public static Vector3 operator *(Quaternion q, Vector3 v) { return Vector3.From(Num.Vector3.Transform(v.N(), q.N())); }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return From(Num.Quaternion.Slerp(a.N(), b.N(), System.Math.Clamp(t, 0f, 1f)));
        }

        public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Num.Vector3 f = Num.Vector3.Normalize(forward.N());
            Num.Vector3 r = Num.Vector3.Cross(upwards.N(), f);
            if (forward.sqrMagnitude < 1e-10f || r.LengthSquared() < 1e-10f) return identity;
            r = Num.Vector3.Normalize(r);
            Num.Vector3 u = Num.Vector3.Cross(f, r);
            var m = new Num.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
            return From(Num.Quaternion.Normalize(Num.Quaternion.CreateFromRotationMatrix(m)));
        }

        /// <summary>
        /// These are internal here, so game scripts cannot call them, while Unity's
        /// Quaternion.Inverse and Quaternion.Euler are public.
        /// </summary>
        internal static Quaternion Inverse(Quaternion q) { return From(Num.Quaternion.Inverse(q.N())); }

        // Unity's order: z first, then x, then y, in degrees.
        internal static Quaternion Euler(Vector3 e)
        {
            const float rad = (float)(System.Math.PI / 180);
            return From(Num.Quaternion.CreateFromYawPitchRoll(e.y * rad, e.x * rad, e.z * rad));
        }

        /// <summary>
        /// This is read-only here, while in Unity a quaternion's eulerAngles can also be set.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * new Vector3(1, 0, 0);
                double x = System.Math.Asin(System.Math.Clamp(-f.y, -1f, 1f));
                double y = System.Math.Atan2(f.x, f.z), z = System.Math.Atan2(r.y, u.y);
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
        }

        static float Degrees(double radians)
        {
            double d = radians * 180 / System.Math.PI % 360;
            return (float)(d < 0 ? d + 360 : d);
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static float Abs(float f) { return System.Math.Abs(f); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>
        /// The same seed gives a different sequence than in Unity, since System.Random draws the
        /// numbers here and Unity uses its own generator.
        /// </summary>
        public static void InitState(int seed) { generator = new System.Random(seed); }

        public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
    }

    public enum Space { World, Self }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct LayerMask
    {
        int mask;

        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }
    }

    public class HideInInspector : System.Attribute { }
}
