/*
 * Draws a frog's tongue each frame from its Tongue state: a line from the shot start to the tip
 * while shooting, and otherwise only the tip sprite parked at the resting position. Init stores
 * the frog and colors both parts, and Render reads that stored frog.
 */
using UnityEngine;

namespace GarbeRix
{
    public class TongueRenderer : MonoBehaviour
    {
        public LineRenderer LineRenderer;
        public SpriteRenderer TongueEnd;

        private Frog _frog;
        public float Offset = 0.05f;

        public void Init(Frog frog)
        {
            _frog = frog;
            LineRenderer.endColor = LineRenderer.startColor = frog.Color;
            TongueEnd.color = frog.Color;
        }

        public void Render(Tongue tongue)
        {
            LineRenderer.gameObject.SetActive(_frog.CanRenderTongue());
            TongueEnd.gameObject.SetActive(_frog.CanRenderTongue());

            // The line's visibility is set again here by shot state, after the CanRenderTongue
            // setting above.
            if (tongue.IsShooting)
            {
                LineRenderer.gameObject.SetActive(true);
                Vector2 startTongue = tongue.CurrentShotStartTonguePosition;
                Vector2 currentPosition = tongue.CurrentPosition;
                LineRenderer.SetPosition(0, startTongue);
                LineRenderer.SetPosition(1, currentPosition);
                TongueEnd.transform.localPosition = currentPosition;
            }
            else
            {
                LineRenderer.gameObject.SetActive(false);
                // The tip sits Offset beyond StartTongue, away from RenderCenter, and is turned by
                // the direction's angle plus 90 degrees; a direction of (1,0) gives a 90 degree
                // rotation.
                Vector2 offsetDirection = (tongue.StartTongue - tongue.TongueLine.RenderCenter).normalized;
                TongueEnd.transform.localPosition = tongue.StartTongue + offsetDirection*Offset;
                TongueEnd.transform.localRotation = Quaternion.Euler(0, 0, (Mathf.Atan2(offsetDirection.y, offsetDirection.x)
                                                                            * Mathf.Rad2Deg)+90);
            }
        }
    }
}
