/*
 * Thin wrapper over one Java object. Each method calls the named Java method through
 * AndroidJavaObject and passes the arguments as given; Get returns the typed result.
 */
using UnityEngine;

namespace Acme.Ad
{
    public class AndroidBridge
    {
        private readonly AndroidJavaObject _proxy;

        public AndroidBridge(AndroidJavaObject proxy)
        {
            _proxy = proxy;
        }

        public void Invoke(string method)
        {
            _proxy.Call(method);
        }

        /// <summary>
        /// Calls a static method of the wrapped object's class rather than a method on the
        /// instance.
        /// </summary>
        public void InvokeStatic<T, T2>(string method, T argument, T2 argument2)
        {
            _proxy.CallStatic(method, argument, argument2);
        }

        public void Invoke<T>(string method, T value)
        {
            _proxy.Call(method, value);
        }

        public void Invoke<T, T2>(string method, T value, T2 value2)
        {
            _proxy.Call(method, value, value2);
        }

        public T Get<T>(string method)
        {
            return _proxy.Call<T>(method);
        }
    }
}
