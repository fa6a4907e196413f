/*
 * Instantiates a frog from its config under a spawn transform. When the config has skin color data
 * and the prefab has a SkinRepainter, it repaints the frog and sets the tongue color, then
 * attaches the config.
 */
using UnityEngine;

namespace GarbeRix
{
    public class FrogSpawner
    {
        public static Frog Spawn(FrogConfig frogConfig, Transform spawnPosition)
        {
            var frog = Object.Instantiate(frogConfig.Prefab, spawnPosition);
            if (frogConfig.SkinColorData)
            {
                var skinRepainter = frog.gameObject.GetComponent<SkinRepainter>();
                if (skinRepainter)
                {
                    skinRepainter.Repaint(frogConfig.SkinColorData);
                    frog.Color = frogConfig.SkinColorData.TongueColor;
                }
            }

            // Assigned after Instantiate returns, so Awake on the frog's components runs before
            // the config is set.
            frog.FrogConfig = frogConfig;
            return frog;
        }
    }
}
