// Stand-in for the Unity engine's UI: Text, Image with its RectTransform, and Button with its click event.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// A plain class here, not a component as in Unity; each Image holds its own.
    /// </summary>
    public class RectTransform
    {
        public Vector2 anchorMax = new Vector2(1, 1);
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        List<Action> listeners = new List<Action>();

        public void AddListener(Action call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            listeners.ToList().ForEach(call => call());
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public float fillAmount = 1;
        public RectTransform rectTransform = new RectTransform();
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
