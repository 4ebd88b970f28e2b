/*
 * Sends analytics events to a static Java Send method, creating the class handle on each call, and
 * lists the event names in use.
 */
using UnityEngine;


public class AppMetrica : MonoBehaviour
{
    private const string JavaClassPath = "com.acme.sdk.Analytics";

    /// <summary>
    /// тип события и значение, которое нужно передать
    /// Пример: SendEventJson(AppMetrica.AppMetricaEvents.Action, "{\"level_1\":{\"step1\":2}}")
    /// </summary>
    public static void SendEventJson(string eventName, string param)
    {
        AndroidJavaClass jc = new AndroidJavaClass(JavaClassPath);
        jc.CallStatic("Send", eventName, param);
    }

    public class AppMetricaEvents
    {
        /// <summary>
        /// These are plain static fields, not constants, so any code can reassign an event name for
        /// the rest of the run.
        /// </summary>
        public static string StartLevel = "GAME.level.start";
        public static string CompleteLevel = "GAME.level.complete";
        public static string Action = "GAME.level.action";
        public static string ErrorAction = "GAME.level.error.action";
        public static string GroupAdv= "GAME.adv";
    }
}
