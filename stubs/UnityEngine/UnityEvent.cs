// Stand-in for the Unity engine: UnityEvent with runtime listeners and persistent (editor-set) calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] private List<PersistentCall> _persistentCalls = new List<PersistentCall>();

        public void AddPersistentCall(Object target, string methodName, object argument = null) =>
            _persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });

        protected void InvokePersistent(object[] args)
        {
            foreach (PersistentCall call in _persistentCalls.ToArray())
            {
                if (call.target == null) continue;
                object[] use = call.argument != null ? new[] { call.argument } : args;
                MethodInfo m = null;
                for (Type t = call.target.GetType(); m == null && t != null; t = t.BaseType)
                    m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        x => x.Name == call.methodName && x.GetParameters().Length == use.Length);
                if (m == null) throw new MissingMethodException(call.target.GetType().Name, call.methodName);
                try { m.Invoke(call.target, use); }
                catch (TargetInvocationException e) when (e.InnerException != null) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] private List<UnityAction> _calls;

        /// <summary>
        /// There is no RemoveListener or RemoveAllListeners, which Unity's UnityEvent has.
        /// </summary>
        public void AddListener(UnityAction call) => (_calls ??= new List<UnityAction>()).Add(call);

        public void Invoke()
        {
            // Runtime listeners run before persistent calls, the reverse of Unity, which runs
            // persistent calls first.
            if (_calls != null) foreach (UnityAction a in _calls.ToArray()) a();
            InvokePersistent(new object[0]);
        }
    }
}
