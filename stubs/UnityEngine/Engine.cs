// Stand-in for the Unity engine: the engine itself (object registry, messages, frame loop, coroutines, text screen).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<string> Printed = new List<string>();
        public static event Action FrameStart, LateFrame, Resetting;

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Component> _behaviours = new List<Component>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Object> _lateDestroys = new List<Object>();
        private static readonly ConcurrentQueue<Action> _posted = new ConcurrentQueue<Action>();
        private static readonly List<Component> _deferred = new List<Component>();
        private static readonly HashSet<Component> _deferredSet = new HashSet<Component>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<Type, PropertyInfo> _waitProps = new Dictionary<Type, PropertyInfo>();
        private static int _frame;
        private static bool _inFrame, _runPhase;
        internal static bool _building;
        internal static bool InFrame => _inFrame;

        public static void RunFrame(float deltaTime = 1f / 30f)
        {
            _inFrame = true;
            _frame++;
            Time.Advance(deltaTime);
            try
            {
                Raise(FrameStart);
                for (int n = _posted.Count; n > 0 && _posted.TryDequeue(out Action a); n--) Catch(a);
                foreach (Component c in _behaviours.ToArray())
                    if (!c._started && Enabled(c)) { c._started = true; Send(c, "Start"); }
                foreach (Component c in _behaviours.ToArray())
                    if (c._started && Enabled(c)) Send(c, "Update");
                _runPhase = true;
                foreach (Coroutine co in _coroutines.ToArray())
                {
                    if (co._done) continue;
                    if (co._owner._destroyed || !co._owner.gameObject.activeInHierarchy) co._done = true;
                    else if (Ready(co)) Step(co);
                }
                _runPhase = false;
                _coroutines.RemoveAll(co => co._done);
                Raise(LateFrame);
                while (_lateDestroys.Count > 0)
                {
                    Object[] list = _lateDestroys.ToArray();
                    _lateDestroys.Clear();
                    foreach (Object o in list) DestroyNow(o);
                }
                _objects.RemoveAll(g => g._destroyed);
                _behaviours.RemoveAll(c => c._destroyed);
                SceneManager.EndOfFrame();
            }
            finally { _inFrame = false; _runPhase = false; }
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds * 30f - 1e-3f); n > 0; n--) RunFrame(1f / 30f);
        }

        public static void Post(Action action) => _posted.Enqueue(action);

        public static void Catch(Action action)
        {
            try { action?.Invoke(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e); }
        }

        private static void Raise(Action handlers)
        {
            if (handlers == null) return;
            foreach (Action a in handlers.GetInvocationList()) Catch(a);
        }

        public static void Print(string line)
        {
            lock (Printed) Printed.Add(line);
            Console.WriteLine(line);
        }

        public static void Reset()
        {
            foreach (GameObject go in _objects)
            {
                go._destroyed = true;
                foreach (Component c in go._components) c._destroyed = true;
            }
            _objects.Clear(); _behaviours.Clear(); _coroutines.Clear(); _lateDestroys.Clear();
            _deferred.Clear(); _deferredSet.Clear();
            while (_posted.TryDequeue(out _)) { }
            SceneManager.Clear();
            _frame = 0; _building = _inFrame = false;
            Time.Reset();
            lock (Printed) Printed.Clear();
            Raise(Resetting);
        }

        public static GameObject NewPrefab(string name, Transform parent = null)
        {
            var go = new GameObject(name) { _asset = true };
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        public static string PathOf(Transform t) => t._parent == null ? t.name : PathOf(t._parent) + "/" + t.name;

        public static IEnumerable<GameObject> SceneObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject go in _objects.ToArray())
                if (go.Live && go.transform._parent == null) AddTree(go.transform, list);
            return list;
        }

        private static void AddTree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform c in t._children) AddTree(c, list);
        }

        public static string Screen(Transform root)
        {
            var sb = new StringBuilder();
            if (root != null && root.gameObject.activeInHierarchy) Describe(root, 0, sb);
            return sb.ToString();
        }

        private static void Describe(Transform t, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(t.name);
            foreach (Component c in t.gameObject._components)
            {
                string d = c._destroyed ? null : c.DescribeForScreen();
                if (d != null) sb.Append(' ').Append(d);
            }
            sb.Append('\n');
            foreach (Transform c in t._children) if (c.gameObject._activeSelf) Describe(c, depth + 1, sb);
        }

        internal static void Created(GameObject go) => _objects.Add(go);

        internal static void SetAsset(GameObject go, bool asset)
        {
            go._asset = asset;
            foreach (Transform c in go.transform._children) SetAsset(c.gameObject, asset);
        }

        private static bool Enabled(Component c) => !c._destroyed && (!(c is Behaviour b) || b._enabled) && c._go.Live && c._go.activeInHierarchy;

        internal static void Activation(GameObject go, bool active)
        {
            if (go._asset) return;
            if (active) WakeTree(go);
            else DisableTree(go);
        }

        private static void WakeTree(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                Wake(c);
            }
            foreach (Transform t in go.transform._children.ToArray())
                if (t.gameObject._activeSelf && go.activeInHierarchy) WakeTree(t.gameObject);
        }

        private static void DisableTree(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                if (c is MonoBehaviour mb) StopCoroutines(mb);
                if (c._enabledCalled) { c._enabledCalled = false; Send(c, "OnDisable"); }
            }
            foreach (Transform t in go.transform._children.ToArray())
                if (t.gameObject._activeSelf) DisableTree(t.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (c._destroyed || !c._go.Live || !c._go.activeInHierarchy) return;
            if (_building)
            {
                if (_deferredSet.Add(c)) _deferred.Add(c);
                return;
            }
            if (!c._awake)
            {
                c._awake = true;
                if (c is MonoBehaviour) _behaviours.Add(c);
                Send(c, "Awake");
            }
            if (!c._enabledCalled && Enabled(c)) { c._enabledCalled = true; Send(c, "OnEnable"); }
        }

        internal static void WakeDeferred()
        {
            Component[] list = _deferred.OrderBy(c => c.GetType().GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0).ToArray();
            _deferred.Clear();
            _deferredSet.Clear();
            foreach (Component c in list) Wake(c);
        }

        internal static void EnableChanged(Behaviour b)
        {
            if (b._enabled && !b._enabledCalled) { b._enabledCalled = true; Send(b, "OnEnable"); }
            else if (!b._enabled && b._enabledCalled) { b._enabledCalled = false; Send(b, "OnDisable"); }
        }

        internal static void Destroy(Object o, bool now)
        {
            if (o == null) return;
            if (now || !_inFrame) DestroyNow(o);
            else if (!_lateDestroys.Contains(o)) _lateDestroys.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject go)
            {
                if (go.Live && go.activeInHierarchy) DisableTree(go);
                var all = new List<GameObject>();
                AddTree(go.transform, all);
                foreach (GameObject g in all)
                    foreach (Component c in g._components.ToArray())
                        if (c._awake && !c._destroyed) { c._awake = false; Send(c, "OnDestroy"); }
                go.transform._parent?._children.Remove(go.transform);
                go.transform._parent = null;
                foreach (GameObject g in all)
                {
                    g._destroyed = true;
                    foreach (Component c in g._components) c._destroyed = true;
                }
            }
            else if (o is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour mb) StopCoroutines(mb);
                if (c._enabledCalled) { c._enabledCalled = false; Send(c, "OnDisable"); }
                if (c._awake) { c._awake = false; Send(c, "OnDestroy"); }
                c._destroyed = true;
                c._go._components.Remove(c);
            }
            else o._destroyed = true;
        }

        private static MethodInfo Method(Type type, string name)
        {
            lock (_methods)
            {
                if (_methods.TryGetValue((type, name), out MethodInfo m)) return m;
                for (Type t = type; m == null && t != null && t != typeof(Component); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                return _methods[(type, name)] = m;
            }
        }

        private static void Send(Component c, string message)
        {
            MethodInfo m = Method(c.GetType(), message);
            if (m == null) return;
            object result = Call(c, m, null);
            if (result is IEnumerator routine && c is MonoBehaviour mb && !mb._destroyed && mb.gameObject.activeInHierarchy)
                StartCoroutine(mb, routine);
        }

        private static object Call(object target, MethodInfo m, object[] args)
        {
            object result = null;
            Catch(() => result = m.Invoke(target, args));
            return result;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            _coroutines.Add(co);
            Step(co);
            return co;
        }

        private static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in _coroutines) if (co._owner == owner) co._done = true;
        }

        private static bool Ready(Coroutine co)
        {
            switch (co._wait)
            {
                case null: return _frame > co._frame;
                case WaitForSeconds _: return _frame > co._frame && Time.time >= co._until - 1e-4f;
                case WaitForEndOfFrame _: return _frame > co._frame || !co._inRunPhase;
                case Coroutine other: return other._done;
            }
            PropertyInfo p;
            Type type = co._wait.GetType();
            lock (_waitProps)
                if (!_waitProps.TryGetValue(type, out p))
                    _waitProps[type] = p = type.GetProperty("keepWaiting") ?? type.GetProperty("isDone");
            if (p == null || p.PropertyType != typeof(bool)) return _frame > co._frame;
            bool value = (bool)p.GetValue(co._wait);
            return p.Name == "isDone" ? value : !value;
        }

        private static void Step(Coroutine co)
        {
            while (!co._done)
            {
                IEnumerator top = co._stack.Peek();
                bool moved = false;
                try { moved = top.MoveNext(); }
                catch (Exception e) { co._done = true; Debug.LogException(e); return; }
                if (!moved)
                {
                    co._stack.Pop();
                    if (co._stack.Count == 0) co._done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { co._stack.Push(nested); continue; }
                co._wait = current;
                co._frame = _frame;
                co._inRunPhase = _runPhase;
                if (current is WaitForSeconds w) co._until = Time.time + w._seconds;
                return;
            }
        }
    }
}
