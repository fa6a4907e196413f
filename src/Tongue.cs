/*
 * Holds one frog tongue's shot state: the resting tip, the current tip, the shot's start and
 * direction, and whether it is shooting, returning or blocked. Shoot starts a shot from the line's
 * render center toward the resting tip, and StartReturn turns an active shot into a return.
 * TongueSystem advances the tip and ends the shot by clearing IsShooting.
 */
using System;
using UnityEngine;

namespace GarbeRix
{
    [Serializable]
    public class Tongue
    {
        private Vector3 _currentPosition;

        private bool _isShooting;

        public TongueData Data { get; set; }

        public TongueLine TongueLine;

        public bool IsBlocked { get; set; }


        public Vector2 StartTongue { get; set; }

        public Vector2 CurrentPosition
		{
			get => _currentPosition;
            set => _currentPosition = value;
        }
        
        public bool IsShooting
		{
			get => _isShooting;
            set
			{
				bool old = _isShooting;

                _isShooting = value;
				// ShootingStateChanged fires only on a real change, so setting the same value
				// twice raises nothing.
				if (old != _isShooting)
				{
                    ShootingStateChanged?.Invoke(_isShooting);
                }
            }
        }

        public event Action<bool> ShootingStateChanged;

        public bool IsReturning { get; set; }

        public Vector2 CurrentShotStartTonguePosition { get; private set; }

        public Vector2 ShootingDirection { get; private set; }

        private SoundManager _soundManager;

        public void Inject(SoundManager soundManager)
        {
            _soundManager = soundManager;
        }

        public void Shoot()
        {
            // A blocked tongue cannot shoot, and a shot already in progress is not restarted.
            if (IsShooting || IsBlocked)
                return;

            _soundManager?.PlayTongueThrown();
            ShootingDirection = (StartTongue - TongueLine.RenderCenter ).normalized;
            CurrentShotStartTonguePosition = CurrentPosition = TongueLine.RenderCenter;
            IsReturning = false;
            IsShooting = true;
        }

        public void StartReturn()
        {
            if (!IsShooting || IsReturning)
                return;

            IsReturning = true;
        }
    }
}
