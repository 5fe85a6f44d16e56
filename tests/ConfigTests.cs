/*
 * Tests the config services against a scratch project made by TestProject. LocalConfigService
 * serves bundled files and injected configs. ConfigService fetches from a ConfigServer folder and
 * keeps fetched configs pending until SwitchToPendingConfigs. Each test starts its service through
 * Start, which registers it and a new player state service in ServiceLocator before starting it;
 * PaymentServiceTests reuses that helper. The tests cover world, area, branch and level caching
 * with override configs, pre-game UI objectives, feature flags and the client version check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace JellyPhysics.Tests
{
    public class ConfigTests
    {
        /// <summary>
        /// Registers the service as the start does, and starts it.
        /// </summary>
        public static T Start<T>(T service) where T : ConfigService
        {
            // Both services are registered before Start runs, so anything the service looks up
            // while starting finds both entries.
            ServiceLocator.Add<IConfigService>(service);
            ServiceLocator.Add<IPlayerStateService>(new PlayerStateService());
            service.Start();
            return service;
        }

        [Fact]
        public void LocalConfigServiceServesBundledAndInjectedConfigsOnly()
        {
            using (new TestProject())
            using (var log = new LogCapture())
            {
                var service = Start(new LocalConfigService());
                // These values come from the bundled files that TestProject puts in the project.
                Assert.Equal("world_00", service.GetConfig<WorldSceneConfig>().Value.WorldScenesByID[0]);
                Assert.Equal(2, service.GetConfig<PaymentConfig>().Value.ResourcesByProductIdentifier.Count);

                // An injected config replaces the bundled one of the same type, as the last
                // assertion reads back.
                service.InjectConfig(new GameConfig { LatestClientVersion = "9.0.0" });
                // The local service has nothing to fetch, yet FetchAndWait reports success, and
                // there is no pending set to switch to.
                Assert.True(service.FetchAndWait());
                Assert.False(service.SwitchToPendingConfigs());
                Assert.Empty(service.GetABTests());
                service.OverrideABTestPinning("test_a:group_b");
                // This counts every matching warning since the capture began, Start included; four
                // are expected after the calls above.
                Assert.Equal(4, log.Count("Warning: LocalConfigService: <- using local configs only"));
                Assert.Equal("9.0.0", service.GetConfig<GameConfig>().Value.LatestClientVersion);
            }
        }

        [Fact]
        public void LocalConfigServiceStopsOnAMissingBundledConfig()
        {
            using (new TestProject())
            {
                // One missing bundled file is enough to make Start throw, not merely log.
                File.Delete("Assets/Resources/Configuration/OffersConfig.json");
                Assert.Throws<ConfigException>(() => Start(new LocalConfigService()));
            }
        }

        [Fact]
        public void ConfigServiceSwitchesToFetchedConfigsAndRecachesTheWorldFromItsBundle()
        {
            using (var project = new TestProject())
            {
                // Puts world_00 into the project's bundle, so the fetching service can cache it.
                project.BundleWorld("world_00");
                var service = Start(new ConfigService(false, false));
                // An empty string from CacheWorldConfigs means the world was cached; on failure it
                // returns an error text, as a later test shows.
                Assert.Equal(string.Empty, service.CacheWorldConfigs(0));
                Assert.Equal("world_00", service.GetCurrentWorldConfig().Value.Name);
                Assert.Equal("meadow", service.GetAreaLayoutConfig(1).Value.RootNodeButton.BranchName);
                // Before any fetch, meadow node 2 is a Factory, as bundled; the override fetched
                // below turns it into a Level.
                Assert.Equal(MapNodeType.Factory, service.GetBranchConfig("meadow").Value.MapNodeConfigsMap[2].Type);
                // There are no ConfigServer files yet, so the fetch finds nothing and nothing is
                // pending.
                Assert.False(service.FetchAndWait());
                Assert.False(service.SwitchToPendingConfigs());

                // These files stand as the server's answer for the next FetchAndWait.
                project.Write("ConfigServer/GameConfig.json", "{ \"LatestClientVersion\": \"2.0.0\" }");
                project.Write("ConfigServer/MapNodeOverrideConfig.json", "{ \"MapNodeOverrides\": { \"meadow_2\": { \"Type\": \"Level\" } } }");
                project.Write("ConfigServer/ABTests.json", "{ \"test_a\": [ \"group_a\", \"group_b\" ], \"test_c\": [ \"group_c\" ] }");
                Assert.True(service.FetchAndWait());
                // Without pinning, test_a gets its first listed group.
                Assert.Equal("group_a", service.GetABTests()[0].Group);
                // Pinning test_a to group_b and fetching again moves test_a, while test_c keeps
                // its only group, as CurrentABTestGroups shows after the switch.
                service.OverrideABTestPinning("test_a:group_b");
                Assert.True(service.FetchAndWait());
                // Fetched configs stay pending: the live GameConfig is still the bundled 1.4.2
                // until the switch.
                Assert.Equal("1.4.2", service.GetConfig<GameConfig>().Value.LatestClientVersion);

                // The switch succeeds once; with nothing newly fetched, a second switch returns
                // false.
                Assert.True(service.SwitchToPendingConfigs());
                Assert.False(service.SwitchToPendingConfigs());
                Assert.Equal("2.0.0", service.GetConfig<GameConfig>().Value.LatestClientVersion);
                Assert.True(service.IsFeatureEnabled(Feature.Factories));
                // The fetched node override now applies to the cached branch, so node 2 reads
                // Level.
                Assert.Equal(MapNodeType.Level, service.GetBranchConfig("meadow").Value.MapNodeConfigsMap[2].Type);
                Assert.Equal("test_a:group_b,test_c:group_c", service.CurrentABTestGroups);
            }
        }

        [Fact]
        public void LocalConfigServiceCachesAWorldFromEditorFiles()
        {
            using (var project = new TestProject())
            {
                var service = Start(new LocalConfigService());
                // meadow_2 names node 2 of branch meadow and changes its type; the test expects
                // meadow_9, which has no bundled node, not to be added to the map.
                var overrides = new Dictionary<string, MapNodeConfig>
                {
                    { "meadow_2", new MapNodeConfig { Type = MapNodeType.Level } },
                    { "meadow_9", new MapNodeConfig() }
                };
                service.InjectConfig(new MapNodeOverrideConfig { MapNodeOverrides = overrides });
                Assert.Equal(string.Empty, service.CacheWorldConfigs(0));
                Assert.Equal("world_00", service.GetWorldConfig(0).Value.Name);
                Assert.Equal("world_00", service.GetCurrentWorldConfig().Value.Name);
                // Exactly one layout and one branch are cached for world_00, and the getters hand
                // back those same instances.
                Assert.Same(Assert.Single(service.AllCachedLayouts), service.GetAreaLayoutConfig(1).Value);
                MapBranchConfig branch = Assert.Single(service.AllCachedBranches);
                Assert.Same(branch, service.GetBranchConfig("meadow").Value);
                Assert.Equal(MapNodeType.Level, branch.MapNodeConfigsMap[2].Type);
                Assert.False(branch.MapNodeConfigsMap.ContainsKey(9));
                // An unknown world index returns this error text instead of throwing.
                Assert.Equal("Area overview error: 7 // ", service.CacheWorldConfigs(7));

                // area.Replace("1,", "2,") changes only "ID": 1, into "ID": 2,, since the path
                // ends in 01" with no comma. The rewritten world therefore has areas 1 and 2
                // pointing at one layout file, and caching it must throw ConfigException.
                string area = "{ \"ID\": 1, \"NodeLayoutFilePath\": \"Resources/Configs/MapNodes/nodes_area_01\" }";
                project.Write("Assets/Resources/Configs/WorldOverview/world_00.json",
                    "{ \"Name\": \"world_00\", \"Areas\": [ " + area + ", " + area.Replace("1,", "2,") + " ] }");
                Assert.Throws<ConfigException>(() => service.CacheWorldConfigs(0));
            }
        }

        [Fact]
        public void LevelsLoadWithTutorialAndObstaclesOverridesFirst()
        {
            using (new TestProject())
            {
                var service = Start(new LocalConfigService());
                service.CacheWorldConfigs(0);
                // The three-argument load also stores its result as SelectedLevelConfig.
                LevelConfig level = service.LoadLevelForDefinition("level_001", "meadow", 1).Value;
                Assert.Same(level, service.SelectedLevelConfig);
                Assert.Equal("meadow", level.BranchName);
                Assert.Equal("bg_meadow", level.LevelBackground);
                Assert.Equal(ObjectiveConfigType.ClearType, level.LevelObjectives[1].Type);
                // Tutorial steps come in ID order 0, 1, 2. GetTutorialConfig finds a tutorial by
                // its name, and tutorial_swap has three steps.
                Assert.Equal(new[] { 0, 1, 2 }, level.TutorialConfig.Steps.ConvertAll(step => step.ID));
                Assert.Equal(PuzzlePieceType.Barrel, level.LevelObstacles[1].Type);
                Assert.Equal(3, service.GetTutorialConfig("tutorial_swap").Value.Steps.Count);
                // An unknown level name yields an empty result, not an exception.
                Assert.False(service.GetLevelDefinition("level_404").HasValue);

                // The override definition names obstacles but no tutorial.
                var definition = new LevelDefinitionConfig { LevelName = "level_001", Obstacles = "obstacles_001" };
                var obstacles = new ObstacleConfig { Obstacles = new[] { new PuzzlePieceConfig { Type = PuzzlePieceType.Boulder } } };
                service.InjectConfig(new LevelDefOverrideConfig { LevelDefOverrides = new Dictionary<string, LevelDefinitionConfig> { { "level_001", definition } } });
                service.InjectConfig(new LevelObstacleOverrideConfig { LevelObstacleOverrides = new Dictionary<string, ObstacleConfig> { { "level_001", obstacles } } });
                // Once injected, the definition override is returned as the very instance
                // injected, not the bundled one.
                Assert.Same(definition, service.GetLevelDefinition("level_001").Value);
                level = service.LoadLevelForDefinition("level_001").Value;
                // With no tutorial in the override definition the loaded level has none, and its
                // obstacles are the injected array itself, not a copy.
                Assert.Null(level.TutorialConfig);
                Assert.Same(obstacles.Obstacles, level.LevelObstacles);
            }
        }

        [Fact]
        public void PreGameUIConfigHasTheObjectivesOfEachTierThatHasThem()
        {
            using (new TestProject())
            {
                var service = Start(new LocalConfigService());
                service.CacheWorldConfigs(0);
                // With these arguments two objective entries come back for area 1, the second
                // holding a crate at index 1; area 2 is not handled and throws
                // NotImplementedException.
                PreGameUIConfig config = service.CreatePreGameUIConfig(4, "meadow", 1, 2);
                Assert.Equal(1, config.AreaID);
                Assert.Equal(2, config.Objectives.Count);
                Assert.Equal(PuzzlePieceType.Crate, config.Objectives[1][1].PieceType);
                Assert.Throws<NotImplementedException>(() => service.CreatePreGameUIConfig(4, "meadow", 2, 0));
            }
        }

        [Fact]
        public void FeaturesAreEnabledByTheFeatureConfig()
        {
            using (new TestProject())
            {
                var service = Start(new LocalConfigService());
                // The bundled FeatureConfig turns Factories on and leaves Offers off.
                Assert.True(service.IsFeatureEnabled(Feature.Factories));
                Assert.False(service.IsFeatureEnabled(Feature.Offers));
            }
        }

        /// <summary>
        /// In the rows, an equal latest and minimum give None, a latest above the minimum allows a
        /// soft update, a raised minimum of 1.5.0 forces one, and an empty minimum gives None even
        /// with latest 2.0.0.
        /// </summary>
        [Theory]
        [InlineData("1.4.2", "1.4.2", VersionCheckResult.None)]
        [InlineData("1.4.3", "1.4.2", VersionCheckResult.SoftUpdatePossible)]
        [InlineData("1.5.0", "1.5.0", VersionCheckResult.ForcedUpdateNeeded)]
        [InlineData("2.0.0", "", VersionCheckResult.None)]
        public void CheckVersionComparesTheClientWithTheGameConfig(string latest, string min, VersionCheckResult expected)
        {
            using (new TestProject())
            {
                var service = Start(new LocalConfigService());
                service.InjectConfig(new GameConfig { LatestClientVersion = latest, MinClientVersion = min });
                Assert.Equal(expected, service.CheckVersion());
                // ConfigVersion stays 1.4.0 in every row, whatever GameConfig is injected.
                Assert.Equal("1.4.0", ConfigService.ConfigVersion.ToString());
            }
        }
    }
}
