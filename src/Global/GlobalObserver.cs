using System;
using System.Collections.Generic;

namespace Global
{
    public enum SlotEvents
    {
        INIT_SOCKET,
        LOAD_CONFIG
    }

    /// <summary>
    /// Hands an event's data to every listener added for it, in the order they were added.
    /// </summary>
    public static class GlobalObserver
    {
        static readonly Dictionary<SlotEvents, Action<object>> listeners = new Dictionary<SlotEvents, Action<object>>();

        public static void AddListener(SlotEvents ev, Action<object> listener)
        {
            Action<object> current;
            listeners[ev] = listeners.TryGetValue(ev, out current) ? current + listener : listener;
        }

        public static void Invoke(SlotEvents ev, object data)
        {
            Action<object> current;
            if (listeners.TryGetValue(ev, out current))
                current(data);
        }
    }
}
