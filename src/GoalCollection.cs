/*
 * A Unity asset holding goal configs, created from the Configs/Goals/Collection menu.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GarbeRix
{
    [CreateAssetMenu(menuName = "Configs/Goals/Collection")]
    public class GoalCollection : ScriptableObject
    {
        public List<GoalConfig> Goals = new List<GoalConfig>();
    }
}
