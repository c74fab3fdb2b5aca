// A plain stand-in for part of the Unity engine, which can't run here: vectors, whose == is
// approximate as in Unity.
using System;
using System.Globalization;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    /// <summary>
    /// Unlike Unity's Vector2, this one defines no approximate == operator, so two Vector2 values
    /// can't be compared with == here; code converts to Vector3 when it needs that.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public Vector2 normalized => ((Vector3)this).normalized;

        public static float Dot(Vector2 first, Vector2 second) => first.x * second.x + first.y * second.y;

        public static implicit operator Vector3(Vector2 vector) => new Vector3(vector.x, vector.y, 0);

        public static implicit operator Vector2(Vector3 vector) => new Vector2(vector.x, vector.y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public Vector3 normalized
        {
            get
            {
                float magnitude = (float)Math.Sqrt(x * x + y * y + z * z);
                return magnitude > 1e-5f ? this / magnitude : zero;
            }
        }

        public static float Dot(Vector3 first, Vector3 second) => first.x * second.x + first.y * second.y + first.z * second.z;

        public static Vector3 Lerp(Vector3 from, Vector3 to, float t) => from + (to - from) * Mathf.Clamp01(t);

        public static Vector3 operator +(Vector3 first, Vector3 second) => new Vector3(first.x + second.x, first.y + second.y, first.z + second.z);
        public static Vector3 operator -(Vector3 first, Vector3 second) => new Vector3(first.x - second.x, first.y - second.y, first.z - second.z);
        public static Vector3 operator *(Vector3 vector, float factor) => new Vector3(vector.x * factor, vector.y * factor, vector.z * factor);
        public static Vector3 operator /(Vector3 vector, float divisor) => new Vector3(vector.x / divisor, vector.y / divisor, vector.z / divisor);

        /// <summary>
        /// Equal when the difference is shorter than 1e-5.
        /// </summary>
        public static bool operator ==(Vector3 first, Vector3 second)
        {
            var difference = first - second;
            return Dot(difference, difference) < 1e-10f;
        }

        public static bool operator !=(Vector3 first, Vector3 second) => !(first == second);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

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

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>
        /// Rotates about z, then x, then y, as Unity does.
        /// </summary>
        public static Quaternion Euler(Vector3 euler) => System.Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad);

        static float Dot(Quaternion first, Quaternion second) => first.x * second.x + first.y * second.y + first.z * second.z + first.w * second.w;

        public static float Angle(Quaternion first, Quaternion second)
        {
            float dot = Math.Min(Math.Abs(Dot(first, second)), 1f);
            return first == second ? 0f : 2f * Mathf.Acos(dot) * Mathf.Rad2Deg;
        }

        public static Quaternion Lerp(Quaternion from, Quaternion to, float t) => System.Numerics.Quaternion.Lerp(from, to, Mathf.Clamp01(t));

        public static Quaternion Slerp(Quaternion from, Quaternion to, float t) => System.Numerics.Quaternion.Slerp(from, to, Mathf.Clamp01(t));

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var rotated = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(point.x, point.y, point.z), rotation);
            return new Vector3(rotated.X, rotated.Y, rotated.Z);
        }

        public static bool operator ==(Quaternion first, Quaternion second) => Dot(first, second) > 1f - 1e-6f;

        public static bool operator !=(Quaternion first, Quaternion second) => !(first == second);

        public static implicit operator System.Numerics.Quaternion(Quaternion rotation) => new System.Numerics.Quaternion(rotation.x, rotation.y, rotation.z, rotation.w);

        public static implicit operator Quaternion(System.Numerics.Quaternion rotation) => new Quaternion(rotation.X, rotation.Y, rotation.Z, rotation.W);
    }
#pragma warning restore CS0660, CS0661
}
