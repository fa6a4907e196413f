/*
 * Shows a config's Rounds with an s suffix; the cast requires a WildWestGoalConfig.
 */
using TMPro;

namespace GarbeRix
{
    public class WildWestGoalUI : GoalUIView
    {
        public TextMeshProUGUI Amount;

        public override void Set(GoalConfig config)
        {
            Amount.text = $" {((WildWestGoalConfig)config).Rounds:F0}s";
        }
    }
}
