/*
 * Holds the points that place a tongue's line and tests a point against them.
 */
using System;
using UnityEngine;

namespace GarbeRix
{
    [Serializable]
    public class TongueLine
    {
        public Vector2 Center;
        public Vector2 RenderCenter;
        public Vector2 Left = new Vector2(-1, 0);
        public float Radius = 1;
        public Vector2 Right = new Vector2(1, 0);

        public bool CheckInArc(Vector2 point)
        {
            var difCenter = point - Center;
            var difLeft = Left - Center;
            var difRight = Right - Center;

            // t is the in-circle determinant of Left, Right and point, taken relative to Center;
            // with the defaults Center (0,0), Left (-1,0) and Right (1,0), t3 is 0 and t1 is 2
            // times point.y, so only points above Center pass.
            var t1 = (difLeft.sqrMagnitude * (difRight.x * difCenter.y - difRight.y * difCenter.x) -
                      difRight.sqrMagnitude * (difLeft.x * difCenter.y - difLeft.y * difCenter.x));

            var t3 = (difCenter.sqrMagnitude * (difLeft.x * difRight.y - difLeft.y * difRight.x));

            var t = t1 + t3;
            return t > 0;
        }
    }
}
