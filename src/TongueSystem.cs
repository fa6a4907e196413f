/*
 * Moves every frog's tongue each frame, turns raycast hits into grabbed enemies, makes crossing
 * tongues return, and feeds grabbed enemies to the frog once its shot ends. UpdateTime runs in a
 * fixed order: counting down blocked frogs, moving shooting tongues and rendering, checking tongue
 * pairs, then resolving finished shots. _grabbedList carries a grab from the frame it hits until
 * the frame the tongue is back, and _blockingFrogList holds frogs that ate a bee until their
 * TimeOut passes. Init sets each resting tip that Shoot later aims toward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GarbeRix
{
    public class TongueSystem : IUpdatable, IInitializable
    {
        private readonly Frog[] _frogs;
        private readonly RunTimeData _runTimeData;
        private readonly List<FrogBlockingTime> _blockingFrogList = new List<FrogBlockingTime>();
        private readonly Dictionary<Frog, HitResult> _grabbedList = new Dictionary<Frog, HitResult>();
        /// <summary>
        /// Holds at most two hits per step, so only the first two colliders RaycastNonAlloc reports
        /// on a segment are checked for an Enemy.
        /// </summary>
        private readonly RaycastHit2D[] _raycastHit2Ds = new RaycastHit2D[2];

        public event Action<Vector2> TongueIntersection;

        public class FrogBlockingTime
        {
            public Frog Frog;
            public float BlockTime;
        }

        public TongueSystem(Frog[] frogs, RunTimeData runTimeData)
        {
            _frogs = frogs;
            _runTimeData = runTimeData;
        }

        public void Init()
        {
            foreach (var frog in _frogs)
            {
                var tongue = frog.Tongue;
                // The resting tip is one radius above the tongue-line center, in the frog's own
                // space.
                var restingTip = tongue.TongueLine.Center + tongue.TongueLine.Radius * Vector2.up;
                tongue.StartTongue = restingTip;
                tongue.CurrentPosition = restingTip;
                tongue.Inject(_runTimeData.SoundManager);
            }
        }

        public void UpdateTime(float delta)
        {
            if (_blockingFrogList.Count > 0)
            {
                // Stepping i back after RemoveAt keeps the element that slid into slot i from
                // being skipped; with TimeOut 1 and a 0.02 delta, a frog stays blocked for about
                // 50 frames.
                for (int i = 0; i < _blockingFrogList.Count; i++)
                {
                    var block = _blockingFrogList[i];
                    block.BlockTime += delta;
                    var frog = block.Frog;
                    if (block.BlockTime >= frog.Tongue.Data.TimeOut)
                    {
                        // EatBad is called again when the block ends, then the tongue is freed so
                        // Shoot works again.
                        frog.EatBad();
                        frog.Tongue.IsBlocked = false;
                        _blockingFrogList.RemoveAt(i);
                        i--;
                    }
                }
            }

            foreach (var frog in _frogs)
            {
                // A blocked frog's tongue neither moves nor collects hits.
                if (frog.Tongue.IsShooting && !frog.Tongue.IsBlocked)
                {
                    var result = UpdatePosition(frog, delta);
                    if (result.HasValue)
                    {
                        var enemy = result.Value.Enemy;
                        // An enemy already held by another frog is knocked out of that frog's
                        // grab: its pending entry is dropped, the enemy dies and no frog gets it;
                        // an unowned enemy, or one this frog already owns, is grabbed.
                        if (enemy.Owner && enemy.Owner != frog)
                        {
                            enemy.Owner.PlayLost();
                            _grabbedList.Remove(enemy.Owner);
                            enemy.SetState(EnemyState.Dead);
                            enemy.Owner = null;
                        }
                        else
                        {
                            
                            _grabbedList[frog] = result.Value;
                            enemy.SetState(EnemyState.Grabbed);
                            _runTimeData.SoundManager.PlayCaught();
                            enemy.Owner = frog;
                            frog.PlayGrabbed();
                        }
                    }
                }

                // Every frog is rendered, shooting or not, after its tongue has moved this frame.
                frog?.TongueRenderer?.Render(frog.Tongue);
            }

            // Each pair is checked once, in the order of the frog list.
            foreach (var frog in _frogs)
            {
                if (!frog.Tongue.IsShooting)
                    continue;

                foreach (var otherFrog in _frogs)
                {
                    if (!otherFrog.Tongue.IsShooting)
                        continue;
                        
                    // The index test also skips pairing a frog with itself.
                    if (Array.IndexOf(_frogs, frog) < Array.IndexOf(_frogs, otherFrog))
                    {
                        var inter = TongueShooter.IntersectionTongue(otherFrog, frog);
                        if (inter.HasValue)
                        {
                             TongueIntersection?.Invoke(inter.Value);
                            otherFrog.Tongue.StartReturn();
                            frog.Tongue.StartReturn();
                        }
                    }
                }
            }

            //Check end of shooting tongue;
            foreach (var frog in _frogs)
            {
                // IsShooting turns false in UpdatePosition once the tip is back, so a grab is
                // eaten only on the frame the tongue has fully returned.
                if (!frog.Tongue.IsShooting && _grabbedList.TryGetValue(frog, out var hit)) 
                {
                    if (hit.Enemy is Bee bee)
                    {
                        _runTimeData.SoundManager.PlayEatenBad();
                        frog.EatBad();
                        // While blocked the frog can neither shoot nor move its tongue until the
                        // timer above reaches TimeOut.
                        frog.Tongue.IsBlocked = true;
                        _blockingFrogList.Add(new FrogBlockingTime() {BlockTime = 0, Frog = frog});
                    }
                    else
                    {
                        frog.Eat();
                        _runTimeData.SoundManager.PlayEaten();
                    }

                    frog.EatEnemy(hit.Enemy);
                    // Removing the entry keeps the same grab from being eaten on later frames.
                    _grabbedList.Remove(frog);
                }
            }
        }

        public struct HitResult
        {
            public Enemy Enemy;
            public Vector3 Position;
        }
        
        /// <summary>
        /// Advances the tip for deltaTime and returns the enemy hit on this step, or null. Outward,
        /// the path from the old to the new tip is raycast in world space; on a hit, or when
        /// MaxDistance is passed, the tip is clamped and the unused part of the step is spent
        /// returning through a recursive call, which takes the returning branch and so recurses no
        /// further.
        /// </summary>
        public HitResult? UpdatePosition(Frog frog, float deltaTime)
        {
            Tongue tongue = frog.Tongue;
            if (!tongue.IsShooting)
            {
                Debug.Log("I don't shoot");
                return null;
            }

            TongueData tongueData = tongue.Data;
            float distance;
            if (!tongue.IsReturning)
            {
                Vector2 step = tongue.ShootingDirection * tongueData.Speed * deltaTime;
                Vector2 newPos = tongue.CurrentPosition + step;
                Vector3 oldWorldPos = frog.transform.TransformPoint(tongue.CurrentPosition);
                Vector3 newWorldPos = frog.transform.TransformPoint(newPos);
				var hit = Raycast(oldWorldPos, newWorldPos);
                if (hit.HasValue)
                {
                    tongue.CurrentPosition = frog.transform.InverseTransformPoint(hit.Value.Position);
                    tongue.IsReturning = true;
                    // distance is the part of the step beyond the hit point, turned into time at
                    // outward speed.
                    distance = Vector3.Distance(tongue.CurrentPosition, newPos);
                    //Let extra is used for return
                    float time = distance / tongueData.Speed;
                    //For start from the bug position for return movement
                    UpdatePosition(frog, time);
                    return hit;
                }

                float absoluteDistance =
                    Vector3.Distance(tongue.CurrentShotStartTonguePosition, newPos);
                float leftDistance = (tongueData.MaxDistance - absoluteDistance);
                // Example: MaxDistance 8, Speed 10, delta 0.1 and the tip 7.5 from start give
                // newPos 8.5 away, leftDistance -0.5 and 0.05 s left, so the tip is set at 8 and
                // then returns 0.5 at ReturningSpeed 10.
                if (leftDistance < 0)
                {
                    //Let extra is used for return
                    float time = -leftDistance / tongueData.Speed;
                    tongue.IsReturning = true;
                    tongue.CurrentPosition = tongue.CurrentShotStartTonguePosition +
                                             tongue.ShootingDirection * tongueData.MaxDistance;
                    UpdatePosition(frog, time);
                }
                else
                {
                    tongue.CurrentPosition = newPos;
                }
            }
            else
            {
                // Return moves back along ShootingDirection, which leads to the shot start because
                // the tip only moved along that line from it.
                Vector2 step = tongue.ShootingDirection * tongueData.ReturningSpeed * deltaTime;
                float distanceToStart = Vector3.Distance(tongue.CurrentPosition, tongue.CurrentShotStartTonguePosition);
                // When the remaining gap fits in one step, the tip snaps to the start and the shot
                // ends, firing ShootingStateChanged.
                if (distanceToStart <= step.magnitude)
                {
                    tongue.CurrentPosition = tongue.CurrentShotStartTonguePosition;
                    tongue.IsShooting = false;
                }
                else
                {
                    tongue.CurrentPosition -= step;
                }
            }

            return null;
        }

        /// <summary>
        /// Casts from start toward end for exactly their distance and returns the first reported
        /// hit whose collider carries an Enemy, with the hit point in world space.
        /// </summary>
        public HitResult? Raycast(Vector3 start, Vector3 end)
        {
            
            Vector3 direction = end - start;
            float distance = direction.magnitude;
            int count = Physics2D.RaycastNonAlloc(start, direction, _raycastHit2Ds, distance);
            for (var i = 0; i < count; i++)
            {
                var hit2D = _raycastHit2Ds[i];
                var enemy = hit2D.collider.GetComponent<Enemy>();
                if (enemy)
                {
                    return new HitResult {Enemy = enemy, Position = hit2D.point};
                }
            }
            return null;
        }
    }
}
