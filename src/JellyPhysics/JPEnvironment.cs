/*
 * Loads the environment config on the first read and caches it in _config for every later read;
 * Type reads through the same cache.
 */
using Wooga.Foundation.Json;

namespace JellyPhysics
{
    public static class JPEnvironment
    {
        private static EnvironmentConfig _config;

        /// <summary>
        /// Loaded from the Environment config on first use.
        /// </summary>
        public static EnvironmentConfig Config
        {
            get
            {
                // If loading yields null, _config stays null, so the next read tries to load
                // again.
                if (_config == null)
                {
                    _config = (EnvironmentConfig)JsonWrapper.LoadJSON(ResourceLocator.ENVIRONMENT_CONFIG_PATH + "Environment", typeof(EnvironmentConfig));
                }
                return _config;
            }
        }

        public static string Type
        {
            get { return Config.Type; }
        }
    }
}
