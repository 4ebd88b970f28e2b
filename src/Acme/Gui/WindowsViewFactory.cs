using UnityEngine;
using Zenject;

namespace Acme.Gui
{
    /// <summary>
    /// Makes the one view T from the prefab that only this factory is given.
    /// </summary>
    public class WindowsViewFactory<T> : IFactory<T> where T : Object
    {
        readonly T _prefab;
        readonly PrefabsFactory _factory;

        public WindowsViewFactory(T prefab, PrefabsFactory factory)
        {
            _prefab = prefab;
            _factory = factory;
        }

        public T Create()
        {
            return _factory.Create(_prefab);
        }
    }
}
