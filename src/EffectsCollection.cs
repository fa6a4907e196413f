/*
 * Serializable holder of effect prefabs; EffectFactory spawns TongueIntersectionBoom.
 */
using System;
using UnityEngine;

namespace GarbeRix
{
  [Serializable]
  public class EffectsCollection
  {
    public GameObject TongueIntersectionBoom;
  }
}
