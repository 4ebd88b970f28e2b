// Stand-in for the Java VM behind Unity's JNI wrappers: Java class names mapped to the stand-in classes, calls dispatched, printed and recorded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace Android
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class JavaClassAttribute : Attribute
    {
        public JavaClassAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public static class Java
    {
        private static readonly Dictionary<string, Type> _classes = typeof(Java).Assembly.GetTypes()
            .Where(t => t.GetCustomAttribute<JavaClassAttribute>() != null)
            .ToDictionary(t => t.GetCustomAttribute<JavaClassAttribute>().Name);

        // Every call the Java side received, as "<java class>.<method>(<arguments>)"; cleared on Engine.Resetting.
        public static readonly List<string> Calls = new List<string>();

        static Java()
        {
            Engine.Resetting += Reset;
        }

        public static Type FindClass(string name)
        {
            Type type;
            if (name == null || !_classes.TryGetValue(name, out type))
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + name);
            return type;
        }

        public static string NameOf(Type type)
        {
            return type.GetCustomAttribute<JavaClassAttribute>().Name;
        }

        public static void Record(string javaClass, string method, params object[] args)
        {
            var line = javaClass + "." + method + "(" + string.Join(", ", (args ?? new object[0]).Select(Show)) + ")";
            lock (Calls) Calls.Add(line);
            Engine.Print("[android] " + line);
        }

        public static object Invoke(Type type, object instance, bool isStatic, string method, object[] args)
        {
            args = args ?? new object[0];
            // Only public methods declared on this class are searched, and the first with that
            // name and argument count wins; Java also finds inherited methods, and Unity picks the
            // overload from the argument types.
            var flags = BindingFlags.Public | BindingFlags.DeclaredOnly | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            var target = type.GetMethods(flags).FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
            if (target == null || (!isStatic && instance == null))
                throw new AndroidJavaException("java.lang.NoSuchMethodError: no " + (isStatic ? "static" : "non-static")
                    + " method with name='" + method + "' and " + args.Length + " arguments in class " + NameOf(type));
            Record(NameOf(type), method, args);
            var parameters = target.GetParameters();
            // Arguments of another type are converted with Convert.ChangeType, whereas a real call
            // whose signature, built from the argument types, matches no Java method fails
            // instead.
            var converted = args.Select((a, i) => a == null || parameters[i].ParameterType.IsInstanceOfType(a)
                ? a : Convert.ChangeType(a, parameters[i].ParameterType, CultureInfo.InvariantCulture)).ToArray();
            try
            {
                return target.Invoke(isStatic ? null : instance, converted);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public static object GetStatic(Type type, string name)
        {
            var field = type.GetField(name, BindingFlags.Public | BindingFlags.Static);
            if (field == null)
                throw new AndroidJavaException("java.lang.NoSuchFieldError: no static field with name='" + name + "' in class " + NameOf(type));
            return field.GetValue(null);
        }

        private static string Show(object value)
        {
            if (value == null) return "null";
            if (value is bool b) return b ? "true" : "false";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static void Reset()
        {
            lock (Calls) Calls.Clear();
            UnityPlayer.Reset();
            Native.Reset();
        }
    }
}
