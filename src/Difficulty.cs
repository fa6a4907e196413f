using System;
using UnityEngine;

namespace GarbeRix
{
    /// <summary>
    /// How an AI frog plays: its tongue, how long it waits between shots and where it looks.
    /// </summary>
    [Serializable]
    public class Difficulty
    {
        public string Name;
        public TongueData TongueData = new TongueData();
        public float ReactionTime = 1;
        /// <summary>
        /// Viewport rect in which the AI sees its targets.
        /// </summary>
        public Rect PossibleViewPort = new Rect(0, 0, 1, 1);
        public bool NoShootBees;
    }
}
