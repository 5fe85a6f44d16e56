using System;
using System.Collections.Generic;

namespace JellyPhysics
{
    /// <summary>
    /// The services by the type they were added under; Get gives default(T) for one not added.
    /// </summary>
    public static class ServiceLocator
    {
        private static readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public static void Add<T>(T service)
        {
            _services[typeof(T)] = service;
        }

        public static T Get<T>()
        {
            object service;
            if (_services.TryGetValue(typeof(T), out service))
            {
                return (T)service;
            }
            return default(T);
        }

        public static bool Has<T>()
        {
            return _services.ContainsKey(typeof(T));
        }
    }
}
