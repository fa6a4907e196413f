using UnityEngine;

namespace GarbeRix
{
    public static class TongueShooter
    {
        /// <summary>
        /// The resting tip, in the frog's space, on the tongue-line circle along the line from
        /// RenderCenter toward the world point, so a shot passes through the point. None when the
        /// point is outside the arc.
        /// </summary>
        public static Vector2? FindStartPosition(Frog frog, Vector2 worldPoint)
        {
            var line = frog.Tongue.TongueLine;
            Vector2 localPoint = frog.transform.InverseTransformPoint(worldPoint);
            if (!line.CheckInArc(localPoint))
            {
                return null;
            }

            var direction = (localPoint - line.RenderCenter).normalized;
            var fromCenter = line.RenderCenter - line.Center;
            // Solves |fromCenter + t * direction| = Radius for the far root.
            var b = Vector2.Dot(fromCenter, direction);
            var discriminant = b * b - (fromCenter.sqrMagnitude - line.Radius * line.Radius);
            if (discriminant < 0)
            {
                return null;
            }

            var t = -b + Mathf.Sqrt(discriminant);
            if (t <= 0)
            {
                return null;
            }

            return line.RenderCenter + direction * t;
        }

        /// <summary>
        /// The world point where the two shooting tongues cross, each taken from its shot's start
        /// to its current position, or none.
        /// </summary>
        public static Vector2? IntersectionTongue(Frog frog, Frog other)
        {
            Vector2 start = frog.transform.TransformPoint(frog.Tongue.CurrentShotStartTonguePosition);
            Vector2 end = frog.transform.TransformPoint(frog.Tongue.CurrentPosition);
            Vector2 otherStart = other.transform.TransformPoint(other.Tongue.CurrentShotStartTonguePosition);
            Vector2 otherEnd = other.transform.TransformPoint(other.Tongue.CurrentPosition);

            var r = end - start;
            var s = otherEnd - otherStart;
            var denominator = Cross(r, s);
            if (Mathf.Abs(denominator) < 1e-6f)
            {
                return null;
            }

            var between = otherStart - start;
            var t = Cross(between, s) / denominator;
            var u = Cross(between, r) / denominator;
            if (t < 0 || t > 1 || u < 0 || u > 1)
            {
                return null;
            }

            return start + r * t;
        }

        private static float Cross(Vector2 a, Vector2 b)
        {
            return a.x * b.y - a.y * b.x;
        }
    }
}
