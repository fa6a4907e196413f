/*
 * Asset listing AI difficulty levels and the tongue data for the player's frog.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GarbeRix
{
  [CreateAssetMenu(fileName = "Difficulty Config", menuName = "Configs/AI Difficulty")]
  public class DifficultyConfig : ScriptableObject
  {
    public List<Difficulty> Difficulties = new List<Difficulty>();

    public TongueData PlayerTongue = new TongueData();

    /// <summary>
    /// An index outside the list, negative included, falls back to the last difficulty; with three
    /// entries, 7 returns Difficulties[2]. An empty list makes Last throw.
    /// </summary>
    public Difficulty GetDifficulty(int levelDescriptionAIDifficulty)
    {
      return Difficulties.ElementAtOrDefault(levelDescriptionAIDifficulty) ?? Difficulties.Last();
    }
  }
}
