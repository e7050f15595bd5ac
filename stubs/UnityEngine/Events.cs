// Stand-in for the Unity engine: UnityEngine.Events. Only runtime listeners; Invoke calls those added
// before it began, so a listener may remove itself.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public abstract class UnityEventBase
    {
        readonly List<Delegate> calls = new List<Delegate>();
        protected Delegate[] listeners => calls.ToArray();
        protected void add(Delegate call) => calls.Add(call);
        protected void remove(Delegate call) => calls.RemoveAll(c => c.Equals(call));
        public void RemoveAllListeners() => calls.Clear();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => add(call);
        public void RemoveListener(UnityAction call) => remove(call);
        public void Invoke()
        {
            foreach (UnityAction call in listeners)
                call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => add(call);
        public void RemoveListener(UnityAction<T0> call) => remove(call);
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners)
                call(arg0);
        }
    }

    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => add(call);
        public void RemoveListener(UnityAction<T0, T1, T2> call) => remove(call);
        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            foreach (UnityAction<T0, T1, T2> call in listeners)
                call(arg0, arg1, arg2);
        }
    }
}
