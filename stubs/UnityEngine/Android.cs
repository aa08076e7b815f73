// Stand-in for Unity's engine (UnityEngine): AndroidJavaObject and AndroidJavaClass, which print each Java call and return the type's default (there is no Java here).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Print("new " + className, args);
        }

        public void Call(string methodName, params object[] args)
        {
            Print(className + "." + methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Print(className + "." + methodName, args);
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Print(className + "." + methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Print(className + "." + methodName, args);
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            Print(className + "." + fieldName, null);
            return default(T);
        }

        protected static void Print(string what, object[] args)
        {
            string text = "Java: " + what;
            if (args != null)
            {
                string[] parts = new string[args.Length];
                for (int i = 0; i < args.Length; i++) parts[i] = args[i] == null ? "null" : args[i].ToString();
                text += "(" + string.Join(", ", parts) + ")";
            }
            Console.WriteLine(text);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
