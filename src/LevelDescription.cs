using System;

namespace GarbeRix
{
    /// <summary>
    /// One practice level: the AI frog's skin id and difficulty, the arena and the goal.
    /// </summary>
    [Serializable]
    public class LevelDescription
    {
        public string Frog2Skin;
        public int AIDifficulty;
        public int ArenaId;
        public GoalConfig Goal;
    }
}
