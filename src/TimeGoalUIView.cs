/*
 * Shows a time goal's limit as whole seconds, e.g. 45.9 becomes " 45s".
 */
using TMPro;
using UnityEngine;

namespace GarbeRix
{
    public class TimeGoalUIView : GoalUIView
    {
        public TextMeshProUGUI Amount;

        public override void Set(GoalConfig config)
        {
            Amount.text = $" {(int)((TimeGoalConfig) config).Time}s";
        }
    }
}
