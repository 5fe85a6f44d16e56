/*
 * Tests that ResourceLocator turns objectives, resource types, colours, churn groups, areas and
 * map nodes into icon, sprite, collection and file names. Tests that load sprites or configs run
 * inside a TestProject, so lookups resolve against a copy of the project's assets. Pure name
 * lookups run without one. The IconFor helper builds each objective from a config and strips the
 * icon folder prefix, so assertions compare bare icon names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace JellyPhysics.Tests
{
    public class ResourceLocatorTests
    {
        /// <summary>
        /// The type is written into the config before create runs, so the objective is built with
        /// it. Removing OBJECTIVE_ICONS_PATH leaves only the icon name, and an empty result stays
        /// empty.
        /// </summary>
        private static string IconFor(ObjectiveConfigType type, Func<ObjectiveConfig, IObjective> create, ObjectiveConfig config)
        {
            config.Type = type;
            return ResourceLocator.GetObjectiveIconFor(create(config)).Replace(ResourceLocator.OBJECTIVE_ICONS_PATH, string.Empty);
        }

        [Fact]
        public void ObjectiveIconsFollowTheObjectiveAndItsPiece()
        {
            // This piece config is shared by two cases. Its BlockerHard type, not the objective's
            // own PieceType or Modifier, is what their expected icon follows.
            var badBlockerOfHard = new PuzzlePieceConfig { Type = PuzzlePieceType.BlockerHard };
            Assert.Equal("ic_objective_jelly_third", IconFor(ObjectiveConfigType.CollectColor, c => new CollectColourObjective(c), new ObjectiveConfig { Colour = PuzzlePieceColor.Third }));
            Assert.Equal("ic_objective_crate", IconFor(ObjectiveConfigType.ClearType, c => new ClearTypeObjective(c), new ObjectiveConfig { PieceType = PuzzlePieceType.Crate }));
            // PieceType says BadBlocker, yet the expected icon is the hard blocker, because the
            // attached PuzzlePiece decides it.
            Assert.Equal("ic_objective_blocker_hard", IconFor(ObjectiveConfigType.CollectType, c => new CollectTypeObjective(c), new ObjectiveConfig { PieceType = PuzzlePieceType.BadBlocker, PuzzlePiece = badBlockerOfHard }));
            Assert.Equal("ic_objective_blocker_small", IconFor(ObjectiveConfigType.CollectBrush, c => new CollectBrushObjective(c), new ObjectiveConfig { BrushName = "BadBlockerSmallBrush" }));
            Assert.Equal("ic_objective_blocker_hard", IconFor(ObjectiveConfigType.CollectModifier, c => new CollectModifierObjective(c), new ObjectiveConfig { Modifier = ModifierType.Blocker, PuzzlePiece = badBlockerOfHard }));
            Assert.Equal("ic_objective_slime", IconFor(ObjectiveConfigType.DontDestroy, c => new DontCollectModifierObjective(c), new ObjectiveConfig { Modifier = ModifierType.NonDestroyable }));
            // The object is a colour objective, but the Score config type alone picks the score
            // icon.
            Assert.Equal("ic_objective_score", IconFor(ObjectiveConfigType.Score, c => new CollectColourObjective(c), new ObjectiveConfig()));
            // LogCapture gathers log lines only for this block, so the warning below can be
            // checked.
            using (var log = new LogCapture())
            {
                // An unknown brush name yields an empty icon name, and a warning names the brush.
                Assert.Equal(string.Empty, IconFor(ObjectiveConfigType.CollectBrush, c => new CollectBrushObjective(c), new ObjectiveConfig { BrushName = "SparkleBrush" }));
                Assert.True(log.Has("Warning: ResLocator: Collect brush objective: SparkleBrush"));
            }
        }

        [Fact]
        public void ResourceIconsLoadFromTheirFolder()
        {
            using (new TestProject())
            {
                // Passing true picks the small sprite name, as the _small suffix shows. Without
                // the flag, the plain name comes back.
                Assert.Equal("ic_soft_currency_small", ResourceLocator.GetSpriteNameForResource(ResourceType.SoftCurrency, 1, true));
                Assert.Equal("ic_hard_currency", ResourceLocator.GetSpriteNameForResource(ResourceType.HardCurrency, 2));
                Assert.Equal("ic_boost_meteor_small", ResourceLocator.GetSpriteForResource(ResourceType.MeteorBoost, true).name);
                Assert.Equal("ic_deal_currency_unlimited_lives", ResourceLocator.GetSpriteForResource(ResourceType.UnlimitedLives).name);
                Assert.Equal("ic_mid_currency", ResourceLocator.GetSpriteForName("ic_mid_currency").name);
                // An empty name gives null rather than a sprite.
                Assert.Null(ResourceLocator.GetSpriteForName(string.Empty));
            }
        }

        [Fact]
        public void LoadingScreensLoadForIngameAndMetagame()
        {
            using (new TestProject())
            {
                // There are three numbered ingame screens, so the test matches a pattern instead
                // of a fixed name.
                Assert.Matches("^ui_loading_screen_ingame_[123]$", ResourceLocator.GetLoadingScreenBackground(LoadingBackground.Ingame).name);
                Assert.Equal("ui_loading_screen_metagame", ResourceLocator.GetLoadingScreenBackground(LoadingBackground.Metagame).name);
            }
        }

        [Fact]
        public void SpriteCollectionsLoadThroughTheDatabaseSingleton()
        {
            using (new TestProject())
            {
                // Combined Second and Fifth flags still resolve to a single colour, here the
                // Second collection.
                Assert.Equal("spritecollection_jelly_medium_second", ResourceLocator.GetSpriteCollectionNameFor(PuzzlePieceColor.Second | PuzzlePieceColor.Fifth, DisplayType.Jelly, CollectionSizeType.Medium));
                Assert.Equal("spritecollection_face_first", ResourceLocator.GetSpriteCollectionNameFor(PuzzlePieceColor.First, DisplayType.Face, CollectionSizeType.Normal));
                // DisplayType.None has no collection, so the container lookup returns null.
                Assert.Null(ResourceLocator.GetSpriteCollectionContainer(PuzzlePieceColor.First, DisplayType.None, CollectionSizeType.Fat));
                Assert.Equal("spritecollection_key_jelly_fat_fourth", ResourceLocator.GetSpriteCollectionContainer(PuzzlePieceColor.Fourth, DisplayType.KeyJelly, CollectionSizeType.Fat).name);
                // After a container is loaded, the SpriteCollectionDatabase singleton exists,
                // which shows the lookup went through it.
                Assert.True(MonoSingletons.Has<SpriteCollectionDatabase>());
            }
        }

        [Fact]
        public void NamesForChurnGroupsAreasAndColours()
        {
            Assert.Equal("RuleSet_ChurnVeryLow", ResourceLocator.GetDropProfileForChurnGroup(ChurnGroup.VeryLow));
            // The area number is zero-padded to two digits: 3 becomes "03".
            Assert.Equal("Resources/Configs/MapNodes/nodes_area_03", ResourceLocator.GetLayoutFilePathForArea(3));
            Assert.Equal("fifth", ResourceLocator.ColourNameForType(PuzzlePieceColor.Fifth));
            // For the same combined colour, ColourNameForType throws while GetStringForColor
            // returns an empty string.
            Assert.Throws<ArgumentOutOfRangeException>(() => ResourceLocator.ColourNameForType(PuzzlePieceColor.First | PuzzlePieceColor.Third));
            Assert.Equal(string.Empty, ResourceLocator.GetStringForColor(PuzzlePieceColor.First | PuzzlePieceColor.Third));
        }

        [Fact]
        public void MidCurrencySpriteIsTheIconOfTheNearestFactory()
        {
            using (new TestProject())
            {
                // The config service must be started, the map service registered and world 0
                // cached before nodes can resolve their factory.
                var service = ConfigTests.Start(new LocalConfigService());
                ServiceLocator.Add<IMapService>(new MapService());
                service.CacheWorldConfigs(0);
                Assert.Equal("ic_mid_currency_mill", ResourceLocator.GetMidCurrencySprite(new NodeModel("meadow", 1, null)));
                // Node 1 and node 5 on the same branch map to different factories' mid-currency
                // icons.
                Assert.Equal("ic_mid_currency_bakery", ResourceLocator.GetMidCurrencySprite(new NodeModel("meadow", 5, null)));
                // An empty branch config for lake gives its nodes no factory, so the sprite lookup
                // returns null.
                service.InjectBranch("lake", new MapBranchConfig());
                Assert.Null(ResourceLocator.GetMidCurrencySprite(new NodeModel("lake", 1, null)));
            }
        }
    }
}
