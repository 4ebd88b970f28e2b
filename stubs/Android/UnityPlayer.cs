// Stand-in for Unity's Java player (com.unity3d.player.UnityPlayer) and its activity, which holds the ad SDK's proxy.
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Android
{
    [JavaClass("com.unity3d.player.UnityPlayer")]
    public class UnityPlayer
    {
        public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

        internal static void Reset()
        {
            currentActivity = new UnityPlayerActivity();
            UnityPlayerActivity.proxy = new AdProxy();
        }

        // Java to Unity: the message reaches the active object of that name in the next frame, from the Java thread to the main loop.
        public static void UnitySendMessage(string objectName, string methodName, string argument)
        {
            Java.Record("com.unity3d.player.UnityPlayer", "UnitySendMessage", objectName, methodName, argument);
            Engine.Post(() => Deliver(objectName, methodName, argument));
        }

        private static void Deliver(string objectName, string methodName, string argument)
        {
            var target = GameObject.Find(objectName);
            if (target == null)
            {
                Debug.LogWarning("UnitySendMessage: object " + objectName + " not found!");
                return;
            }
            var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            foreach (var component in target.GetComponents<MonoBehaviour>())
            {
                var method = component.GetType().GetMethods(flags).FirstOrDefault(m => m.Name == methodName
                    && (m.GetParameters().Length == 0 || (m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(string))));
                if (method != null) method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { argument });
            }
        }
    }

    [JavaClass("com.unity3d.player.UnityPlayerActivity")]
    public class UnityPlayerActivity
    {
        public static AdProxy proxy = new AdProxy();
    }
}
