/*
 * Moving enemy with no members of its own; only its type sets it apart.
 */
namespace GarbeRix
{
  public class Bee : MovingEnemy
  {
  }
}
