// Stand-in for the Unity Ads service (UnityEngine.Advertisements): an ad is always ready, and
// showing one prints a line. No ad service is reached. Written for this project; not Unity's code.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() => true;
        public static void Show() => Console.WriteLine("advertisement shown");
    }
}
