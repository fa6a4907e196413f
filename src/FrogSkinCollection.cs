/*
 * An asset holding several skin descriptions, one of which is active by index. Skins and lookups
 * by id go through the active description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace GarbeRix
{
    [CreateAssetMenu(fileName = "FrogSkinCollection", menuName = "Frog Skin Collection Asset")]
    public class FrogSkinCollection : ScriptableObject
    {
        public List<SkinDescription> SkinDescriptions = new List<SkinDescription>();

        /// <summary>
        /// Private and without SerializeField, so Unity does not save it. SetSkin does no range
        /// check, so an out-of-range index throws when CurrentSkin is read.
        /// </summary>
        private int _currentSkin;
        public List<FrogSkin> Skins => CurrentSkin.Skins;

        public SkinDescription CurrentSkin => SkinDescriptions[_currentSkin];

        public void SetSkin(int index)
        {
            _currentSkin = index;
        }

        public Sprite GetIconFor(string id)
        {
            return GetFor(id)?.Icon;
        }
        /// <summary>
        /// Returns the first skin with an equal Id, or null; GetIconFor passes that null on.
        /// </summary>
        public FrogSkin GetFor(string id)
        {
            return Skins.FirstOrDefault(x => x.Id == id);
        }
        [Serializable]
        public class FrogSkin
        {
            public Sprite Icon;
            public string Id;
            public Frog   Prefab;
            public SkinColorData SkinColorData;
        }
    }

}
