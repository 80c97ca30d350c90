// Stand-in for Unity's UnityEngine.Debug (engine logging): prints each message as a "[log] " line and raises Application.logMessageReceived.
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Log(object message) => Write(message, LogType.Log);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogWarning(object message) => Write(message, LogType.Warning);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogError(object message) => Write(message, LogType.Error);

        public static void LogException(Exception exception)
        {
            string text = exception == null ? "Null" : exception.GetType().Name + ": " + exception.Message;
            string trace = exception?.StackTrace ?? string.Empty;
            Emit(text, trace, LogType.Exception);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Emit(text, CallerTrace(), type);
        }

        private static void Emit(string text, string stackTrace, LogType type)
        {
            Console.Out.WriteLine("[log] " + text);
            Application.RaiseLogMessage(text, stackTrace, type);
        }

        // "Class:Method()" per line, starting at the code that called Debug.
        private static string CallerTrace()
        {
            StackFrame[] frames = new StackTrace(3, false).GetFrames();
            StringBuilder sb = new StringBuilder();
            foreach (StackFrame frame in frames)
            {
                var method = frame.GetMethod();
                if (method == null) continue;
                string type = method.DeclaringType == null ? "" : method.DeclaringType.FullName;
                sb.Append(type).Append(':').Append(method.Name).Append("()\n");
            }
            return sb.ToString();
        }
    }
}
