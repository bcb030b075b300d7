// Stand-in for the Unity engine: UnityEvent, a list of listeners called in the order added.
// Only runtime listeners exist here (nothing is wired in an editor).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        private readonly List<Delegate> calls = new List<Delegate>();

        public void RemoveAllListeners() => calls.Clear();

        public int listenerCount => calls.Count;

        protected void Add(Delegate call) { if (call != null) calls.Add(call); }
        protected void Remove(Delegate call) => calls.Remove(call);

        // A copy, so a listener may add or remove listeners while the event runs.
        protected Delegate[] Snapshot() => calls.ToArray();
    }

    public class UnityEvent : UnityEventBase
    {
        // Only one AddListener: a second overload would make `AddListener(delegate { ... })` ambiguous.
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);

        public void Invoke()
        {
            foreach (UnityAction call in Snapshot()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Snapshot()) call(arg0);
        }
    }
}
