/*
 * Keeps a growing list of prefab instances under one parent and hands out inactive ones for reuse.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

namespace Lickster
{
    public class ObjectPool<T> where T : MonoBehaviour 
    {
        readonly List<T> _pool;
        readonly GameObject _prefab;
        readonly GameObject _parent;

        /// <summary>
        /// poolSize instances are made up front; with 0, the first Get creates one.
        /// </summary>
        public ObjectPool(int poolSize, GameObject parent, GameObject prefab)
        {
            _prefab = prefab;
            _parent = parent;

            _pool = new List<T>();
            for (int i = 0; i < poolSize; i++)
            {
                _pool.Add(Create());
            }
        }

        T Create()
        {
            return _parent.AddChild(_prefab).GetComponent<T>();
        }

        /// <summary>
        /// Reuses the first instance whose own active flag is off, or else creates and keeps a new
        /// one. The item comes back still inactive, so the caller must activate it or the next Get
        /// returns the same item.
        /// </summary>
        public T Get()
        {
            T item = _pool.FirstOrDefault(pooled => !pooled.gameObject.activeSelf);

            if (item != null)
                return item;

            item = Create();
            _pool.Add(item);
            return item;
        }

        public void Deactivate()
        {
            foreach (T item in _pool)
                item.gameObject.SetActive(false);
        }
    }
}
