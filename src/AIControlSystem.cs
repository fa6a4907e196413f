/*
 * Drives the frogs whose config owner is AI. Each update, once a frog's difficulty reaction time
 * has passed since its last shot and its tongue is free, it picks a random enemy and checks that
 * the enemy shows inside the difficulty's allowed viewport region. It then asks TongueShooter for
 * a start position and fires. Init must run first so AI frogs get their difficulty tongue data,
 * and the shared clock _currentTime and the per-frog last-shot table decide when each frog may try
 * again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GarbeRix
{
  public class AIControlSystem : IUpdatable, IInitializable
  {
    private readonly Camera _camera;
    private readonly Frog[] _frogs;
    /// <summary>
    /// Time of each AI frog's last shot on the _currentTime clock; a frog missing from it counts as
    /// having shot at 0, so its first shot waits one reaction time.
    /// </summary>
    private readonly Dictionary<Frog, float> _lastShootingTime = new Dictionary<Frog, float>();

    private readonly EnemyManager _enemyManager;

    private float _currentTime;

    public AIControlSystem(Frog[] frogs, Camera camera, EnemyManager enemyManager)
    {
      _frogs = frogs;
      _camera = camera;
      _enemyManager = enemyManager;
    }

    public void Init()
    {
      _currentTime = 0;
      foreach (var frog in _frogs)
      {
        if (frog.FrogConfig.Owner == Owner.AI)
        {
          frog.Tongue.Data = frog.FrogConfig.Difficulty.TongueData;
        }
      }
    }

    public void UpdateTime(float delta)
    {
      _currentTime += delta;

      foreach (var frog in _frogs)
      {
        if (frog.FrogConfig.Owner != Owner.AI || frog.Tongue.IsBlocked) continue;

        if (!_lastShootingTime.TryGetValue(frog, out var lastShootingTime))
        {
          _lastShootingTime[frog] = 0;
        }

        // Example: ReactionTime 1.5 and a last shot at 4.0 allow the next try once _currentTime
        // reaches 5.5.
        if (_currentTime >= lastShootingTime + frog.FrogConfig.Difficulty.ReactionTime && !frog.Tongue.IsShooting &&
            !frog.Tongue.IsBlocked)
        {
          var enemy = FindEnemy(frog);

          if (enemy == null || !enemy.gameObject.activeInHierarchy) continue;

          var worldTarget = enemy.transform.position;

          if (!frog.FrogConfig.Difficulty.PossibleViewPort.Contains(_camera.WorldToViewportPoint(worldTarget))) continue;

          // When no start position is found the last-shot time stays unchanged, so the frog tries
          // again next update with a freshly chosen enemy.
          var target = TongueShooter.FindStartPosition(frog, worldTarget);

          if (target.HasValue)
          {
            frog.Tongue.StartTongue = target.Value;
            _lastShootingTime[frog] = _currentTime;
            frog.Select(true);
            frog.Shoot();
          }
        }
      }
    }

    private Enemy FindEnemy(Frog frog)
    {
      Enemy enemy = null;
      // With NoShootBees only flies are candidates, then bugs if there are no flies, and null is
      // returned when both are empty.
      if (frog.FrogConfig.Difficulty.NoShootBees)
      {
        if (_enemyManager.Flies.Any())
        {
          enemy = _enemyManager.Flies.Random();
        }
        else if (_enemyManager.Bugs.Any())
        {
          enemy = _enemyManager.Bugs.Random();
        }
      }
      else
      {
        enemy = _enemyManager.Enemies.Random();
      }

      return enemy;
    }
  }
}
