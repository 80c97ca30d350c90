// Stand-in for Unity's UnityEngine.AndroidJavaObject and AndroidJavaClass (engine Java bridge): no Android here, so every call is printed as an "[android] " line and recorded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // Host only: every Java call made since start (or Engine.Reset), in order, as printed.
        public static readonly List<string> CallLog = new List<string>();

        static AndroidJavaObject()
        {
            Engine.Resetting += () => CallLog.Clear();
        }

        // What this object stands for, e.g. "android.content.Intent" or "android.net.Uri.parse(...)".
        private readonly string _label;

        public AndroidJavaObject(string className, params object[] args)
            : this(new Label(className), "new " + className + Arguments(args))
        {
        }

        // Marks the constructor below apart from the Java-style one that takes any arguments.
        internal readonly struct Label
        {
            public readonly string Text;
            public Label(string text) { Text = text; }
        }

        // For AndroidJavaClass and call results: stands for `label`; `record` is printed when not null.
        internal AndroidJavaObject(Label label, string record)
        {
            _label = label.Text;
            if (record != null) Record(record);
        }

        public void Call(string methodName, params object[] args)
        {
            Record(_label + "." + methodName + Arguments(args));
        }

        public T Call<T>(string methodName, params object[] args)
        {
            string call = _label + "." + methodName + Arguments(args);
            Record(call);
            return Result<T>(call);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Record(_label + "." + methodName + Arguments(args));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            string call = _label + "." + methodName + Arguments(args);
            Record(call);
            return Result<T>(call);
        }

        // A static field reads as its own qualified name (a string) or as an object standing for it.
        public T GetStatic<T>(string fieldName)
        {
            string field = _label + "." + fieldName;
            Record("get " + field);
            return Result<T>(field);
        }

        public void SetStatic<T>(string fieldName, T value)
        {
            Record("set " + _label + "." + fieldName + " = " + Describe(value));
        }

        public void Dispose() { }

        public override string ToString() => _label;

        private static T Result<T>(string label)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(new Label(label), null);
            if (typeof(T) == typeof(string))
                return (T)(object)label;
            return default(T);
        }

        private static void Record(string text)
        {
            CallLog.Add(text);
            Console.Out.WriteLine("[android] " + text);
        }

        private static string Arguments(object[] args)
        {
            StringBuilder sb = new StringBuilder("(");
            if (args != null)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    if (i > 0) sb.Append(", ");
                    sb.Append(Describe(args[i]));
                }
            }
            return sb.Append(')').ToString();
        }

        private static string Describe(object value)
        {
            if (value == null) return "null";
            if (value is string s) return "\"" + s + "\"";
            if (value is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(new Label(className), null)
        {
        }
    }
}
