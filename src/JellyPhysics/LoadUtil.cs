/*
 * Loads one config from a world's asset bundle. Each public method builds an asset path and passes
 * it to TryLoad together with the world name. TryLoad opens the bundle file named after the world
 * under streaming assets, loads that path as a text asset and deserializes its JSON into the
 * requested type. Neither a missing bundle nor a missing asset throws; each returns its own error
 * text instead.
 */
using System.IO;
using UnityEngine;
using Wooga.Foundation.Json;

namespace JellyPhysics
{
    /// <summary>
    /// Loads configs from a world's asset bundle, by the same paths as EditorLoadUtil. Each returns
    /// an error text, empty on success, and the config, null on failure.
    /// </summary>
    public static class LoadUtil
    {
        public static string TryLoadAreaOverview(string worldName, out AreaOverviewConfig config)
        {
            return TryLoad(worldName, ResourceLocator.RESOURCE_PATH + ResourceLocator.AREA_OVERVIEW_PATH + worldName, out config);
        }

        public static string TryLoadAreaLayout(string worldName, string layoutFilePath, out MapNodeLayoutConfig config)
        {
            // layoutFilePath is used as given, with no resource prefix, as in EditorLoadUtil.
            return TryLoad(worldName, layoutFilePath, out config);
        }

        public static string TryLoadBranch(string worldName, string branchName, out MapBranchConfig config)
        {
            return TryLoad(worldName, ResourceLocator.RESOURCE_PATH + ResourceLocator.MAP_BRANCH_FOLDER + branchName, out config);
        }

        public static string TryLoadLevelDefinition(string worldName, string name, out LevelDefinitionConfig config)
        {
            return TryLoad(worldName, ResourceLocator.RESOURCE_PATH + ResourceLocator.LEVEL_DEFINITIONS_PATH + name, out config);
        }

        public static string TryLoadTutorial(string worldName, string name, out TutorialConfig config)
        {
            return TryLoad(worldName, ResourceLocator.RESOURCE_PATH + ResourceLocator.TUTORIAL_CONFIG_PATH + name, out config);
        }

        public static string TryLoadObstacle(string worldName, string name, out ObstacleConfig config)
        {
            return TryLoad(worldName, ResourceLocator.RESOURCE_PATH + ResourceLocator.LEVEL_OBSTACLES_PATH + name, out config);
        }

        private static string TryLoad<T>(string worldName, string path, out T config) where T : class
        {
            // An out parameter must be set before any return, so every failure path leaves the
            // config null.
            config = null;
            // Example: world "w" opens streamingAssetsPath/w; every call loads the bundle from
            // that file again.
            AssetBundle bundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, worldName));
            if (bundle == null)
            {
                // The error text names the world, and the caller gets it together with a null
                // config.
                return string.Format("No bundle for world {0}", worldName);
            }
            TextAsset asset = bundle.LoadAsset<TextAsset>(path);
            if (asset == null)
            {
                return string.Format("No {0} in bundle {1}", path, worldName);
            }
            // Deserialization is not wrapped in a try, so a malformed JSON text reaches the caller
            // as an exception, not as error text.
            config = (T)JsonWrapper.Deserialize(asset.text, typeof(T));
            return string.Empty;
        }
    }
}
