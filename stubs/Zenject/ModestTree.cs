// Replacement of Zenject: the ModestTree helpers (Assert, string and delegate extensions).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace ModestTree
{
    public static class Assert
    {
        public static void That(bool condition, string message, params object[] args)
        {
            if (!condition) throw new ZenjectException(args.Length == 0 ? message : message.Fmt(args));
        }

        public static void Warn(bool condition, Func<string> message)
        {
            if (!condition) Debug.LogWarning(message());
        }
    }

    public static class MiscExtensions
    {
        /// <summary>
        /// Passes null and Type arguments to string.Format unchanged; ModestTree's Fmt writes NULL
        /// and readable type names.
        /// </summary>
        public static string Fmt(this string format, params object[] args) => string.Format(format, args);

        public static bool IsEmpty<T>(this IEnumerable<T> items) => !items.Any();
    }
}

namespace ModestTree.Util
{
    public static class DelegateExtensions
    {
        public static string ToDebugString(this Delegate method) => method.Method.DeclaringType?.Name + "." + method.Method.Name;
    }
}
