// Stand-in for the engine's GameObject: holds components and calls their messages as the engine does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        private const BindingFlags MessageFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly List<Component> _components = new List<Component>();

        /// <summary>
        /// Starts with no components, where Unity always gives a new GameObject a Transform.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Calls only Awake, and calls it whether or not the object is active. Unity also calls
        /// OnEnable and, before the first Update, Start on an active object, and defers all of
        /// these on an inactive one.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.name = name;
            component.gameObject = this;
            _components.Add(component);
            Call(component, "Awake", null);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in _components)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }

        /// <summary>
        /// A component without the named method is passed over silently, where Unity's SendMessage
        /// by default logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in _components.ToArray())
            {
                Call(component, methodName, value);
            }
        }

        private static void Call(Component component, string methodName, object value)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, MessageFlags);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
