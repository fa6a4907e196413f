/*
 * Spawns the tongue intersection effect at each point TongueSystem reports, subscribing in the
 * constructor and unsubscribing in the finalizer.
 */
using UnityEngine;

namespace GarbeRix
{
  public class EffectFactory
  {
    private readonly EffectsCollection _effectsCollection;
    private readonly TongueSystem _tongueSystem;

    public EffectFactory(EffectsCollection effectsCollection, TongueSystem tongueSystem)
    {
      _effectsCollection = effectsCollection;
      _tongueSystem = tongueSystem;
      _tongueSystem.TongueIntersection += OnTongueIntersection;
    }

    ~EffectFactory()
    {
      _tongueSystem.TongueIntersection -= OnTongueIntersection;
    }

    private void OnTongueIntersection(Vector2 position)
    {
      var effect = Object.Instantiate(_effectsCollection.TongueIntersectionBoom, position, Quaternion.identity);
      // The prefab's root must carry a ParticleSystem; its main duration sets the delay before the
      // instance is destroyed.
      Object.Destroy(effect, effect.GetComponent<ParticleSystem>().main.duration);
    }
  }
}
