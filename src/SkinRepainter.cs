/*
 * Colors groups of sprite renderers from a SkinColorData asset: each group id is looked up in the
 * asset and the result applied to every renderer in that group. Start and Update repaint only
 * outside play mode, so edits to the asset show in the editor; at runtime Repaint is called
 * directly and also stores the asset it used.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace GarbeRix
{
    [ExecuteInEditMode]
    public class SkinRepainter : MonoBehaviour
    {
        public List<ColorData> Colors = new List<ColorData>();
        public SkinColorData SkinColorData;

        [Conditional("UNITY_EDITOR")]
        public void Start()
        {
            if (!Application.isPlaying && SkinColorData)
            {
                Repaint(SkinColorData);
            }
        }

        public void Repaint(SkinColorData skinColorData)
        {
            SkinColorData = skinColorData;

            // Each group looks up its color once per renderer, so a missing group id logs once for
            // every renderer in it.
            for (int g = 0; g < Colors.Count; g++)
            {
                var groupData = Colors[g];
                foreach (var spriteRenderer in groupData.Renderers)
                {
                    spriteRenderer.color = skinColorData.GetColorForGroup(groupData.GroupId);
                }
            }
        }

        [Conditional("UNITY_EDITOR")]
        public void Update()
        {
            if (!Application.isPlaying && SkinColorData)
            {
                Repaint(SkinColorData);
            }
        }

        [Serializable]
        public class ColorData
        {
            public int GroupId;
            public SpriteRenderer[] Renderers;
        }
    }
}
