// Stand-in for the math types of the XNA Framework 4.0 (Microsoft.Xna.Framework), which can't be
// had here. Only the members that the viewer calls; they compute for real, with XNA's conventions:
// row vectors (v' = v * M), translation in M41..M43, right-handed matrices.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework
{
    [Serializable]
    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float value) : this(value, value, value) { }
        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        public static Vector3 Zero { get { return new Vector3(0); } }
        public static Vector3 One { get { return new Vector3(1); } }
        public static Vector3 Up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 UnitX { get { return new Vector3(1, 0, 0); } }
        public static Vector3 UnitY { get { return new Vector3(0, 1, 0); } }
        public static Vector3 UnitZ { get { return new Vector3(0, 0, 1); } }

        public float Length() { return (float)Math.Sqrt(LengthSquared()); }
        public float LengthSquared() { return X * X + Y * Y + Z * Z; }

        public static Vector3 Normalize(Vector3 v) { return v / v.Length(); }
        public static float Dot(Vector3 a, Vector3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).Length(); }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static Vector3 Transform(Vector3 v, Matrix m)
        {
            return new Vector3(v.X * m.M11 + v.Y * m.M21 + v.Z * m.M31 + m.M41,
                v.X * m.M12 + v.Y * m.M22 + v.Z * m.M32 + m.M42,
                v.X * m.M13 + v.Y * m.M23 + v.Z * m.M33 + m.M43);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector3 operator *(Vector3 v, float s) { return new Vector3(v.X * s, v.Y * s, v.Z * s); }
        public static Vector3 operator /(Vector3 v, float s) { return new Vector3(v.X / s, v.Y / s, v.Z / s); }

        public override string ToString() { return "{X:" + X + " Y:" + Y + " Z:" + Z + "}"; }
    }

    public struct Quaternion
    {
        public float X, Y, Z, W;

        public Quaternion(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }

        /// <summary>Roll about Z, then pitch about X, then yaw about Y.</summary>
        public static Quaternion CreateFromYawPitchRoll(float yaw, float pitch, float roll)
        {
            double sy = Math.Sin(yaw / 2), cy = Math.Cos(yaw / 2);
            double sp = Math.Sin(pitch / 2), cp = Math.Cos(pitch / 2);
            double sr = Math.Sin(roll / 2), cr = Math.Cos(roll / 2);
            return new Quaternion((float)(cy * sp * cr + sy * cp * sr), (float)(sy * cp * cr - cy * sp * sr),
                (float)(cy * cp * sr - sy * sp * cr), (float)(cy * cp * cr + sy * sp * sr));
        }
    }

    [Serializable]
    public struct Matrix
    {
        public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

        public Matrix(float m11, float m12, float m13, float m14, float m21, float m22, float m23, float m24,
            float m31, float m32, float m33, float m34, float m41, float m42, float m43, float m44)
        {
            M11 = m11; M12 = m12; M13 = m13; M14 = m14; M21 = m21; M22 = m22; M23 = m23; M24 = m24;
            M31 = m31; M32 = m32; M33 = m33; M34 = m34; M41 = m41; M42 = m42; M43 = m43; M44 = m44;
        }

        public static Matrix Identity { get { return CreateScale(Vector3.One); } }

        public Vector3 Translation { get { return new Vector3(M41, M42, M43); } }

        public static Matrix CreateTranslation(Vector3 t)
        {
            return new Matrix(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, t.X, t.Y, t.Z, 1);
        }

        public static Matrix CreateScale(Vector3 s)
        {
            return new Matrix(s.X, 0, 0, 0, 0, s.Y, 0, 0, 0, 0, s.Z, 0, 0, 0, 0, 1);
        }

        public static Matrix CreateFromQuaternion(Quaternion q)
        {
            float xx = q.X * q.X, yy = q.Y * q.Y, zz = q.Z * q.Z;
            float xy = q.X * q.Y, xz = q.X * q.Z, yz = q.Y * q.Z, xw = q.X * q.W, yw = q.Y * q.W, zw = q.Z * q.W;
            return new Matrix(1 - 2 * (yy + zz), 2 * (xy + zw), 2 * (xz - yw), 0,
                2 * (xy - zw), 1 - 2 * (xx + zz), 2 * (yz + xw), 0,
                2 * (xz + yw), 2 * (yz - xw), 1 - 2 * (xx + yy), 0,
                0, 0, 0, 1);
        }

        public static Matrix CreateFromYawPitchRoll(float yaw, float pitch, float roll)
        {
            return CreateFromQuaternion(Quaternion.CreateFromYawPitchRoll(yaw, pitch, roll));
        }

        public static Matrix CreateFromAxisAngle(Vector3 axis, float angle)
        {
            // The axis is normalized here, so any non-zero length works and a zero axis gives NaN;
            // XNA's CreateFromAxisAngle expects a unit axis and does not normalize it.
            Vector3 v = Vector3.Normalize(axis) * (float)Math.Sin(angle / 2);
            return CreateFromQuaternion(new Quaternion(v.X, v.Y, v.Z, (float)Math.Cos(angle / 2)));
        }

        public static Matrix CreateLookAt(Vector3 eye, Vector3 target, Vector3 up)
        {
            Vector3 z = Vector3.Normalize(eye - target);
            Vector3 x = Vector3.Normalize(Vector3.Cross(up, z));
            Vector3 y = Vector3.Cross(z, x);
            return new Matrix(x.X, y.X, z.X, 0, x.Y, y.Y, z.Y, 0, x.Z, y.Z, z.Z, 0,
                -Vector3.Dot(x, eye), -Vector3.Dot(y, eye), -Vector3.Dot(z, eye), 1);
        }

        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float near, float far)
        {
            // No arguments are checked here; XNA throws ArgumentException for a field of view
            // outside 0 to pi, a near or far plane that is not positive, or a near plane not below
            // the far one.
            float yScale = (float)(1 / Math.Tan(fieldOfView / 2));
            return new Matrix(yScale / aspectRatio, 0, 0, 0, 0, yScale, 0, 0,
                0, 0, far / (near - far), -1, 0, 0, near * far / (near - far), 0);
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            float[] x = a.ToArray(), y = b.ToArray(), r = new float[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i * 4 + j] += x[i * 4 + k] * y[k * 4 + j];
            return new Matrix(r[0], r[1], r[2], r[3], r[4], r[5], r[6], r[7],
                r[8], r[9], r[10], r[11], r[12], r[13], r[14], r[15]);
        }

        float[] ToArray()
        {
            return new float[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
        }
    }

    public static class MathHelper
    {
        public const float Pi = (float)Math.PI;
        public const float PiOver4 = Pi / 4;

        public static float ToDegrees(float radians) { return radians * 180 / Pi; }
        public static float ToRadians(float degrees) { return degrees * Pi / 180; }
    }

    [Serializable]
    public struct Color
    {
        public byte R, G, B, A;

        public Color(int r, int g, int b) : this(r, g, b, 255) { }

        public Color(int r, int g, int b, int a)
        {
            R = (byte)Math.Max(0, Math.Min(255, r));
            G = (byte)Math.Max(0, Math.Min(255, g));
            B = (byte)Math.Max(0, Math.Min(255, b));
            A = (byte)Math.Max(0, Math.Min(255, a));
        }
    }

    [Serializable]
    public struct BoundingSphere
    {
        public Vector3 Center;
        public float Radius;

        public BoundingSphere(Vector3 center, float radius) { Center = center; Radius = radius; }

        /// <summary>Centred on the points' bounding box; not the smallest sphere, but holds them all.</summary>
        public static BoundingSphere CreateFromPoints(IEnumerable<Vector3> points)
        {
            // An empty sequence leaves min and max at the float extremes, whose sum is 0, so the
            // result is a zero-radius sphere at the origin; XNA throws ArgumentException when
            // there are no points.
            Vector3 min = new Vector3(float.MaxValue), max = new Vector3(float.MinValue);
            foreach (Vector3 p in points)
            {
                min = new Vector3(Math.Min(min.X, p.X), Math.Min(min.Y, p.Y), Math.Min(min.Z, p.Z));
                max = new Vector3(Math.Max(max.X, p.X), Math.Max(max.Y, p.Y), Math.Max(max.Z, p.Z));
            }
            Vector3 center = (min + max) / 2;
            float radius = 0;
            foreach (Vector3 p in points)
                radius = Math.Max(radius, Vector3.Distance(center, p));
            return new BoundingSphere(center, radius);
        }

        public static BoundingSphere CreateMerged(BoundingSphere a, BoundingSphere b)
        {
            float distance = Vector3.Distance(a.Center, b.Center);
            if (distance + b.Radius <= a.Radius) return a;
            if (distance + a.Radius <= b.Radius) return b;
            float radius = (distance + a.Radius + b.Radius) / 2;
            return new BoundingSphere(a.Center + (b.Center - a.Center) * ((radius - a.Radius) / distance), radius);
        }

        public BoundingSphere Transform(Matrix m)
        {
            float scale = Math.Max(m.M11 * m.M11 + m.M12 * m.M12 + m.M13 * m.M13,
                Math.Max(m.M21 * m.M21 + m.M22 * m.M22 + m.M23 * m.M23, m.M31 * m.M31 + m.M32 * m.M32 + m.M33 * m.M33));
            return new BoundingSphere(Vector3.Transform(Center, m), Radius * (float)Math.Sqrt(scale));
        }
    }

    public class GameTime
    {
        public GameTime(TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            TotalGameTime = totalGameTime;
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan TotalGameTime { get; private set; }
        public TimeSpan ElapsedGameTime { get; private set; }
    }
}
