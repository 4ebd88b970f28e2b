// Stand-in for the Java analytics (com.acme.sdk.Analytics) and crash reporter (com.acme.sdk.CrashReportHandler); the calls are the record.
namespace Android
{
    [JavaClass("com.acme.sdk.Analytics")]
    public class Analytics
    {
        public static void Send(string eventName, string json) { }
    }

    [JavaClass("com.acme.sdk.CrashReportHandler")]
    public class CrashReportHandler
    {
        public static void SendCrash(string message, string stackTrace) { }
    }
}
