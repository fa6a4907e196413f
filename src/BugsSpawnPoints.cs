/*
 * Holds a set of spawn points, with empty Init and UpdateTime hooks that subclasses may override.
 */
using UnityEngine;

namespace GarbeRix
{
  public class BugsSpawnPoints : MonoBehaviour, IUpdatable, IInitializable
  {
    public SpawnPoint[] SpawnPoints;

    public virtual void Init()
    {
    }

    public virtual void UpdateTime(float delta)
    {
    }
  }
}
