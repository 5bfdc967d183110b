// Stand-in for Unity's value types and math helpers: Vector3, Vector4, Color, Rect, Ray, Mathf,
// Random. Only the members the game's scripts call.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float inX, float inY, float inZ) { x = inX; y = inY; z = inZ; }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }

        public static Vector3 operator +(Vector3 inA, Vector3 inB) { return new Vector3(inA.x + inB.x, inA.y + inB.y, inA.z + inB.z); }
        public static Vector3 operator -(Vector3 inA, Vector3 inB) { return new Vector3(inA.x - inB.x, inA.y - inB.y, inA.z - inB.z); }
        public static Vector3 operator *(Vector3 inA, float inScale) { return new Vector3(inA.x * inScale, inA.y * inScale, inA.z * inScale); }
        public static float Distance(Vector3 inA, Vector3 inB) { Vector3 d = inA - inB; return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
        /// <summary>
        /// Unlike Unity's Lerp, inT is not clamped to 0..1, so values outside that range
        /// extrapolate.
        /// </summary>
        public static Vector3 Lerp(Vector3 inA, Vector3 inB, float inT) { return inA + (inB - inA) * inT; }
        /// <summary>
        /// Unity prints a fixed number of decimals; this format drops trailing zeros, e.g. one
        /// gives (1, 1, 1).
        /// </summary>
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float inX, float inY, float inZ, float inW) { x = inX; y = inY; z = inZ; w = inW; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float inR, float inG, float inB, float inA) { r = inR; g = inG; b = inB; a = inA; }

        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float inX, float inY, float inWidth, float inHeight) { x = inX; y = inY; width = inWidth; height = inHeight; }
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:0.###}, y:{1:0.###}, width:{2:0.###}, height:{3:0.###})", x, y, width, height); }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Ray(Vector3 inOrigin) { origin = inOrigin; }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Floor(float inValue) { return (float)System.Math.Floor(inValue); }
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 tempPoint = new Vector3((float)_random.NextDouble() * 2f - 1f, (float)_random.NextDouble() * 2f - 1f, (float)_random.NextDouble() * 2f - 1f);
                    if (Vector3.Distance(tempPoint, Vector3.zero) <= 1f) return tempPoint;
                }
            }
        }
    }
}
