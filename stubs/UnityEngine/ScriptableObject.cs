// Stand-in for Unity's ScriptableObject: a data object; CreateInstance runs its Awake and OnEnable.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            Cloner.FillDefaults(instance);
            EngineLoop.Assets.Add(instance);
            // A private Awake or OnEnable declared only in a base class is not found by this
            // lookup, unlike Unity, which calls it.
            foreach (string message in new[] { "Awake", "OnEnable" })
                type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                    ?.Invoke(instance, null);
            return instance;
        }
    }
}
