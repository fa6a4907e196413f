/*
 * Tunable tongue speeds, reach and blocked time-out, kept as serialized fields.
 */
using System;

namespace GarbeRix
{
    [Serializable]
    public class TongueData
    {
        public float Speed = 10;
        public float ReturningSpeed = 10;
        public float MaxDistance = 8;
        public float TimeOut = 1;
    }
}
