// A plain stand-in for Unity's bridge to Java on an Android phone, written from the scripts' calls: no
// Java runs. Every call is written to standard output and kept in order in AndroidJavaObject.calls as
// class.method(args), each Java object shown by what made it (a java.lang.String by its text). A call
// whose result is a Java object answers with a new stand-in object, any other with the type's default.
// runOnUiThread runs its runnable at once (the stand-in has one thread), and calls on
// org.roid.sharp.ILBridge go on to that bridge's stand-in.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        public static readonly List<string> calls = new List<string>();

        protected string made;

        protected AndroidJavaObject() { }

        public AndroidJavaObject(string className, params object[] args)
        {
            made = className == "java.lang.String" ? Show(args[0]) : "new " + className + "(" + ShowAll(args) + ")";
        }

        public void Call(string methodName, params object[] args) => Record(methodName, args);

        public T Call<T>(string methodName, params object[] args) => Result<T>(Record(methodName, args));

        public void CallStatic(string methodName, params object[] args) => Record(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args) => Result<T>(Record(methodName, args));

        public T GetStatic<T>(string fieldName) => Result<T>(Record(fieldName, null));

        private string Record(string member, object[] args)
        {
            string call = made + "." + member + (args == null ? "" : "(" + ShowAll(args) + ")");
            System.Console.WriteLine("java: " + call);
            calls.Add(call);
            if (member == "runOnUiThread")
                ((AndroidJavaRunnable)args[0])();
            if (made == "org.roid.sharp.ILBridge")
                org.roid.sharp.ILBridge.Called(member, args);
            return call;
        }

        private static T Result<T>(string call) =>
            typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject { made = call } : default;

        private static string ShowAll(object[] args) => string.Join(", ", args.Select(Show));

        private static string Show(object arg) => arg switch
        {
            AndroidJavaObject o => o.made,
            string s => "\"" + s + "\"",
            bool b => b ? "true" : "false",
            AndroidJavaRunnable r => r.Method.Name,
            _ => arg.ToString()
        };
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            made = className;
        }
    }
}
