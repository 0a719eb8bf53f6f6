// Stands in for UnityEngine.Events: UnityAction delegates and UnityEvent with real listener lists. Instantiate
// re-points a listener on an object of the copied hierarchy at its copy, as Unity does with Inspector listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        List<Delegate> calls = new List<Delegate>();

        protected void Add(Delegate d) => calls.Add(d);
        public void RemoveAllListeners() => calls.Clear();

        // The listeners as they are now, less those on a destroyed object, as Unity skips them.
        protected List<Delegate> Live() => calls.FindAll(c => !(c.Target is Object o) || o);
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);

        public void Invoke()
        {
            foreach (UnityAction a in Live())
            {
                a();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> a in Live())
            {
                a(arg0);
            }
        }
    }
}
