/*
 * Holds configs keyed by their exact Type, along with an ABTestGroups string.
 */
using System.Collections.Generic;
using System;

namespace JellyPhysics
{

public class ConfigContainer
{
    public readonly Dictionary<Type, object> ConfigsByType;
    public readonly string ABTestGroups;

    public ConfigContainer ()
    {
        ConfigsByType = new Dictionary<Type, object>();
        ABTestGroups = string.Empty;
    }

    public ConfigContainer (Dictionary<Type, object> configsByType, string abTestGroups)
    {
        ConfigsByType = configsByType;
        ABTestGroups = abTestGroups;
    }

    /// <summary>
    /// Lookup needs an exact type match; the cast throws when a value was stored under a Type it is
    /// not an instance of.
    /// </summary>
    public Option<T> Get<T>() {
        Type type = typeof(T);
        object ret;
        if(ConfigsByType.TryGetValue(type, out ret)) {
            return (T)ret;
        }
        return Option.None;
    }
}
}
