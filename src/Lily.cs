using System;
using DG.Tweening;
using UnityEngine;

namespace GarbeRix
{
    public class Lily : MonoBehaviour
    {
        public Animator Animator;

        /// <summary>
        /// A short bounce of the lily; the action runs when it ends.
        /// </summary>
        public void PlaySpawnAnimation(Action action)
        {
            transform.localScale = Vector3.one * 1.2f;
            transform.DOScale(Vector3.one, 0.3f).OnComplete(() => action?.Invoke());
        }

        public void TakeEnemy()
        {
            Animator.SetBool("HasEnemy", true);
        }

        public void DropEnemy()
        {
            Animator.SetBool("HasEnemy", false);
        }
    }
}
