using System;

namespace GarbeRix
{
    [Serializable]
    public class FrogConfig
    {
        public Owner Owner;
        public SkinColorData SkinColorData;
        public Frog Prefab;
        /// <summary>
        /// Read for AI frogs only.
        /// </summary>
        public Difficulty Difficulty;
    }
}
