/*
 * Asset listing every audio clip a skin set uses, from spawn and catch effects to the theme music
 * and result jingles.
 */
using System;
using UnityEngine;

namespace GarbeRix
{
    [Serializable, CreateAssetMenu(fileName = "Sound Collection", menuName = "Sound Collection")]
    public class SoundCollection : ScriptableObject
    {
        public AudioClip BeeSpawned;
        public AudioClip EnemySpawned;
        public AudioClip FlySpawned;
        public AudioClip FrogSelected;
        public AudioClip GameTheme;
        public AudioClip LoseSound;
        public AudioClip MenuTheme;
        public AudioClip PreyCaught;
        public AudioClip PreyEaten;
        public AudioClip BeeEaten;
        public AudioClip TiedSound;
        public AudioClip TongueThrown;
        public AudioClip WinSound;

        /// <summary>
        /// Button clicks play one clip picked at random from this array.
        /// </summary>
        public AudioClip[] Buttons = new AudioClip[0];
    }
}
