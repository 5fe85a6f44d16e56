using System;
using System.Collections.Generic;
using UnityEngine;

namespace JellyPhysics
{
    /// <summary>
    /// One MonoBehaviour of each type, each on its own GameObject. A persistent one is meant to
    /// outlive scene loads; the engine stand-in has one scene, so every one does.
    /// </summary>
    public static class MonoSingletons
    {
        private static readonly Dictionary<Type, MonoBehaviour> _instances = new Dictionary<Type, MonoBehaviour>();

        public static bool Has<T>() where T : MonoBehaviour
        {
            return _instances.ContainsKey(typeof(T));
        }

        public static T Add<T>(bool persistent) where T : MonoBehaviour, new()
        {
            T instance = new GameObject(typeof(T).Name).AddComponent<T>();
            _instances[typeof(T)] = instance;
            return instance;
        }

        /// <summary>
        /// Adds the singleton when there is none yet.
        /// </summary>
        public static T Get<T>(bool persistent) where T : MonoBehaviour, new()
        {
            if (!Has<T>())
            {
                return Add<T>(persistent);
            }
            return (T)_instances[typeof(T)];
        }
    }
}
