// Stand-in for Unity's AndroidJavaObject/AndroidJavaClass: they reach the Java stand-ins of stubs/Android by Java class name.
using System;
using Android;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly Type _class;
        private readonly object _instance;

        internal AndroidJavaObject(Type javaClass, object instance)
        {
            _class = javaClass;
            _instance = instance;
        }

        public void Call(string methodName, params object[] args)
        {
            Java.Invoke(_class, _instance, false, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Java.Invoke(_class, _instance, false, methodName, args));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Java.Invoke(_class, null, true, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Java.Invoke(_class, null, true, methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Wrap<T>(Java.GetStatic(_class, fieldName));
        }

        private static T Wrap<T>(object value)
        {
            if (value == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value.GetType(), value);
            if (value is T t) return t;
            return (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Java.FindClass(className), null)
        {
        }
    }

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }
}
