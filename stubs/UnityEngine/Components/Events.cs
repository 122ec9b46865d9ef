// Plain stand-in of the engine's UnityEngine.Events (UnityEvent, UnityAction) and of the
// UnityEngine.UI namespace the scripts import (its Text label).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> m_listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_listeners.Add(call); }
        public void RemoveAllListeners() { m_listeners.Clear(); }

        // Listeners run in the order they were added; a listener added or removed during the call
        // takes effect from the next one.
        public void Invoke()
        {
            foreach (var call in m_listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
