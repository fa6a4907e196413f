/*
 * Asset mapping color group ids to colors for one skin, plus the tongue color.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GarbeRix
{
    [CreateAssetMenu]
    public class SkinColorData : ScriptableObject
    {
        public List<ColorData> Colors = new List<ColorData>();
        public Color TongueColor = Color.red;

        public Color GetColorForGroup(int targetGroupId)
        {
            // The first entry with a matching group id wins; with none, a message is logged and
            // white is returned.
            ColorData color = null;

            foreach (var colorData in Colors)
            {
                if (colorData.GroupId == targetGroupId)
                {
                    color = colorData;
                    break;
                }
            }

            if (color != null)
            {
                return color.Color;
            }

            Debug.Log($"No group for id: {targetGroupId}");
            return Color.white;
        }

        [Serializable]
        public class ColorData
        {
            /// <summary>
            /// Matched against the group ids that SkinRepainter passes in.
            /// </summary>
            public int GroupId;
            public Color Color = Color.white;
        }
    }
}
