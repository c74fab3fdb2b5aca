using UnityEngine;

namespace Framework.Runtime
{
    public static class MathExtension
    {
        /// <summary>
        /// True when the directions differ by at most tolerance in dot product; 0 requires
        /// parallel, 1 accepts up to 90 degrees.
        /// </summary>
        public static bool DotTest(this Vector3 thisVector, Vector3 otherVector, float tolerance) => Mathf.Abs(1 - Vector3.Dot(thisVector.normalized, otherVector.normalized)) <= tolerance;
        public static bool DotTest(this Vector2 thisVector, Vector2 otherVector, float tolerance) => Mathf.Abs(1 - Vector2.Dot(thisVector.normalized, otherVector.normalized)) <= tolerance;

        public static float DotHalfAngle(this Vector3 thisVector, Vector3 otherVector)
        {
            // Floating-point error can push the dot product slightly outside -1 to 1, so it is
            // clamped before Acos, which would return NaN there.
            return Mathf.Acos(Mathf.Clamp(Vector3.Dot(thisVector.normalized, otherVector.normalized), -1f, 1f)) * Mathf.Rad2Deg;
        }

        public static Quaternion RotateTowards(this Quaternion thisRotation, Quaternion otherRotation, float maxDegreesDelta)
        {
            var _angle = Quaternion.Angle(thisRotation, otherRotation);

            if (_angle > maxDegreesDelta)
            {
                // Example: 90 degrees apart with a 30-degree step slerps a third of the way.
                var _t = maxDegreesDelta / _angle;

                return Quaternion.Slerp(thisRotation, otherRotation, _t);
            }

            return otherRotation;
        }

        /// <summary>
        /// Strict less-than, so a difference exactly equal to tolerance counts as unequal.
        /// </summary>
        public static bool IsApproximatelyEqual(this float first, float second, float tolerance = 0.0001f) => Mathf.Abs(first - second) < tolerance;

        /// <summary>
        /// Converts the float value from Degrees to Radiants.
        /// </summary>
        public static float ToRadiants(this float degrees)
        {
            return degrees * Mathf.Deg2Rad;
        }

        /// <summary>
        /// Converts the float value from Radiants to Degrees.
        /// </summary>
        public static float ToDegrees(this float radiants)
        {
            return radiants * Mathf.Rad2Deg;
        }
    }
}
