using UnityEngine;

namespace GarbeRix
{
    /// <summary>
    /// The mouse as finger 0 where touches are not supported.
    /// </summary>
    public class MouseInputMockSystem : IUpdatable
    {
        private readonly FingerControlSystem _system;

        public MouseInputMockSystem(FingerControlSystem fingerControlSystem)
        {
            _system = fingerControlSystem;
        }

        public void UpdateTime(float delta)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Analyze(TouchPhase.Began);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                Analyze(TouchPhase.Ended);
            }
            else if (Input.GetMouseButton(0))
            {
                Analyze(TouchPhase.Moved);
            }
            else
            {
                // As with touches, the fingers are cleared once no button is held.
                _system.ClearTouches();
            }
        }

        private void Analyze(TouchPhase phase)
        {
            _system.AnalyzeTouch(new Touch {fingerId = 0, phase = phase, position = Input.mousePosition});
        }
    }
}
