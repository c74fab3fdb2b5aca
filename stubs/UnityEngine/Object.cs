// A plain stand-in for part of the Unity engine, which can't run here: objects, their lifetime and
// Unity's null, where a destroyed object compares equal to null.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        internal static readonly List<Object> pendingDestroy = new List<Object>();

        internal bool destroyed;

        public string name { get; set; }

        /// <summary>
        /// Deferred to the end of the frame, as in Unity.
        /// </summary>
        public static void Destroy(Object obj)
        {
            pendingDestroy.Add(obj);
        }

        /// <summary>
        /// There is only one scene here, so every object already lives until the program ends.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>
        /// The live objects of type T on active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        static bool IsAlive(Object obj) => obj is not null && !obj.destroyed;

        public static bool operator ==(Object first, Object second) => IsAlive(first) || IsAlive(second) ? ReferenceEquals(first, second) : true;

        public static bool operator !=(Object first, Object second) => !(first == second);
    }
#pragma warning restore CS0660, CS0661

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }
}
