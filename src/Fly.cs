namespace GarbeRix
{
    /// <summary>
    /// Adds no behaviour of its own. The type exists so EnemyManager can sort moving enemies into
    /// Flies.
    /// </summary>
    public class Fly : MovingEnemy
    {
    }
}
