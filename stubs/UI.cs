// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events) and TextMeshPro (TMPro): images,
// buttons with their click events, and text labels that hold their values.
// Written for this project from what its scripts call; it is not Unity's or TextMeshPro's code.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        /// <summary>Calls every listener; one that throws is logged and the others still run.</summary>
        public void Invoke()
        {
            foreach (var listener in _listeners.ToArray())
            {
                EngineLoop.Catch(() =>
                {
                    listener();
                    return true;
                });
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
