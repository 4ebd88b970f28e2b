/*
 * Collects exceptions from unhandled .NET errors and from Unity's log, and forwards each distinct
 * one to a native crash reporting class on Android. The event handlers only queue a message and
 * its stack trace under a lock. Tick drains both queues in pairs and makes the native calls. It
 * subscribes in its constructor, so creating an instance is enough to start collecting.
 */
using System;
using System.Collections.Generic;
using Acme.Ad;
using UnityEngine;
using Zenject;

namespace Acme.Utils
{
    public class CrashHandler : ITickable
    {
        private readonly AndroidBridge _handler;

        /// <summary>
        /// Queued in step with _stackTrace: the nth message belongs to the nth trace.
        /// </summary>
        private readonly Queue<string> _messages = new Queue<string>();
        private readonly Queue<string> _stackTrace = new Queue<string>();
        /// <summary>
        /// Every stack trace seen so far. An exception with the same trace is queued only once, and
        /// the list is never trimmed.
        /// </summary>
        private readonly List<string> _cacheHandledExceptions = new List<string>();
        
        public CrashHandler()
        {
            AppDomain.CurrentDomain.UnhandledException += HandleException;
            Application.logMessageReceived += HandleLog;
            
            _handler = new AndroidBridge(new AndroidJavaClass("com.acme.sdk.CrashReportHandler"));
        }

        public void Tick()
        {
            // HandleException may run on another thread, so both sides lock the queues.
            lock (_messages)
            {
                while (_messages.Count > 0 && _stackTrace.Count > 0)
                {
                    SendCrash(_messages.Dequeue(), _stackTrace.Dequeue());
                }
            }
        }
        
        private void HandleException(object sender, UnhandledExceptionEventArgs eArgs)
        {
            var ex = (Exception)eArgs.ExceptionObject;

            // Missing-directory errors are only logged at Log level, which HandleLog ignores, so
            // they are not sent.
            if (ex.GetBaseException() is System.IO.DirectoryNotFoundException)
            {
                Debug.Log(ex.Message + "\n" + ex.StackTrace);
            }
            else
            {
                HandleLog(ex.Message, ex.StackTrace, LogType.Exception);
            }
        }

        private void HandleLog(string message, string stackTraceString, LogType type)
        {
            // Only exceptions go on; warnings, errors and plain logs return here.
            if (type != LogType.Exception)
                return;

            lock (_messages)
            {
                if (_cacheHandledExceptions.Contains(stackTraceString))
                    return;

                _cacheHandledExceptions.Add(stackTraceString);
            
                // The message is prefixed with the log type, for example "Exception:" followed by
                // the exception text.
                _messages.Enqueue(type + ":" + message);
                _stackTrace.Enqueue(stackTraceString);
            }
        }

        private void SendCrash(string message, string stackTrace)
        {
            _handler.InvokeStatic("SendCrash", message, stackTrace);
        }
    }
}
