// Stand-in for Unity's UnityEngine.Events: UnityEvent, UnityEvent<T0>, UnityAction (no engine; see README).
// A prefab's persistent calls (a method of an object of its tree, by name) run before the listeners added at run time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();
        internal readonly List<KeyValuePair<Object, string>> persistent = new List<KeyValuePair<Object, string>>();

        internal void AddPersistent(Object target, string method)
        {
            persistent.Add(new KeyValuePair<Object, string>(target, method));
        }

        // A copy with the persistent calls only, aimed at the copies of their targets (Instantiate).
        internal UnityEventBase CopyPersistent(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var call in persistent)
            {
                Object target;
                copy.AddPersistent(map.TryGetValue(call.Key, out target) ? target : call.Key, call.Value);
            }
            return copy;
        }

        protected void InvokePersistent(object[] args)
        {
            foreach (var call in persistent.Where(c => !Object.IsNull(c.Key)).ToArray())
            {
                // A persistent call binds the first public instance method with that name and no
                // more parameters than the event passes, filling it with the leading arguments,
                // unlike Unity, which binds the one method with the argument types that were
                // saved.
                var method = call.Key.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).First(m => m.Name == call.Value && m.GetParameters().Length <= args.Length);
                method.Invoke(call.Key, args.Take(method.GetParameters().Length).ToArray());
            }
        }

        protected void Add(Delegate call)
        {
            if (call != null)
            {
                calls.Add(call);
            }
        }

        protected void Remove(Delegate call)
        {
            calls.RemoveAll(c => c.Equals(call));
        }

        public void RemoveAllListeners()
        {
            calls.Clear();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }

        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction c in calls.ToArray())
            {
                c();
            }
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> c in calls.ToArray())
            {
                c(arg0);
            }
        }
    }
}
