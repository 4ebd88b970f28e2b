// Stand-in for the Unity engine: Component, the base of everything attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _go;
        internal bool _awake, _enabledCalled, _started;

        public GameObject gameObject => _go;
        public Transform transform => _go?._transform;
        internal override string GetName() => _go?.name;
        internal override void SetName(string value) => _go.name = value;
        public string tag { get => _go.tag; set => _go.tag = value; }

        public virtual string DescribeForScreen() => null;

        public T GetComponent<T>() => _go.GetComponent<T>();
        public Component GetComponent(Type type) => _go.GetComponent(type);
        public T[] GetComponents<T>() => _go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => _go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _go.GetComponentsInChildren<T>(includeInactive);
    }
}
