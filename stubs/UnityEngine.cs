// Stand-in for the Unity engine (UnityEngine), which is not rebuilt here: only the members that
// the actions in src/ call, enough for them to run outside Unity.
using System;

namespace UnityEngine
{
    /// <summary>Base of everything an FsmObject holds.</summary>
    public class Object
    {
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>The device this runs on, as far as the console can tell.</summary>
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName + "-device"; } }

        public static string deviceModel { get { return Environment.MachineName; } }

        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
