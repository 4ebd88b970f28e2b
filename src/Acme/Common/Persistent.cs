/*
 * Keeps one component host alive across scene loads and lets static callers get, add or remove
 * components on it. The first instance to wake becomes the shared one, and any later copy destroys
 * its own GameObject at once. Get, Add and Remove read _instance directly, so they need that first
 * Awake to have run.
 */
using UnityEngine;

namespace Acme.Common
{
    public class Persistent : MonoBehaviour
    {
        private static Persistent _instance;

        void Awake()
        {
            if (_instance != null)
            {
                DestroyImmediate(gameObject);
            }
            else
            {
                DontDestroyOnLoad(this);
                _instance = this;
            }
        }
        
        public static T Get<T>() where T : Component
        {
            return _instance.gameObject.GetComponent<T>();
        }

        public static T Add<T>() where T : Component
        {
            return  _instance.gameObject.AddComponent<T>();
        }

        public static void Remove<T>() where T : Component
        {
            var component = _instance.GetComponent<T>();
            if (component != null)
            {
                DestroyImmediate(component);
            }
        }
    }
}
