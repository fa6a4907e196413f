/*
 * Holds one frog's tongue, collider, animator and score: Eat raises Points by one and reports the
 * frog and new total through PointsChanged, Select raises SelectionChanged only when the selection
 * changes, and the Play methods and EatBad fire named animator triggers. EatEnemy clears the
 * enemy's owner before setting it Dead, and TongueRenderer stays null until Init gives it one.
 */
using System;
using UnityEngine;

namespace GarbeRix
{
    /// <summary>
    /// One frog on the pond: its tongue, its points and the animator triggers of its moods.
    /// </summary>
    public class Frog : MonoBehaviour
    {
        public Animator Animator;
        public Collider2D Collider;
        public Color Color = Color.red;
        public FrogAnimationParameters Parameters;
        public Tongue Tongue;

        /// <summary>
        /// Not serialized, so it holds only what is assigned at run time.
        /// </summary>
        [NonSerialized] public FrogConfig FrogConfig;

        private bool _selected;

        public TongueRenderer TongueRenderer { get; private set; }

        public int Points { get; private set; }

        public event Action<Frog, int> PointsChanged;

        public event Action<bool> SelectionChanged;

        public void Init(TongueRenderer tongueRenderer)
        {
            TongueRenderer = tongueRenderer;
        }

        public void Select(bool selected)
        {
            // Repeated calls with the same value raise no event.
            if (_selected == selected) return;

            _selected = selected;
            SelectionChanged?.Invoke(selected);
        }

        public void Shoot()
        {
            Tongue.Shoot();
        }

        public void Eat()
        {
            Points++;
            PointsChanged?.Invoke(this, Points);
        }

        public void EatEnemy(Enemy enemy)
        {
            enemy.Owner = null;
            enemy.SetState(EnemyState.Dead);
        }

        public void EatBad()
        {
            Animator.SetTrigger("EatBad");
        }

        public void PlayGrabbed()
        {
            Animator.SetTrigger("Grabbed");
        }

        public void PlayLost()
        {
            Animator.SetTrigger("Lost");
        }

        public void PlayWinner()
        {
            Animator.SetTrigger("Winner");
        }

        public void PlayLoser()
        {
            Animator.SetTrigger("Loser");
        }

        public bool CanRenderTongue()
        {
            return !Tongue.IsBlocked;
        }
    }
}
