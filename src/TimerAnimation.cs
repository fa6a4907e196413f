/*
 * Shrinks a RectTransform's vertical anchor span toward its middle as a TimeGoal's normalized time
 * advances, and hides the object when the goal is reached. The constructor caches the original
 * anchors, subscribes to both goal events and shows the object. TearDown unsubscribes, puts the
 * cached anchors back and hides the object.
 */
using UnityEngine;

namespace GarbeRix
{
    public class TimerAnimation : ITearDown
    {
        private readonly RectTransform _targetTransform;
        private readonly TimeGoal _timeGoal;
        private Vector2 _cachedMax;
        private Vector2 _cachedMin;

        public TimerAnimation(RectTransform targetTransform, TimeGoal timeGoal)
        {
            _targetTransform = targetTransform;
            _timeGoal = timeGoal;
            _cachedMin = _targetTransform.anchorMin;
            _cachedMax = _targetTransform.anchorMax;
            timeGoal.Reached += OnTimesUp;
            timeGoal.Changed += OnTimeChanged;
            _targetTransform.gameObject.SetActive(true);
        }

        public void TearDown()
        {
            _timeGoal.Reached -= OnTimesUp;
            _timeGoal.Changed -= OnTimeChanged;
            _targetTransform.anchorMin = _cachedMin;
            _targetTransform.anchorMax = _cachedMax;
            _targetTransform.gameObject.SetActive(false);
        }

        private void OnTimeChanged(TimeGoal timer)
        {
            // Each edge moves inward by half the span times NormalizedTime; with anchors 0 and 1
            // at NormalizedTime 0.5, constraint is 0.25 and the span becomes 0.25 to 0.75, and at
            // 1 both edges meet at 0.5.
            float constraint = (_cachedMax.y - _cachedMin.y) / 2f * timer.NormalizedTime;

            _targetTransform.anchorMin = new Vector2(_cachedMin.x, _cachedMin.y + constraint);
            _targetTransform.anchorMax = new Vector2(_cachedMax.x, _cachedMax.y - constraint);
        }

        private void OnTimesUp(Goal goal)
        {
            _targetTransform.gameObject.SetActive(false);
        }
    }
}
