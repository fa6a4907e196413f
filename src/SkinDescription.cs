using System;
using System.Collections.Generic;
using UnityEngine;

namespace GarbeRix
{
    /// <summary>
    /// All art, prefabs and sounds that make up one skin.
    /// </summary>
    [Serializable]
    public class SkinDescription
    {
        public Bee BeePrefab;
        public Enemy BugPrefab;
        public Fly FlyPrefab;
        public Lily GreenLily;
        public Sprite Icon;

        public Lily RedLily;
        /// <summary>
        /// Frog skins offered inside this skin description.
        /// </summary>
        public List<FrogSkinCollection.FrogSkin> Skins;
        public TutorialPages TutorialPages;
        public SoundCollection SoundCollection;
    }
}
