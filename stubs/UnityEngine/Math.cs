// A plain stand-in for Unity's engine, written for this project's scripts: vectors and rotations in Unity's axes.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);

        public float magnitude => MathF.Sqrt(x * x + y * y);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 zero => new Vector3(0, 0);
        public static float Magnitude(Vector3 v) => MathF.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Quaternion Euler(float x, float y, float z) => Turn(y, 0, 1, 0) * Turn(x, 1, 0, 0) * Turn(z, 0, 0, 1);

        public static Quaternion LookRotation(Vector3 forward) =>
            Euler(-Degrees(MathF.Atan2(forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z))), Degrees(MathF.Atan2(forward.x, forward.z)), 0);

        public Vector3 eulerAngles
        {
            get
            {
                float n = MathF.Sqrt(x * x + y * y + z * z + w * w), a = x / n, b = y / n, c = z / n, d = w / n;
                return new Vector3(Degrees(MathF.Asin(Math.Clamp(2 * (d * a - b * c), -1, 1))),
                    Degrees(MathF.Atan2(2 * (d * b + a * c), 1 - 2 * (a * a + b * b))),
                    Degrees(MathF.Atan2(2 * (d * c + a * b), 1 - 2 * (a * a + c * c))));
            }
        }

        static Quaternion Turn(float degrees, float x, float y, float z)
        {
            float half = degrees * MathF.PI / 360, sin = MathF.Sin(half);
            return new Quaternion(x * sin, y * sin, z * sin, MathF.Cos(half));
        }

        static float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;
    }
}
