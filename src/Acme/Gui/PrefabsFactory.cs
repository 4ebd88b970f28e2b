using UnityEngine;
using Zenject;

namespace Acme.Gui
{
    /// <summary>
    /// Instantiates view prefabs through the container under the scene's UIRoot. The clone wakes
    /// injected (Awake, OnEnable), then stays inactive until it is shown.
    /// </summary>
    public class PrefabsFactory
    {
        readonly DiContainer _container;
        readonly UIRoot _root;

        public PrefabsFactory(DiContainer container, UIRoot root)
        {
            _container = container;
            _root = root;
        }

        public T Create<T>(T prefab) where T : Object
        {
            var view = _container.InstantiatePrefabForComponent<T>(prefab, _root.transform);
            (view as Component).gameObject.SetActive(false);
            return view;
        }
    }
}
