using System;

namespace GarbeRix
{
    /// <summary>
    /// Everything one match is started with.
    /// </summary>
    [Serializable]
    public class GameConfig
    {
        public GameMode Mode;
        public FrogConfig[] Frogs = new FrogConfig[0];
        public int ArenaId;
        public GoalConfig Goal;
        public int CurrentLevel;
    }
}
