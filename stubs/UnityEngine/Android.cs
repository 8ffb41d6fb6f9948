// Stand-in for the Unity engine's bridge to Android classes: a device whose package manager knows
// the apps on its list of installed apps (empty until the example's "install" adds one).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal static List<string> installedApps = new List<string>();
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "getLaunchIntentForPackage" && !installedApps.Contains((string)args[0])) return default(T);
            return (T)(object)new AndroidJavaObject(className + "." + methodName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
