/*
 * Goal config asset holding the time limit, in seconds as the UI shows it.
 */
using System;
using UnityEngine;

namespace GarbeRix
{
    [Serializable, CreateAssetMenu(menuName = "Configs/Goals/Time")]
    public class TimeGoalConfig : GoalConfig
    {
        public float Time;
    }
}
