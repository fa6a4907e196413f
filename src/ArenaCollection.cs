/*
 * Asset holding the tutorial arena apart from the list of arenas offered for selection, which
 * ArenaSelectView cycles through.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GarbeRix
{
  [Serializable]
  [CreateAssetMenu(fileName = "Config/Arenas")]
  public class ArenaCollection : ScriptableObject
  {
    public ArenaDescription TutorialArena;
    public List<ArenaDescription> Arenas = new List<ArenaDescription>();
  }
}
