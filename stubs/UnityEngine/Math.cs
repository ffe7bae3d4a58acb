// A stand-in for the Unity engine, written for this project: its vector, rotation and number
// types, in the engine's conventions (degrees, +y up, +z forward, left-handed, Euler applied Z,
// then X, then Y), handing the arithmetic on to System.Numerics.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
        public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return N.Vector3.Add(a, b); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return N.Vector3.Subtract(a, b); }
        public static Vector3 operator *(Vector3 a, float d) { return N.Vector3.Multiply(a, d); }
        public static Vector3 operator *(float d, Vector3 a) { return N.Vector3.Multiply(a, d); }

        /// <summary>Like the engine, a vector too short to have a direction normalizes to zero.</summary>
        public Vector3 normalized
        {
            get { N.Vector3 v = this; return v.Length() < 1e-5f ? zero : N.Vector3.Normalize(v); }
        }

        public static float Distance(Vector3 a, Vector3 b) { return N.Vector3.Distance(a, b); }
        public static float Dot(Vector3 a, Vector3 b) { return N.Vector3.Dot(a, b); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Quaternion
    {
        internal N.Quaternion q;

        Quaternion(N.Quaternion q) { this.q = q; }

        const float Rad = MathF.PI / 180f;

        public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return new Quaternion(N.Quaternion.CreateFromAxisAngle(axis.normalized, angle * Rad));
        }

        /// <summary>Faces along forward with +y up; a zero vector gives the identity, as in the engine.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            if (Vector3.Dot(f, f) == 0) return identity;
            return Euler(MathF.Asin(-f.y) / Rad, MathF.Atan2(f.x, f.z) / Rad, 0);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t)));
        }

        public static Quaternion Inverse(Quaternion a) { return new Quaternion(N.Quaternion.Inverse(a.q)); }

        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
        public static Vector3 operator *(Quaternion a, Vector3 v) { return N.Vector3.Transform(v, a.q); }

        /// <summary>The angles that Euler turns back into this rotation, each in [0, 360).</summary>
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * new Vector3(1, 0, 0);
                return new Vector3(Wrap(MathF.Asin(Mathf.Clamp(-f.y, -1, 1))), Wrap(MathF.Atan2(f.x, f.z)), Wrap(MathF.Atan2(r.y, u.y)));
            }
        }

        static float Wrap(float radians) { return (radians / Rad + 360f) % 360f; }
    }

    public struct Matrix4x4
    {
        N.Matrix4x4 m;

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Matrix4x4 r;
            r.m = N.Matrix4x4.CreateScale(s) * N.Matrix4x4.CreateFromQuaternion(q.q) * N.Matrix4x4.CreateTranslation(pos);
            return r;
        }

        public Vector3 MultiplyPoint(Vector3 point) { return N.Vector3.Transform(point, m); }
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) { return MathF.Pow(f, p); }
        public static float Sqrt(float f) { return MathF.Sqrt(f); }
        /// <summary>
        /// Math.Clamp throws ArgumentException when min is greater than max. Unity's Mathf.Clamp
        /// never throws in that case.
        /// </summary>
        public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
        public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Random
    {
        internal static System.Random source = new System.Random();

        /// <summary>
        /// NextDouble gives [0, 1), never 1, while Unity's Random.value can also return 1.
        /// </summary>
        public static float value { get { return (float)source.NextDouble(); } }
    }

    /// <summary>
    /// deltaTime is fixed at 0.02 here even in Update, where Unity gives the measured frame time.
    /// </summary>
    public static class Time
    {
        /// <summary>One fixed step: every frame is one.</summary>
        public static float deltaTime { get { return 0.02f; } }
    }
}
