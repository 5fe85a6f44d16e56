/*
 * The exception for a config fault; it carries only a message.
 */
using System;

namespace JellyPhysics
{
    public class ConfigException : Exception
    {
        public ConfigException(string message) : base(message)
        {
        }
    }
}
