/*
 * Turns a goal config into a Goal by matching the config's concrete type. The time goal is given
 * the game UI, while the target-points and wild-west goals are given the game passed to the
 * constructor.
 */
using System;

namespace GarbeRix
{
    public class GoalFactory
    {
        private readonly AssetCollection _assetCollection;
        private readonly Game _game;

        public GoalFactory(AssetCollection assetCollection, Game game)
        {
            _assetCollection = assetCollection;
            _game = game;
        }

        public Goal Create(GoalConfig config)
        {
            switch (config)
            {
                case TimeGoalConfig timeGoalConfig:
                    return new TimeGoal(_assetCollection.UI.GameUI, timeGoalConfig);
                case TargetPointsGoalConfig targetPointsGoalConfig:
                    return new TargetPointsGoal(targetPointsGoalConfig, _game);
                case WildWestGoalConfig wildWestGoalConfig:
                    return new WildWestGoal(wildWestGoalConfig, _game);
                default:
                    // Any other config subtype throws here, and so does null, because type
                    // patterns never match null.
                    throw new ArgumentOutOfRangeException(nameof(config), config, null);
            }
        }
    }
}
