/*
 * Turns touches into frog control. A finger that begins on a player-owned frog's collider is bound
 * to that frog until it lifts. While the finger is held, its world position sets the tongue start
 * and is published in FrogTouches for eye animation, and lifting the finger shoots if the tongue
 * is free. Per-finger state lives in a dictionary keyed by finger id, and callers feed one Touch
 * at a time to AnalyzeTouch.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GarbeRix
{
    /// <summary>
    /// FingerState is a value type, so a copy read from the dictionary must be stored back after
    /// its Position changes.
    /// </summary>
    public struct FingerState
    {
        public Vector2 Position;
        public int FingerId;
        public Frog Frog;

        public override string ToString()
        {
            return string.Format("{0}:Finger:{1}:Frog:{2}",
                Position, FingerId,Frog);
        }
    }

    public class FingerControlSystem
    {
        private readonly Camera _gameCamera;

        private readonly Frog[] _frogs;
        /// <summary>
        /// Holds the latest world touch point for each held frog; FrogAnimationControl reads it.
        /// </summary>
        public readonly Dictionary<Frog, Vector3> FrogTouches = new Dictionary<Frog, Vector3>();
        private readonly Dictionary<int, FingerState> _fingerStatesByFingerId = new Dictionary<int, FingerState>();

        public FingerControlSystem(Camera gameCamera, Frog[] frogs, RunTimeData runTimeData)
        {
            _gameCamera = gameCamera;
            _frogs = frogs;
            _runTimeData = runTimeData;
        }

        public IEnumerable<FingerState> GetFingerStateFor(Frog frog)
        {
            // A deferred query: it reads the dictionary when it is enumerated, not when it is
            // called.
            return _fingerStatesByFingerId.Values.Where(x => x.Frog == frog);
        }
        private readonly RunTimeData _runTimeData;

        public FingerState AnalyzeTouch(Touch touch)
        {
            var result = new FingerState();
            var newTouch = _gameCamera.ScreenToWorldPoint(touch.position);
            // For an unknown finger only Began can bind it; any other phase returns a default
            // FingerState whose Frog is null.
            if (!_fingerStatesByFingerId.ContainsKey(touch.fingerId))
            {
                if (touch.phase == TouchPhase.Began)
                {
                    foreach (Frog frog in _frogs)
                    {
                        // The hit point is the same on every pass. A frog claims the finger only
                        // if it is player-owned and the collider found there is its own, and break
                        // makes the first match win.
                        var collider = Physics2D.OverlapPoint(newTouch);
                        if ( frog.FrogConfig.Owner == Owner.Player && collider == frog.Collider)
                        {
                                frog.Select(true);
                            result = new FingerState
                            {
                                Position = newTouch,
                                FingerId = touch.fingerId,
                                Frog = frog,
                            };
                            _fingerStatesByFingerId[touch.fingerId] = result;
                            FrogTouches[frog] = newTouch;
                            // The touch sound and a new tongue start happen only when the tongue
                            // is idle and unblocked. If FindStartPosition returns null, the
                            // previous start is kept.
                            if (!frog.Tongue.IsBlocked && !frog.Tongue.IsShooting)
                            {
                                _runTimeData.SoundManager?.PlayFrogTouched();
                                var startPosition = TongueShooter.FindStartPosition(frog, newTouch);
                                if (startPosition != null)
                                {
                                    frog.Tongue.StartTongue = startPosition.Value;
                                }
                            }
                            break;
                        }
                    }
                }
            }
            else
            {
                // The updated copy is written back because FingerState is a struct.
                result = _fingerStatesByFingerId[touch.fingerId];
                result.Position = newTouch;
                _fingerStatesByFingerId[touch.fingerId] = result;
                Frog frog = result.Frog;
                frog.Select(true);
                FrogTouches[frog] = newTouch;
                
                if (!frog.Tongue.IsShooting && !frog.Tongue.IsBlocked)
                {
                   var startPosition =  TongueShooter.FindStartPosition(frog, result.Position);
                   if(startPosition != null)
                   {
                       frog.Tongue.StartTongue = startPosition.Value;
                   }

                   // The frog shoots on release only when its tongue is free; a release always
                   // forgets the finger and clears the selection.
                   if (touch.phase == TouchPhase.Ended)
                   {
                       frog.Shoot();
                   }
                }
                // Runs whether or not the frog shot.
                if (touch.phase == TouchPhase.Ended)
                {
                    FrogTouches.Remove(frog);
                    _fingerStatesByFingerId.Remove(touch.fingerId);
                    frog.Select(false);
                }
            }

            return result;
        }

        public void ClearTouches()
        {
            // Deselects every frog that is still held, then forgets all fingers.
            if (_fingerStatesByFingerId.Count > 0)
            {
                foreach (var fingerState in _fingerStatesByFingerId.Values)
                {
                    fingerState.Frog.Select(false);
                }
                _fingerStatesByFingerId.Clear();
            }
        }
    }
}
