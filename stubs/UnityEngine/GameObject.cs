// Stand-in for the Unity engine: GameObject (active state, components, searches).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal Transform _transform;
        internal bool _activeSelf = true, _asset, _dontDestroy;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            base.SetName(name);
            _transform = new Transform();
            Attach(_transform);
            Engine.Created(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        /// <summary>
        /// This stub accepts any int. Unity rejects a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// This stub stores any string. Unity throws when the tag is not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && !_destroyed && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy);
        internal bool Live => !_asset && !_destroyed;

        public void SetActive(bool value)
        {
            if (value == _activeSelf || _destroyed) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (was != activeInHierarchy && !_asset) Engine.Activation(this, !was);
        }

        internal void Attach(Component c)
        {
            c._go = this;
            _components.Add(c);
        }

        internal Component AddRaw(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(RectTransform) && !(_transform is RectTransform)) _transform.BecomeRect();
                return _transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                foreach (Type need in r.types)
                    if (need != null && !need.IsAbstract && !need.IsInterface && GetComponent(need) == null) AddComponent(need);
            bool isTransform = typeof(Transform).IsAssignableFrom(type);
            Component c = AddRaw(type);
            if (isTransform) return c;
            Cloner.FillEmpty(c, 0);
            if (!_asset && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
                if (!c._destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() => Collect<T>(false, false);
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = Collect<T>(true, includeInactive);
            return all.Length > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Collect<T>(true, includeInactive);

        private T[] Collect<T>(bool children, bool inactive) => Collect(typeof(T), children, inactive).ConvertAll(c => (T)(object)c).ToArray();

        internal List<Component> Collect(Type type, bool children, bool inactive)
        {
            var found = new List<Component>();
            if (children) Walk(this, type, inactive, found);
            else
                foreach (Component c in _components)
                    if (!c._destroyed && type.IsInstanceOfType(c)) found.Add(c);
            return found;
        }

        private static void Walk(GameObject go, Type type, bool inactive, List<Component> found)
        {
            if (!inactive && !go.activeInHierarchy) return;
            foreach (Component c in go._components)
                if (!c._destroyed && type.IsInstanceOfType(c)) found.Add(c);
            foreach (Transform child in go._transform._children.ToArray()) Walk(child.gameObject, type, inactive, found);
        }

        /// <summary>
        /// Only an exact name match on an active scene object is found here. Unity also accepts a
        /// name containing '/' and walks the hierarchy as a path.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.activeInHierarchy && go.name == name)
                    return go;
            return null;
        }
    }
}
