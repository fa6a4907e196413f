/*
 * Turns each frog's eyes every frame. While the tongue is out they follow its shooting direction,
 * otherwise they follow the finger holding the frog, and if neither applies the eyes are left as
 * they are.
 */
using UnityEngine;

namespace GarbeRix
{
    [System.Serializable]
    public class FrogAnimationParameters
    {
        public Transform LeftEye;
        public Transform RightEye;
    }

    public class FrogAnimationControl : IUpdatable
    {
        private readonly FingerControlSystem _fingerControlSystem;
        private readonly Frog[] _frogs;


        public FrogAnimationControl(FingerControlSystem fingerControlSystem, Frog[] frogs)
        {
            _fingerControlSystem = fingerControlSystem;
            _frogs = frogs;
        }

        public void UpdateTime(float delta)
        {
            foreach (var frog in _frogs)
            {
                // The shooting direction takes precedence over a held touch.
                if (frog.Tongue.IsShooting)
                {
                    LookDirection(frog.Parameters.RightEye.transform, frog.Tongue.ShootingDirection);
                    LookDirection(frog.Parameters.LeftEye.transform, frog.Tongue.ShootingDirection);
                }else if (_fingerControlSystem.FrogTouches.ContainsKey(frog))
                {
                    var touch = _fingerControlSystem.FrogTouches[frog];
                    // The direction runs from the frog's position to the touch point.
                    LookDirection(frog.Parameters.RightEye.transform, touch - frog.transform.position);
                    LookDirection(frog.Parameters.LeftEye.transform, touch - frog.transform.position);
                }
            }
        }

        public static void LookDirection(Transform targetTransform, Vector3 direction)
        {
            // Rotates about z so the local up axis points along the direction. For example,
            // direction (1,0) gives angle 0 and rotation −90, which turns up (0,1) into (1,0).
            var angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            targetTransform.rotation = Quaternion.Euler(0,0,  angle - 90);
        }

        public static void LookAt(Transform targetTransform, Vector3 point)
        {
            // The direction runs from the point to the transform, so the up axis ends up pointing
            // away from the point.
            var direction = targetTransform.position - point;

            var angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            targetTransform.rotation = Quaternion.Euler(0,0,  angle - 90);
        }
    }
}
