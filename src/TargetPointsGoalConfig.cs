/*
 * Goal config asset holding the points a frog must reach to finish.
 */
using UnityEngine;

namespace GarbeRix
{
    [CreateAssetMenu(menuName = "Configs/Goals/Target Points")]
    public class TargetPointsGoalConfig : GoalConfig
    {
        public int Amount;
    }
}
