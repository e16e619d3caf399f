// Stand-in for the engine's Java bridge (AndroidJavaClass, AndroidJavaObject). There is no Java
// VM: every call is recorded in Calls as "<class or object> <method> <args>" and logged. A call
// with a result answers from Answers, first by "<method> <first argument>", then by "<method>";
// with no entry a string is "" and any other result its default.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static List<string> Calls = new List<string>();
        public static Dictionary<string, string> Answers = new Dictionary<string, string>();

        protected string name;

        public AndroidJavaObject(string name)
        {
            this.name = name;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(name + "." + fieldName);
        }

        public void Dispose()
        {
        }

        protected T Answer<T>(string methodName, object[] args)
        {
            string call = (name + " " + methodName + " " + string.Join(" ", args)).TrimEnd();
            Calls.Add(call);
            Debug.Log("java: " + call);
            if ((args.Length > 0 && Answers.TryGetValue(methodName + " " + args[0], out string answer)) || Answers.TryGetValue(methodName, out answer))
                return (T)Convert.ChangeType(answer, typeof(T));
            return typeof(T) == typeof(string) ? (T)(object)"" : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Answer<string>(methodName, args);
        }
    }
}
