/*
 * Reads each config straight from a JSON file on disk. Each method joins the resource path
 * constants with a name and hands the result to Load. Load puts "Assets/" in front and ".json"
 * behind, reads the text and deserializes it to the requested type. The path is relative, so it
 * resolves against the process's working directory.
 */
using System.IO;
using Wooga.Foundation.Json;

namespace JellyPhysics
{
    /// <summary>
    /// Loads the editor's config files under Assets/; a missing file throws.
    /// </summary>
    public static class EditorLoadUtil
    {
        public static AreaOverviewConfig LoadAreaOverview(string worldName)
        {
            return Load<AreaOverviewConfig>(ResourceLocator.RESOURCE_PATH + ResourceLocator.AREA_OVERVIEW_PATH + worldName);
        }

        /// <summary>
        /// The path is a project path such as "Resources/Configs/MapNodes/nodes_area_00".
        /// </summary>
        public static MapNodeLayoutConfig LoadAreaLayout(string layoutFilePath)
        {
            // The layout path is used as given, with no resource prefix, so it must already start
            // below Assets.
            return Load<MapNodeLayoutConfig>(layoutFilePath);
        }

        public static MapBranchConfig LoadBranch(string branchName)
        {
            return Load<MapBranchConfig>(ResourceLocator.RESOURCE_PATH + ResourceLocator.MAP_BRANCH_FOLDER + branchName);
        }

        public static LevelDefinitionConfig LoadLevelDefinition(string name)
        {
            return Load<LevelDefinitionConfig>(ResourceLocator.RESOURCE_PATH + ResourceLocator.LEVEL_DEFINITIONS_PATH + name);
        }

        public static TutorialConfig LoadTutorial(string name)
        {
            return Load<TutorialConfig>(ResourceLocator.RESOURCE_PATH + ResourceLocator.TUTORIAL_CONFIG_PATH + name);
        }

        public static ObstacleConfig LoadObstacle(string name)
        {
            return Load<ObstacleConfig>(ResourceLocator.RESOURCE_PATH + ResourceLocator.LEVEL_OBSTACLES_PATH + name);
        }

        private static T Load<T>(string path)
        {
            // Example: LoadLevelDefinition("x") reads Assets/ + RESOURCE_PATH +
            // LEVEL_DEFINITIONS_PATH + "x.json"; File.ReadAllText throws when that file is
            // missing.
            return (T)JsonWrapper.Deserialize(File.ReadAllText("Assets/" + path + ".json"), typeof(T));
        }
    }
}
