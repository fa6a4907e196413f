using System.Collections.Generic;
using UnityEngine;

namespace GarbeRix
{
    public static class Extensions
    {
        /// <summary>
        /// A random element, or the default for an empty list.
        /// </summary>
        public static T Random<T>(this IList<T> list)
        {
            return list.Count == 0 ? default : list[UnityEngine.Random.Range(0, list.Count)];
        }

        public static void SelfDestroy(this GameObject gameObject)
        {
            Object.Destroy(gameObject);
        }
    }
}
