/*
 * Lists who owns something: nobody, the player, or the AI.
 */
namespace GarbeRix
{
    public enum Owner
    {
        None,
        Player,
        AI
    }
}
