/*
 * Loads every listed config from the bundle at construction. FetchAndWait then builds a pending
 * set from the server's JSON laid over a copy of the bundled configs, and SwitchToPendingConfigs
 * later makes that set current. GetConfig and CurrentABTestGroups read only the current
 * ConfigContainer, so a fetch changes nothing they return until the switch. A fetch may run on a
 * worker thread, so the lock covers the pending set and the AB test list against a switch or
 * cleanup at the same moment.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Wooga.Foundation.Json;
using Wooga.Services.ConfigService;

namespace JellyPhysics
{
    /// <summary>
    /// Serves the bundled configs until a fetch from the remote config server brings others. Fetched
    /// configs wait as pending until SwitchToPendingConfigs; a type the server lacks keeps its
    /// bundled config.
    /// </summary>
    public class RemoteConfigServiceHandler
    {
        /// <summary>
        /// Maps each config type both to its bundled resource file name and to its key in the
        /// fetched set; a type must be listed here to be loaded or fetched at all.
        /// </summary>
        public static Dictionary<Type, string> ConfigFileNamesByType = new Dictionary<Type, string>
        {
            { typeof(GameConfig), "GameConfig" },
            { typeof(FeatureConfig), "FeatureConfig" },
            { typeof(WorldSceneConfig), "WorldSceneConfig" },
            { typeof(LevelDefOverrideConfig), "LevelDefOverrideConfig" },
            { typeof(LevelObstacleOverrideConfig), "LevelObstacleOverrideConfig" },
            { typeof(MapNodeOverrideConfig), "MapNodeOverrideConfig" },
            { typeof(PaymentConfig), "PaymentConfig" },
            { typeof(OffersConfig), "OffersConfig" }
        };

        private readonly object _lock = new object();
        private readonly Dictionary<Type, object> _bundledConfigs = new Dictionary<Type, object>();
        private ConfigContainer _currentConfigs;
        private ConfigContainer _pendingConfigs;
        private List<SbsAbTestConfig> _abTests = new List<SbsAbTestConfig>();
        private string _abTestPinning = string.Empty;

        public RemoteConfigServiceHandler(bool fetchAsyncOnStart)
        {
            foreach (KeyValuePair<Type, string> fileNameType in ConfigFileNamesByType)
            {
                _bundledConfigs[fileNameType.Key] = JsonWrapper.LoadJSON(ResourceLocator.CONFIG_BUNDLE_PATH + fileNameType.Value, fileNameType.Key);
            }
            // Bundled configs carry no AB test groups, hence the empty group string.
            _currentConfigs = new ConfigContainer(_bundledConfigs, string.Empty);

            if (fetchAsyncOnStart)
            {
                // Runs on a thread-pool thread and its result is dropped; what it fetches stays
                // pending until a later SwitchToPendingConfigs.
                Task.Run(() => FetchAndWait());
            }
        }

        public string CurrentABTestGroups
        {
            get { return _currentConfigs.ABTestGroups; }
        }

        public Option<T> GetConfig<T>()
        {
            return _currentConfigs.Get<T>();
        }

        /// <summary>
        /// Blocks until the server answers; false, and nothing pending, when it could not be reached.
        /// </summary>
        public bool FetchAndWait()
        {
            var abTests = new List<SbsAbTestConfig>();
            Dictionary<string, string> fetched = RemoteConfigClient.Fetch(_abTestPinning, abTests);
            if (fetched == null)
            {
                JPDebug.LogWarning("RemoteConfigServiceHandler", "Config fetch failed, keeping the current configs");
                return false;
            }

            // Starts from a copy of the bundled configs, not the current ones, so a type the
            // server omits falls back to its bundled config even if an earlier fetch had supplied
            // it.
            var configsByType = new Dictionary<Type, object>(_bundledConfigs);
            foreach (KeyValuePair<Type, string> fileNameType in ConfigFileNamesByType)
            {
                string json;
                if (fetched.TryGetValue(fileNameType.Value, out json))
                {
                    configsByType[fileNameType.Key] = JsonWrapper.Deserialize(json, fileNameType.Key);
                }
            }
            var groups = new List<string>();
            foreach (SbsAbTestConfig abTest in abTests)
            {
                // Each test becomes "name:group", joined with commas: tests A in g1 and B in g2
                // give "A:g1,B:g2".
                groups.Add(abTest.Name + ":" + abTest.Group);
            }

            lock (_lock)
            {
                // The AB test list is replaced at fetch time while the configs wait for the
                // switch, so GetABTests can report groups ahead of CurrentABTestGroups.
                _abTests = abTests;
                _pendingConfigs = new ConfigContainer(configsByType, string.Join(",", groups));
            }
            return true;
        }

        public bool SwitchToPendingConfigs()
        {
            lock (_lock)
            {
                if (_pendingConfigs == null)
                {
                    return false;
                }
                // Each pending set is used once; a second call without a new fetch returns false.
                _currentConfigs = _pendingConfigs;
                _pendingConfigs = null;
                return true;
            }
        }

        public List<SbsAbTestConfig> GetABTests()
        {
            return _abTests;
        }

        /// <summary>
        /// A pinning such as "test_a:group_b", sent with the next fetch.
        /// </summary>
        public void OverrideABTestPinning(string abTestPinning)
        {
            _abTestPinning = abTestPinning;
        }

        public void Cleanup()
        {
            lock (_lock)
            {
                _pendingConfigs = null;
            }
        }
    }
}
