/*
 * Sets how many rounds the Wild West goal lasts, defaulting to one.
 */
using UnityEngine;

namespace GarbeRix
{
    [CreateAssetMenu(menuName = "Configs/Goals/Wild West")]
    public class WildWestGoalConfig : GoalConfig
    {
        public int Rounds = 1;
    }
}
