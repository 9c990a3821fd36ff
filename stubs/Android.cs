// Stand-in for the phone (not Android): the activity, its package manager and the launch intents of installed packages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>The stand-in phone has no package installed unless a test installs one.</summary>
        public static HashSet<string> installedPackages = new HashSet<string>();
        readonly string kind;

        public AndroidJavaObject(string kind) { this.kind = kind; }

        public T Call<T>(string methodName, params object[] args) => (T)(object)(methodName switch
        {
            "getPackageManager" when kind == "activity" => new AndroidJavaObject("packageManager"),
            "getLaunchIntentForPackage" when kind == "packageManager" =>
                installedPackages.Contains((string)args[0]) ? new AndroidJavaObject("intent") : null,
            _ => throw new InvalidOperationException(kind + " has no method " + methodName),
        });
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) => fieldName == "currentActivity"
            ? (T)(object)new AndroidJavaObject("activity")
            : throw new InvalidOperationException("no static field " + fieldName);
    }
}
