/*
 * Enemy state machine: while Alive it counts TimeLeft down to TimesUp, and while Grabbed it
 * follows its owner frog's tongue. SetState raises StateChanged plus the Died or TimesUp events
 * and frees the enemy's spawn point.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace GarbeRix
{
  public class Enemy : MonoBehaviour, IUpdatable
  {
    public Animator Animator;
    public Collider2D Collider;

    public Frog Owner;

    public float TimeLeft;

    public EnemyState State { get; private set; }

    public SpawnPoint CurrentPoint { get; set; }

    public virtual void UpdateTime(float deltaTime)
    {
      switch (State)
      {
        case EnemyState.Alive:
          TimeLeft -= deltaTime;
          // Example: TimeLeft 1 and four updates of 0.25 reach 0 and trigger TimesUp.
          if (TimeLeft <= 0)
          {
            SetState(EnemyState.TimesUp);
          }

          break;
        case EnemyState.Grabbed:
          if (Owner)
          {
            // Tongue.CurrentPosition is in the owner's local space, so it is converted to world
            // space each update.
            transform.position = Owner.transform.TransformPoint(Owner.Tongue.CurrentPosition);
          }

          break;
      }
    }

    private void OnValidate()
    {
      Animator = GetComponent<Animator>();
    }

    public event Action<Enemy> TimesUp;

    public event Action<Enemy> Died;

    public event Action<Enemy, EnemyState, EnemyState> StateChanged;

    public void SetState(EnemyState newState)
    {
      var oldState = State;
      State = newState;

      // StateChanged fires before the per-state work, so listeners already see the new State.
      StateChanged?.Invoke(this, oldState, newState);

      switch (newState)
      {
        case EnemyState.Alive:
          break;
        case EnemyState.Dead:
          CurrentPoint?.DropEnemy();
          Collider.enabled = false;
          Died?.Invoke(this);
          break;
        case EnemyState.TimesUp:
          CurrentPoint?.DropEnemy();
          TimesUp?.Invoke(this);
          // TimesUp moves straight on to Dead, so listeners get StateChanged twice, then TimesUp
          // followed by Died, and the collider ends up disabled.
          SetState(EnemyState.Dead);
          break;
        case EnemyState.Grabbed:
          CurrentPoint?.DropEnemy();
          OnGrabbed();
          break;
        default:
          throw new ArgumentOutOfRangeException(nameof(newState), newState, null);
      }
    }

    protected virtual void OnGrabbed()
    {
    }

    public void PlaySpawnAnimation()
    {
      // Scales up from zero to full size over 0.3 seconds with DOTween.
      transform.localScale = Vector3.zero;
      transform.DOScale(Vector3.one, 0.3f);
    }
  }
}
