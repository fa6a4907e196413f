/*
 * Goal that finishes as soon as any frog's points reach the configured amount, checked through
 * each frog's PointsChanged event subscribed in the constructor. Init, UpdateTime and TearDown do
 * nothing. MaxAmount gives the highest score among the frogs.
 */
using System.Linq;

namespace GarbeRix
{
    public class TargetPointsGoal : Goal
    {
        private readonly Game _game;
        private readonly TargetPointsGoalConfig _targetPointsGoalConfig;

        public TargetPointsGoal(TargetPointsGoalConfig targetPointsGoalConfig, Game game)
        {
            _targetPointsGoalConfig = targetPointsGoalConfig;
            _game = game;
            foreach (var frog in game.Frogs)
            {
                frog.PointsChanged += OnPointsChanged;
            }
        }

        public int MaxAmount => _game.Frogs.Max(x => x.Points);

        private void OnPointsChanged(Frog frog, int amount)
        {
            // Reaching exactly the amount counts, e.g. 10 of 10.
            if (frog.Points >= _targetPointsGoalConfig.Amount)
            {
                InvokeFinished();
            }
        }

        public override void Init()
        {
        }

        public override void UpdateTime(float delta)
        {
        }

        public override void TearDown()
        {
        }
    }
}
