using UnityEngine;

namespace GarbeRix
{
    /// <summary>
    /// Shows the settings of one kind of goal on the PvP screen.
    /// </summary>
    public abstract class GoalUIView : MonoBehaviour
    {
        public abstract void Set(GoalConfig config);
    }
}
