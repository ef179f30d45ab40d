// Stand-in for the Unity engine, not the engine itself: vectors, rotations and colours in the
// engine's conventions (Euler angles applied z, then x, then y; angles in degrees), with the
// arithmetic handed to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public float magnitude => ((N.Vector3)this).Length();
        public float sqrMagnitude => ((N.Vector3)this).LengthSquared();
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => N.Vector3.Add(a, b);
        public static Vector3 operator -(Vector3 a, Vector3 b) => N.Vector3.Subtract(a, b);
        public static Vector3 operator -(Vector3 a) => -(N.Vector3)a;
        public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;
        public static Vector3 operator *(float d, Vector3 a) => (N.Vector3)a * d;
        public static Vector3 operator /(Vector3 a, float d) => (N.Vector3)a / d;
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => ((N.Vector3)this).GetHashCode();
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";

        public static float Dot(Vector3 a, Vector3 b) => N.Vector3.Dot(a, b);
        public static Vector3 Cross(Vector3 a, Vector3 b) => N.Vector3.Cross(a, b);
        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta || distance == 0 ? target : current + toTarget / distance * maxDistanceDelta;
        }

        public static Vector3 ClampMagnitude(Vector3 vector, float maxLength) =>
            vector.sqrMagnitude > maxLength * maxLength ? vector.normalized * maxLength : vector;

        // Turns the direction of a toward b by the fraction t of the angle between them and
        // interpolates the length; a zero vector keeps the other's direction.
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            float lengthA = a.magnitude, lengthB = b.magnitude;
            if (lengthA < 1e-5f || lengthB < 1e-5f) return a + (b - a) * t;
            Vector3 from = a / lengthA, to = b / lengthB;
            float angle = MathF.Acos(Mathf.Clamp(Dot(from, to), -1, 1));
            Vector3 axis = Cross(from, to);
            if (axis.sqrMagnitude < 1e-10f) axis = Math.Abs(from.y) < 0.99f ? Cross(from, up) : Cross(from, forward);
            Vector3 direction = N.Vector3.Transform(from, N.Quaternion.CreateFromAxisAngle(axis.normalized, angle * t));
            return direction * (lengthA + (lengthB - lengthA) * t);
        }
    }

    public struct Quaternion
    {
        private N.Quaternion q;
        private Quaternion(N.Quaternion q) { this.q = q; }

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
        public static Quaternion Inverse(Quaternion rotation) => new Quaternion(N.Quaternion.Inverse(rotation.q));

        // The rotation whose forward (z) axis points along forward and whose up axis lies toward up.
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            // A zero forward gives a half turn about x here, since every row of the matrix is then
            // zero; Unity logs a message and returns the identity instead.
            Vector3 z = forward.normalized, x = Cross(up, z);
            if (x.sqrMagnitude < 1e-10f) x = Cross(Vector3.forward, z);
            x = x.normalized;
            Vector3 y = Vector3.Cross(z, x);
            var rows = new N.Matrix4x4(x.x, x.y, x.z, 0, y.x, y.y, y.z, 0, z.x, z.y, z.z, 0, 0, 0, 0, 1);
            return new Quaternion(N.Quaternion.Normalize(N.Quaternion.CreateFromRotationMatrix(rows)));
        }
        public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
        private static Vector3 Cross(Vector3 a, Vector3 b) => Vector3.Cross(a, b);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation.q);

        // Angles read back in the engine's order, each within 0-360.
        public Vector3 eulerAngles
        {
            get
            {
                float sinX = Mathf.Clamp(-2 * (q.Y * q.Z - q.W * q.X), -1, 1);
                float x = MathF.Asin(sinX);
                float y, z;
                if (Math.Abs(sinX) < 0.9999f)
                {
                    y = MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
                    z = MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
                }
                else
                {
                    y = MathF.Atan2(-2 * (q.X * q.Z - q.W * q.Y), 1 - 2 * (q.Y * q.Y + q.Z * q.Z));
                    z = 0;
                }
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
        }
        private static float Degrees(float radians) => ((radians * Mathf.Rad2Deg) % 360 + 360) % 360;
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1);
        public static Color yellow => new Color(1, 0.92156863f, 0.015686275f);

        // Compared as the engine compares colours: equal within a tiny distance.
        public static bool operator ==(Color x, Color y) =>
            (x.r - y.r) * (x.r - y.r) + (x.g - y.g) * (x.g - y.g) + (x.b - y.b) * (x.b - y.b) + (x.a - y.a) * (x.a - y.a) < 1e-10f;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object other) => other is Color c && this == c;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
        public override string ToString() => $"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})";
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }
}
