/*
 * Base asset type for goal settings; GoalFactory chooses the goal from its subtype.
 */
using UnityEngine;

namespace GarbeRix
{
    public abstract class GoalConfig : ScriptableObject
    {
    }
}
