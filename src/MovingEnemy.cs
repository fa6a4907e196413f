using DG.Tweening;

namespace GarbeRix
{
    /// <summary>
    /// Flies along a route and lives until the route ends, so the lifetime count-down does not
    /// apply while it is alive.
    /// </summary>
    public class MovingEnemy : Enemy
    {
        public float Speed;

        public override void UpdateTime(float deltaTime)
        {
            if (State != EnemyState.Alive)
            {
                base.UpdateTime(deltaTime);
            }
        }

        protected override void OnGrabbed()
        {
            transform.DOKill();
        }
    }
}
