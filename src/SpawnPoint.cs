/*
 * A fixed spot for a bug, holding the lily placed under its transform. Calls are forwarded to the
 * lily when one is set, and TakeEnemy also links the enemy back to this point.
 */
using System;
using UnityEngine;

namespace GarbeRix
{
    public class SpawnPoint : MonoBehaviour
    {
        public Transform Transform;

        private Lily Lily { get; set; }

        private Enemy CurrentEnemy { get; set; }

        public void Init(Lily lily)
        {
            Lily = lily;
            lily.transform.SetParent(Transform, false);
        }

        public void PlaySpawnAnimation(Action action)
        {
            // Without an active lily the callback runs at once, so the spawn still completes.
            if (Lily && Lily.gameObject.activeInHierarchy)
            {
                Lily.PlaySpawnAnimation(action);
            }
            else
            {
                action?.Invoke();
            }
        }

        public void DropEnemy()
        {
            Lily?.DropEnemy();
        }

        public void TakeEnemy(Enemy enemy)
        {
            CurrentEnemy = enemy;
            enemy.CurrentPoint = this;
            Lily?.TakeEnemy();
        }
    }
}
