// Replacement of Zenject: the DI container (bindings, resolution, injection, prefab instantiation).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Zenject
{
    /// <summary>
    /// Carries no Id, Optional or Source settings, unlike Zenject's InjectAttribute, so each marked
    /// member is resolved by its type alone.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property)]
    public class InjectAttribute : Attribute { }

    public class ZenjectException : Exception
    {
        public ZenjectException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class InjectContext
    {
        public InjectContext(DiContainer container) { Container = container; }
        public DiContainer Container { get; }
    }

    internal class Binding
    {
        public readonly List<Type> Contracts = new List<Type>();
        public Type Concrete, WhenInto;
        public Func<InjectContext, object> Method; // null: construct Concrete
        public Transform Parent;
        public bool Single, NonLazy, HasInstance;
        public object Instance;
    }

    public class DiContainer
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        readonly List<Binding> _bindings = new List<Binding>();
        readonly Dictionary<Type, object> _singles = new Dictionary<Type, object>();
        readonly List<Type> _building = new List<Type>();
        readonly HashSet<object> _pending = new HashSet<object>();

        public Binder<T> Bind<T>() => new Binder<T>(Add(typeof(T), new[] { typeof(T) }));

        public Binder<T> BindInterfacesAndSelfTo<T>() =>
            new Binder<T>(Add(typeof(T), typeof(T).GetInterfaces().Append(typeof(T))));

        public Binder<T> BindInstance<T>(T instance) => Bind<T>().FromInstance(instance);

        public void DeclareSignal<TSignal>() where TSignal : ISignal => BindInterfacesAndSelfTo<TSignal>().AsSingle();

        Binding Add(Type concrete, IEnumerable<Type> contracts)
        {
            var binding = new Binding { Concrete = concrete };
            binding.Contracts.AddRange(contracts);
            _bindings.Add(binding);
            return binding;
        }

        public T Resolve<T>() => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (type == typeof(DiContainer)) return this;
            if (type == typeof(InjectContext)) return new InjectContext(this);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var binding in Matching(type.GetGenericArguments()[0])) list.Add(Provide(binding));
                return list;
            }
            var found = Matching(type);
            if (found.Count == 1) return Provide(found[0]);
            throw Error((found.Count == 0 ? "Unable to resolve '" : "Found several bindings of '") + Name(type) + "'");
        }

        internal List<T> ResolveAll<T>() => ((List<T>)Resolve(typeof(List<T>))).Distinct().ToList();

        internal void ResolveNonLazy()
        {
            foreach (var binding in _bindings.Where(b => b.NonLazy).ToList()) Provide(binding);
        }

        List<Binding> Matching(Type contract)
        {
            var target = _building.Count > 0 ? _building[_building.Count - 1] : null;
            var all = _bindings.Where(b => b.Contracts.Contains(contract)).ToList();
            var conditional = all.Where(b => b.WhenInto != null && target != null && b.WhenInto.IsAssignableFrom(target)).ToList();
            return conditional.Count > 0 ? conditional : all.Where(b => b.WhenInto == null).ToList();
        }

        object Provide(Binding binding)
        {
            object value;
            if (binding.Method == null)
            {
                if (binding.Single && _singles.TryGetValue(binding.Concrete, out value)) return value;
                value = Instantiate(binding.Concrete);
                if (binding.Single) _singles[binding.Concrete] = value;
                return value;
            }
            if (binding.HasInstance) return binding.Instance;
            value = binding.Method(new InjectContext(this));
            if (value != null && _pending.Remove(value)) Inject(value);
            if (binding.Single)
            {
                binding.Instance = value;
                binding.HasInstance = true;
            }
            return value;
        }

        internal object Instantiate(Type type)
        {
            if (_building.Contains(type)) throw Error("Circular dependency on '" + Name(type) + "'");
            _building.Add(type);
            try
            {
                var ctors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                var ctor = ctors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute)))
                           ?? ctors.Where(c => c.IsPublic).OrderBy(c => c.GetParameters().Length).FirstOrDefault();
                if (type.IsAbstract || ctor == null || typeof(Component).IsAssignableFrom(type))
                    throw Error("Cannot construct '" + Name(type) + "'");
                var args = ctor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
                var obj = ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, args, null);
                InjectMembers(obj);
                return obj;
            }
            catch (Exception e) when (!(e is ZenjectException))
            {
                throw Error(e.GetType().Name + ": " + e.Message, e);
            }
            finally
            {
                _building.RemoveAt(_building.Count - 1);
            }
        }

        public void Inject(object obj)
        {
            _pending.Remove(obj);
            _building.Add(obj.GetType());
            try
            {
                InjectMembers(obj);
            }
            catch (Exception e) when (!(e is ZenjectException))
            {
                throw Error(e.GetType().Name + ": " + e.Message, e);
            }
            finally
            {
                _building.RemoveAt(_building.Count - 1);
            }
        }

        void InjectMembers(object obj)
        {
            var chain = new List<Type>();
            for (var t = obj.GetType(); t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
            foreach (var t in chain)
            {
                foreach (var field in t.GetFields(Declared).Where(f => f.IsDefined(typeof(InjectAttribute))))
                    field.SetValue(obj, Resolve(field.FieldType));
                foreach (var property in t.GetProperties(Declared).Where(p => p.IsDefined(typeof(InjectAttribute))))
                    property.SetValue(obj, Resolve(property.PropertyType));
            }
            foreach (var t in chain)
                foreach (var method in t.GetMethods(Declared).Where(m => m.IsDefined(typeof(InjectAttribute))))
                {
                    var args = method.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
                    method.Invoke(obj, BindingFlags.DoNotWrapExceptions, null, args, null);
                }
        }

        // Scene objects waiting for injection: injected at the latest when resolved.
        internal void QueueForInject(IEnumerable<object> objects)
        {
            foreach (var obj in objects) _pending.Add(obj);
        }

        internal void InjectQueued(IEnumerable<object> objects)
        {
            foreach (var obj in objects)
                if (_pending.Contains(obj)) Inject(obj);
        }

        public GameObject InstantiatePrefab(Object prefab, Transform parent)
        {
            var source = prefab as GameObject ?? ((Component)prefab).gameObject;
            bool active = source.activeSelf;
            source.SetActive(false);
            GameObject clone;
            try
            {
                clone = Object.Instantiate(source, parent);
            }
            finally
            {
                source.SetActive(active);
            }
            foreach (var behaviour in clone.GetComponentsInChildren<MonoBehaviour>(true)) Inject(behaviour);
            clone.SetActive(active);
            return clone;
        }

        public T InstantiatePrefabForComponent<T>(Object prefab, Transform parent) =>
            InstantiatePrefab(prefab, parent).GetComponentsInChildren<Component>(true).OfType<T>().First();

        internal object FindInScene(Type type)
        {
            var all = SceneManager.GetActiveScene().GetRootGameObjects()
                .SelectMany(g => g.GetComponentsInChildren<Component>(true)).Where(type.IsInstanceOfType).ToList();
            var found = all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.FirstOrDefault();
            if (found == null) throw Error("No component '" + Name(type) + "' in the scene");
            return found;
        }

        internal object NewComponent(Type type, Transform parent)
        {
            var go = new GameObject(type.Name);
            go.SetActive(false);
            go.transform.SetParent(parent, false);
            var component = go.AddComponent(type);
            Inject(component);
            go.SetActive(true);
            return component;
        }

        ZenjectException Error(string message, Exception inner = null)
        {
            var chain = _building.AsEnumerable().Reverse().Select(t => "'" + Name(t) + "'");
            return new ZenjectException(message + (_building.Count > 0 ? " while building " + string.Join(" <- ", chain) : ""), inner);
        }

        static string Name(Type t)
        {
            var prefix = t.DeclaringType != null && !t.IsGenericParameter ? Name(t.DeclaringType) + "." : "";
            int tick = t.Name.IndexOf('`');
            if (!t.IsGenericType || tick < 0) return prefix + t.Name;
            return prefix + t.Name.Substring(0, tick) + "<" + string.Join(", ", t.GetGenericArguments().Select(Name)) + ">";
        }
    }
}
