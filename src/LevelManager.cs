/*
 * A Unity asset listing the practice levels in order; StartPractice indexes it by CompletedLevels.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GarbeRix
{
    [CreateAssetMenu(menuName = "Configs/Levels")]
    public class LevelManager : ScriptableObject
    {
        public List<LevelDescription> Levels = new List<LevelDescription>();
    }
}
