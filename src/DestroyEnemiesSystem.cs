/*
 * Each update removes every enemy whose state is Dead or TimesUp through EnemyManager.KillEnemy,
 * reusing one list cleared at the start.
 */
using System.Collections.Generic;

namespace GarbeRix
{
  public class DestroyEnemiesSystem : IUpdatable
  {
    private readonly EnemyManager _enemyManager;
    private readonly List<Enemy> _toDestroy = new List<Enemy>();

    public DestroyEnemiesSystem(EnemyManager enemyManager)
    {
      _enemyManager = enemyManager;
    }

    public void UpdateTime(float delta)
    {
      _toDestroy.Clear();
      foreach (var enemy in _enemyManager.Enemies)
      {
        if (enemy.State == EnemyState.Dead || enemy.State == EnemyState.TimesUp)
        {
          _toDestroy.Add(enemy);
        }
      }

      // Enemies are gathered before any is killed, so KillEnemy never runs while Enemies is being
      // enumerated.
      foreach (var enemy in _toDestroy)
      {
        _enemyManager.KillEnemy(enemy);
      }
    }
  }
}
