// The host's part: runs the frame loop on typed commands, feeds the input and prints what a
// player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Drives the scene one fixed frame at a time: each command sets input, runs frames through
    /// EngineLoop, or prints what is visible.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// Seconds per frame; wait divides by it, so wait 1 runs Round(1 / (1/30)) = 30 frames and
        /// wait 0.01 runs none.
        /// </summary>
        public const float FrameTime = 1f / 30;
        public readonly Scene Scene;
        /// <summary>
        /// Touches are kept here by finger id across frames, so a touch that has not ended is
        /// reported again each frame, as Stationary after its first one.
        /// </summary>
        private readonly Dictionary<int, Touch> _touches = new Dictionary<int, Touch>();

        public Host(Scene scene)
        {
            Scene = scene;
            // One frame runs before any command, so the scene has already started when the first
            // line is read.
            Frame();
        }

        /// <summary>Runs one command line; false for a line it does not know.</summary>
        public bool Run(string line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # count as handled and run no frame.
            if (words.Length == 0 || words[0].StartsWith("#")) return true;
            // Invariant culture makes 1.5 parse the same on every locale; text that is not a
            // number throws out of Run.
            float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
            switch (words[0])
            {
                case "click" when words.Length == 2:
                    var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.enabled && b.name == words[1]);
                    if (button == null) Console.WriteLine("no active button " + words[1]);
                    else button.onClick.Invoke();
                    Frame();
                    return true;
                case "mouse" when words.Length == 4 && words[1] is "down" or "move" or "up":
                    Input.mousePosition = new Vector3(Number(2), Number(3));
                    // down gives MouseDown and MouseHeld for the frame, move only MouseHeld, up
                    // only MouseUp; the edge flags are cleared after the frame so they last one
                    // frame, while MouseHeld stays until up.
                    Input.MouseDown = words[1] == "down";
                    Input.MouseUp = words[1] == "up";
                    Input.MouseHeld = words[1] != "up";
                    Frame();
                    Input.MouseDown = Input.MouseUp = false;
                    return true;
                // The phase is matched without regard to case, so touch 0 began 100 200 starts
                // finger 0 at (100, 200).
                case "touch" when words.Length == 5 && Enum.TryParse<TouchPhase>(words[2], true, out var phase):
                    var id = int.Parse(words[1]);
                    _touches[id] = new Touch {fingerId = id, phase = phase, position = new Vector2(Number(3), Number(4))};
                    Frame();
                    // An ended touch is dropped only after its frame, so it is reported exactly
                    // once with phase Ended.
                    if (phase == TouchPhase.Ended) _touches.Remove(id);
                    return true;
                case "wait" when words.Length == 2:
                    for (int i = (int)Math.Round(Number(1) / FrameTime); i > 0; i--) Frame();
                    return true;
                case "background":
                case "foreground":
                    EngineLoop.ApplicationPause(words[0] == "background");
                    return true;
                case "show":
                    Show();
                    return true;
                default:
                    return false;
            }
        }

        private void Frame()
        {
            Input.Touches.Clear();
            Input.Touches.AddRange(_touches.Values);
            EngineLoop.Frame(FrameTime);
            // Keys are copied first because the dictionary is written to inside the loop; each
            // touch copy is set to Stationary and stored back for the next frame.
            foreach (var id in _touches.Keys.ToList())
            {
                var touch = _touches[id];
                touch.phase = TouchPhase.Stationary;
                _touches[id] = touch;
            }
        }

        public void Show()
        {
            // Prints the current screen, the game state when there is a game, every enabled label
            // and image, and each enabled circle collider or particle system at its screen
            // position rounded to whole pixels.
            var screen = Scene.UI.CurrentScreen;
            Console.WriteLine("screen " + (screen ? screen.name : "none"));
            var game = Scene.RunTimeData.CurrentGame;
            if (game) Console.WriteLine("game " + game.State);
            foreach (var label in UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>().Where(l => l.enabled))
            {
                Console.WriteLine($"label {label.name}: {label.text}");
            }

            foreach (var image in UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.enabled))
            {
                Console.WriteLine($"image {image.name}: {(image.sprite ? image.sprite.name : "none")}");
            }

            var camera = Scene.EntryPoint.AssetCollection.Camera;
            foreach (var component in UnityEngine.Object.FindObjectsOfType<Component>()
                         .Where(c => c is CircleCollider2D collider && collider.enabled || c is ParticleSystem))
            {
                var point = camera.WorldToScreenPoint(component.transform.position);
                Console.WriteLine($"object {component.name} {Math.Round(point.x)},{Math.Round(point.y)}");
            }
        }
    }
}
