/*
 * Shows the points target of a goal config; Set needs a TargetPointsGoalConfig and throws on any
 * other type.
 */
using TMPro;
using UnityEngine;

namespace GarbeRix
{
    public class TargetPointUIView : GoalUIView
    {
        public TextMeshProUGUI Amount;

        public override void Set(GoalConfig config)
        {
            Amount.text = $" {((TargetPointsGoalConfig) config).Amount}";
        }
    }
}
