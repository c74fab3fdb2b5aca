// A plain stand-in for part of the Unity engine, which can't run here: time, the application, the
// log, the keyboard and JSON.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    public enum LogType
    {
        Error,
        /// <summary>
        /// Only two of Unity's log types exist here, and Log has the value 1, where Unity gives it
        /// 3 after Error, Assert and Warning.
        /// </summary>
        Log
    }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static class Application
    {
        public static bool isPlaying { get; private set; } = true;

        public static event Action quitting;

        public static event LogCallback logMessageReceived;

        public static void Quit()
        {
            foreach (var behaviour in MonoBehaviour.all.ToList())
            {
                behaviour.Send("OnApplicationQuit");
            }

            quitting?.Invoke();
            isPlaying = false;
        }

        internal static void Log(object message, LogType type)
        {
            // With a handler subscribed, this stub passes the message only to that handler and
            // writes nothing to the console, whereas Unity still writes it to its own log.
            if (logMessageReceived != null)
            {
                logMessageReceived(message?.ToString(), "", type);
                return;
            }

            if (type == LogType.Error) Console.Error.WriteLine(message);
            else Console.WriteLine(message);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message, LogType.Log);

        public static void LogError(object message) => Application.Log(message, LogType.Error);
    }

    public static class Input
    {
        /// <summary>
        /// The characters typed this frame; the host sets it.
        /// </summary>
        public static string inputString { get; set; } = "";
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new SerializedFieldResolver() };

        /// <summary>
        /// Fills the public and [SerializeField] fields of the object from JSON.
        /// </summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }

        sealed class SerializedFieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)))
                    .Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }
    }
}
