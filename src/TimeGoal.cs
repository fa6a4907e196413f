/*
 * Goal that finishes after a fixed time: UpdateTime accumulates elapsed time, calls InvokeFinished
 * once the limit is passed and otherwise raises Changed for listeners. Init resets the clock, and
 * TearDown releases the timer animation.
 */
using System;

namespace GarbeRix
{
    public class TimeGoal : Goal
    {
        private readonly TimerAnimation _timerAnimation;

        public TimeGoal(GameUI gameUI, TimeGoalConfig timeGoalConfig)
        {
            TimeLimit = timeGoalConfig.Time;
            _timerAnimation = new TimerAnimation(gameUI.TimerTransform, this);
        }

        public float TimeLimit { get; }
        public float TimeSinceStart { get; private set; }

        public float TimeLeft => TimeLimit - TimeSinceStart;

        public float NormalizedTime => TimeSinceStart / TimeLimit;

        public event Action<TimeGoal> Changed;

        public override void Init()
        {
            TimeSinceStart = 0;
        }

        public override void UpdateTime(float delta)
        {
            TimeSinceStart += delta;

            // Strictly greater, so with a 30 s limit Changed still fires at exactly 30 and
            // finishing starts on the first update past it.
            if (TimeSinceStart > TimeLimit)
            {
                InvokeFinished();
            }
            else
            {
                Changed?.Invoke(this);
            }
        }

        public override void TearDown()
        {
            _timerAnimation.TearDown();
        }
    }
}
