/*
 * Lists the enemy states: alive, dead, times up, or grabbed.
 */
namespace GarbeRix
{
    public enum EnemyState
    {
        Alive,
        Dead,
        TimesUp,
        Grabbed
    }
}
