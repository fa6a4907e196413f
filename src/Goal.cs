using System;

namespace GarbeRix
{
    /// <summary>
    /// The end rule of a match; raises Reached when it is met.
    /// </summary>
    public abstract class Goal : IInitializable, IUpdatable, ITearDown
    {
        public event Action<Goal> Reached;

        public abstract void Init();

        public abstract void UpdateTime(float delta);

        public abstract void TearDown();

        protected void InvokeFinished()
        {
            Reached?.Invoke(this);
        }
    }
}
