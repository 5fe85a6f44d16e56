using System;

namespace JellyPhysics
{
    /// <summary>
    /// A value that may be absent. A value converts to it implicitly, a null one to None.
    /// </summary>
    public struct Option<T>
    {
        private readonly T _value;
        private readonly bool _hasValue;

        private Option(T value)
        {
            _value = value;
            _hasValue = value != null;
        }

        public bool HasValue
        {
            get { return _hasValue; }
        }

        public T Value
        {
            get
            {
                if (!_hasValue)
                {
                    throw new InvalidOperationException("Option has no value.");
                }
                return _value;
            }
        }

        public static implicit operator Option<T>(T value)
        {
            return new Option<T>(value);
        }

        public static implicit operator Option<T>(Option none)
        {
            return new Option<T>();
        }
    }
}
