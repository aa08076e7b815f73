// Stand-in for Unity's engine (UnityEngine): AndroidJavaObject, which prints each Java object made (there is no Java here).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            Print("new " + className, args);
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
}
