using UnityEngine;

namespace GarbeRix
{
    public class WildWestGoal : Goal
    {
        private readonly Game _game;
        private readonly WildWestGoalConfig _wildWestGoalConfig;

        public WildWestGoal(WildWestGoalConfig wildWestGoalConfig, Game game)
        {
            _wildWestGoalConfig = wildWestGoalConfig;
            _game = game;
            // Read once here, so later config edits do not change this instance.
            RoundsLeft = TotalRounds;
        }

        public int TotalRounds => _wildWestGoalConfig.Rounds;

        /// <summary>
        /// Each points change uses one round.
        /// </summary>
        public int RoundsLeft { get; private set; }

        /// <summary>
        /// Subscribes to frogs present at Init only; frogs added later are not watched.
        /// </summary>
        public override void Init()
        {
            foreach (var frog in _game.Frogs)
            {
                frog.PointsChanged += OnPointsChanged;
            }
        }

        /// <summary>
        /// Any score change by any frog uses a round; the goal is reached when none is left.
        /// </summary>
        private void OnPointsChanged(Frog frog, int points)
        {
            RoundsLeft--;
            if (RoundsLeft <= 0)
            {
                InvokeFinished();
            }
        }

        public override void UpdateTime(float delta)
        {
        }

        /// <summary>
        /// Unsubscribes from the current frog list; a frog removed before this stays subscribed.
        /// </summary>
        public override void TearDown()
        {
            foreach (var frog in _game.Frogs)
            {
                frog.PointsChanged -= OnPointsChanged;
            }
        }
    }
}
