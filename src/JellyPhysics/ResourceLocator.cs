/*
 * Maps game concepts to asset names and folder paths under a Unity Resources folder, and loads
 * sprites from those paths. The concepts are objectives, modifiers, piece types, colours,
 * currencies, boosts, churn groups and map areas. Most lookups are switch tables that return
 * string.Empty for unmapped values, so callers get an empty name rather than an exception;
 * ColourNameForType is the exception and throws instead. Objective icons go through
 * GetObjectiveIconFor, which dispatches on the objective's config type to per-kind helpers that
 * end in GetBlockerIcon or the OBJECTIVE_ICON_* paths. Resource icons are named by
 * GetSpriteNameForResource, placed by GetFolderPathFor and loaded by GetSpriteForName.
 */
using JellyPhysics.API;
using UnityEngine;

namespace JellyPhysics
{
    public static class ResourceLocator
    {
        // Resources folders
        public static string RESOURCE_PATH = "Resources/";
        /// <summary>
        /// Folder paths end in a slash so file names are appended directly. Fields built from
        /// CONFIGS_PATH or other fields take their value once during static initialization, so
        /// reassigning the base field later does not change them.
        /// </summary>
        public static string CONFIGS_PATH = "Configs/";
        public static string CONFIG_BUNDLE_PATH = "Configuration/";
        public static string ENVIRONMENT_CONFIG_PATH = ResourceLocator.CONFIGS_PATH + "Environment/";
        public static string MAP_NODES_PATH = ResourceLocator.CONFIGS_PATH + "MapNodes/";
        public static string LOADING_SCREENS_PATH = "Art/Textures/UI/LoadingScreens/";
        public static string COLOR_PROGRESSION_PROFILES_PATH = ResourceLocator.CONFIGS_PATH + "ColorProgressionProfiles/";
        public static string CONDITIONAL_DROPS_PROFILES_PATH = ResourceLocator.CONFIGS_PATH + "ConditionalDropsProfiles/";
        public static string SIZE_PROGRESSION_PROFILES_PATH = ResourceLocator.CONFIGS_PATH + "SizeProgressionProfiles/";
        public static string TUTORIAL_CONFIG_PATH = ResourceLocator.CONFIGS_PATH + "Tutorial/";
        public static string META_TUTORIAL_CONFIG_PATH = ResourceLocator.TUTORIAL_CONFIG_PATH + "Meta/";
        public static string PREFABS_DISPLAYS = "Prefabs/Displays/";
        public static string PREFABS_SPRITECOLLECTIONS = ResourceLocator.PREFABS_DISPLAYS + "SpriteCollections/";
        public static string PREFABS_SPRITECOLLECTIONS_MEDIUM = ResourceLocator.PREFABS_SPRITECOLLECTIONS + "MediumJellies/";
        public static string PREFABS_SPRITECOLLECTIONS_FAT = ResourceLocator.PREFABS_SPRITECOLLECTIONS + "FatJellies/";
        public static string PARTICLE_EFFECTS = "Prefabs/VFX/ParticleSystem/";
        public static string LEVEL_BACKGROUNDS_PATH = "Art/Textures/LevelBackgrounds/";
        public static string LEVEL_BOUNDARIES_PATH = "Prefabs/LevelBoundaries/";
        public static string PREFAB_PUZZLE_PIECES_PATH = "Prefabs/PuzzlePieces/";
        public static string PREFAB_BRUSHES_PATH = "Brushes/";
        public static string PREFAB_VFX_PATH = "Prefabs/VFX/";
        public static string PREFAB_AUDIO = "Prefabs/Audio/";
        public static string PREFAB_AUDIO_SOURCE_SFX = ResourceLocator.PREFAB_AUDIO + "prefab_audio_source_sfx";
        public static string PREFAB_AUDIO_SOURCE_MUSIC = ResourceLocator.PREFAB_AUDIO + "prefab_audio_source_music";
        public static string PREFAB_AUDIO_CONTROLLER = ResourceLocator.PREFAB_AUDIO + "prefab_audio_controller";
        public static string PREFAB_MAP_PATH = "Prefabs/Map/";
        public static string PREFAB_UI_PATH = "Prefabs/UI/";
        public static string CURRENCY_ICONS_PATH = "Art/Textures/UI/Currencies/";
        /// <summary>
        /// The currency and boost names below carry no folder. GetSpriteForResource joins them with
        /// the folder chosen by GetFolderPathFor.
        /// </summary>
        public static string CURRENCY_HARD = "ic_hard_currency";
        public static string CURRENCY_HARD_STACK = "ic_deal_currency_goldStack";
        /// <summary>
        /// All three tiers start as the same name as CURRENCY_HARD, so GetHCIconSprite returns one
        /// icon for every tier unless these fields are reassigned.
        /// </summary>
        public static string CURRENCY_HARD_TIER1 = ResourceLocator.CURRENCY_HARD;
        public static string CURRENCY_HARD_TIER2 = ResourceLocator.CURRENCY_HARD;
        public static string CURRENCY_HARD_TIER3 = ResourceLocator.CURRENCY_HARD;
        public static string MID_CURRENCY = "ic_mid_currency";
        public static string LIVES = "ic_currency_lives";
        public static string UNLIMITED_LIVES = "ic_deal_currency_unlimited_lives";
        public static string OBJECTIVE_ICONS_PATH = "Art/Textures/UI/Objectives/";
        /// <summary>
        /// Unlike the currency names, objective icon fields already include their folder and can be
        /// passed straight to a Resources load.
        /// </summary>
        public static string OBJECTIVE_ICON_VINE = ResourceLocator.OBJECTIVE_ICONS_PATH + "ic_objective_vine";
        public static string OBJECTIVE_ICON_CRATE = ResourceLocator.OBJECTIVE_ICONS_PATH + "ic_objective_crate";
        public static string OBJECTIVE_ICON_BARREL = ResourceLocator.OBJECTIVE_ICONS_PATH + "ic_objective_barrel";
        public static string OBJECTIVE_ICON_BOULDER = ResourceLocator.OBJECTIVE_ICONS_PATH + "ic_objective_boulder";
        public static string OBJECTIVE_ICON_BAD_JELLY = ResourceLocator.OBJECTIVE_ICONS_PATH + "ic_objective_bad_jelly";
        public static string OBJECTIVE_ICON_LOCK = ResourceLocator.OBJECTIVE_ICONS_PATH + "ic_objective_lock";
        public static string OBJECTIVE_ICON_SLIME = ResourceLocator.OBJECTIVE_ICONS_PATH + "ic_objective_slime";
        public static string OBJECTIVE_ICON_SCORE = ResourceLocator.OBJECTIVE_ICONS_PATH + "ic_objective_score";
        public static string OBJECTIVE_ICON_BOTTLE = ResourceLocator.OBJECTIVE_ICONS_PATH + "ic_objective_bottle";
        public static string OBJECTIVE_ICON_SLIME_BLOCKER = ResourceLocator.OBJECTIVE_ICONS_PATH + "ic_objective_blocker_slime";
        public static string BOOST_HUD_ICONS_PATH = "Art/Textures/UI/BoostHUDIcons/";
        public static string MAP_GROW_BOOST = "UI_boost_grow";
        public static string MAP_COLOR_BOOST = "UI_boost_colour";
        public static string MAP_METEOR_BOOST = "UI_boost_meteor";
        public static string METEOR_BOOST = "ic_boost_meteor";
        public static string GROW_BOOST = "ic_boost_grow";
        public static string COLOR_BOOST = "ic_boost_swap";
        public static string AREA_OVERVIEW_PATH = ResourceLocator.CONFIGS_PATH + "WorldOverview/";
        public static string MAP_BRANCH_FOLDER = ResourceLocator.CONFIGS_PATH + "MapBranches/";
        public static string MAP_NODE_LAYOUT_FOLDER = ResourceLocator.CONFIGS_PATH + "MapNodeLayouts/";
        public static string MAP_PREFABS_FOLDER = ResourceLocator.PREFAB_MAP_PATH;
        public static string RESOURCES_FOLDER = "Resources/";
        public static string MAP_ASSETS_PATH = "Art/Textures/Map/";
        public static string SPRITE_COLLECTION_FACE = "spritecollection_face_";
        public static string SPRITE_COLLECTION_NO_FACE = "spritecollection_no_face_all";
        public static string SPRITE_COLLECTION_SAD_FACE = "spritecollection_sad_face_";
        public static string LEVEL_DEFINITIONS_PATH = ResourceLocator.CONFIGS_PATH + "LevelData/LevelDefinitions/";
        public static string LEVEL_OBSTACLES_PATH = ResourceLocator.CONFIGS_PATH + "LevelData/LevelObstacles/";
        /// <summary>
        /// Random.Range with int arguments excludes the upper bound, so the in-game background is
        /// one of three variants. For example, index 2 gives "ui_loading_screen_ingame_2". Any
        /// other LoadingBackground value uses the single metagame image. Resources.Load yields null
        /// if nothing exists at the path.
        /// </summary>
        public static Sprite GetLoadingScreenBackground(LoadingBackground bg)
        {
            var spriteName = string.Empty;
            if (bg == LoadingBackground.Ingame)
            {
                int imageIndex = UnityEngine.Random.Range(1, 4);
                spriteName = string.Format("{0}_{1}", "ui_loading_screen_ingame", imageIndex);
            }
            else
            {
                spriteName = "ui_loading_screen_metagame";
            }

            return Resources.Load<Sprite>(ResourceLocator.LOADING_SCREENS_PATH + spriteName);
        }

        /// <summary>
        /// Each case downcasts with as, so the objective's runtime class must match its
        /// ObjectiveConfigType; a mismatch passes null into the helper. Score needs no helper, and
        /// any config type not listed returns string.Empty.
        /// </summary>
        public static string GetObjectiveIconFor(IObjective objective)
        {
            switch (objective.ObjectiveConfigType)
            {
                case ObjectiveConfigType.CollectColor:
                    return CollectJellyObjectiveIcon(objective as CollectColourObjective);
                case ObjectiveConfigType.ClearType:
                    return ClearTypeObjectiveIcon(objective as ClearTypeObjective);
                case ObjectiveConfigType.CollectBrush:
                    return CollectBrushObjectiveIcon(objective as CollectBrushObjective);
                case ObjectiveConfigType.CollectModifier:
                    return CollectModifierObjectiveIcon(objective as CollectModifierObjective);
                case ObjectiveConfigType.CollectType:
                    return CollectTypeObjectiveIcon(objective as CollectTypeObjective);
                case ObjectiveConfigType.DontDestroy:
                    return DDTypeObjective(objective as DontCollectModifierObjective);
                case ObjectiveConfigType.Score:
                    return OBJECTIVE_ICON_SCORE;
            }
            return string.Empty;
        }

        /// <summary>
        /// Both modifier objective kinds share GetModifierTypeIcon. Their puzzle piece config is
        /// read only when the modifier is a Blocker.
        /// </summary>
        public static string DDTypeObjective(DontCollectModifierObjective objective)
        {
            return GetModifierTypeIcon(objective.CollectedModifier, objective.ObjectivePuzzlePieceConfig());
        }

        public static string CollectModifierObjectiveIcon(CollectModifierObjective objective)
        {
            return GetModifierTypeIcon(objective.CollectedModifier, objective.ObjectivePuzzlePieceConfig());
        }

        /// <summary>
        /// Several modifiers share one icon: Mover and Cloner show the bad jelly icon, and Key
        /// shows the lock. Blocker defers to the config's piece type, so config must be non-null in
        /// that case. GetBlockerIcon then returns empty unless that type is one of its four blocker
        /// kinds.
        /// </summary>
        public static string GetModifierTypeIcon(ModifierType type, PuzzlePieceConfig config)
        {
            switch (type)
            {
                case ModifierType.BadJelly:
                case ModifierType.Mover:
                case ModifierType.Cloner:
                    return OBJECTIVE_ICON_BAD_JELLY;
                case ModifierType.DestroyOnLastHit:
                    return OBJECTIVE_ICON_BOTTLE;
                case ModifierType.Blocker:
                    return GetBlockerIcon(config.Type);
                case ModifierType.Fixed:
                case ModifierType.NonDestroyableFixed:
                    return OBJECTIVE_ICON_VINE;
                case ModifierType.Key:
                case ModifierType.Lock:
                    return OBJECTIVE_ICON_LOCK;
                case ModifierType.NonDestroyable:
                    return OBJECTIVE_ICON_SLIME;
            }
            return string.Empty;
        }

        public static string CollectTypeObjectiveIcon(CollectTypeObjective objective)
        {
            return GetIconForType(objective.CollectedTypeName, objective.ObjectivePuzzlePieceConfig());
        }

        public static string ClearTypeObjectiveIcon(ClearTypeObjective objective)
        {
            return GetIconForType(objective.CollectedTypeName, objective.ObjectivePuzzlePieceConfig());
        }

        /// <summary>
        /// Sized blockers are named from their own type, while BadBlocker takes the icon of the
        /// type in config. For example, a config of type BlockerHard gives
        /// "Art/Textures/UI/Objectives/ic_objective_blocker_hard". BlockerSlime uses a fixed field
        /// instead of going through GetBlockerIcon.
        /// </summary>
        public static string GetIconForType(PuzzlePieceType type, PuzzlePieceConfig config)
        {
            switch (type)
            {
                case PuzzlePieceType.BlockerSmall:
                case PuzzlePieceType.BlockerMedium:
                case PuzzlePieceType.BlockerHard:
                    return GetBlockerIcon(type);
                case PuzzlePieceType.BlockerSlime:
                    return OBJECTIVE_ICON_SLIME_BLOCKER;
                case PuzzlePieceType.BadBlocker:
                    return GetBlockerIcon(config.Type);
                case PuzzlePieceType.BadJelly:
                    return OBJECTIVE_ICON_BAD_JELLY;
                case PuzzlePieceType.Barrel:
                    return OBJECTIVE_ICON_BARREL;
                case PuzzlePieceType.Boulder:
                    return OBJECTIVE_ICON_BOULDER;
                case PuzzlePieceType.Crate:
                    return OBJECTIVE_ICON_CRATE;
            }

            return string.Empty;
        }

        /// <summary>
        /// Only three brush names are recognised, and the small bad blocker brush reuses the small
        /// blocker icon. A null or unknown name falls through to the warning and an empty result.
        /// </summary>
        public static string CollectBrushObjectiveIcon(CollectBrushObjective objective)
        {
            string cbn = objective.CollectedBrushName;
            if (cbn != null)
            {
                switch (cbn)
                {
                    case "BadJellyMoverBrush":
                    case "BadJellyClonerBrush":
                        return OBJECTIVE_ICON_BAD_JELLY;
                    case "BadBlockerSmallBrush":
                        return GetBlockerIcon(PuzzlePieceType.BlockerSmall);
                }
            }
            
            JPDebug.LogWarning("ResLocator", "Collect brush objective: " + objective.CollectedBrushName);

            return string.Empty;
        }

        /// <summary>
        /// The file name is built from a suffix; for example, BlockerMedium gives
        /// "Art/Textures/UI/Objectives/ic_objective_blocker_medium". Any other type returns
        /// string.Empty with no folder at all.
        /// </summary>
        public static string GetBlockerIcon(PuzzlePieceType type)
        {
            string path = string.Empty;
            switch (type)
            {
                case PuzzlePieceType.BlockerSmall:
                    path = "small";
                    break;
                case PuzzlePieceType.BlockerMedium:
                    path = "medium";
                    break;
                case PuzzlePieceType.BlockerHard:
                    path = "hard";
                    break;
                case PuzzlePieceType.BadBlocker:
                    path = "bad";
                    break;
                default:
                    return string.Empty;
            }
            return ResourceLocator.OBJECTIVE_ICONS_PATH + string.Format("ic_objective_blocker_{0}", path);
        }

        /// <summary>
        /// The colour word comes from GetStringForColor, which gives an empty word for colours
        /// outside First to Fifth, leaving a name that ends in "ic_objective_jelly_".
        /// </summary>
        public static string CollectJellyObjectiveIcon(CollectColourObjective objective)
        {
            return ResourceLocator.OBJECTIVE_ICONS_PATH + string.Format("ic_objective_jelly_{0}", GetStringForColor(objective.CollectedColour));
        }

        /// <summary>
        /// Gives the same words as ColourNameForType, but unmapped colours return string.Empty
        /// instead of throwing.
        /// </summary>
        public static string GetStringForColor(PuzzlePieceColor color)
        {
            switch (color)
            {
                case PuzzlePieceColor.First:
                    return "first";
                case PuzzlePieceColor.Second:
                    return "second";
                case PuzzlePieceColor.Third:
                    return "third";
                case PuzzlePieceColor.Fourth:
                    return "fourth";
                case PuzzlePieceColor.Fifth:
                    return "fifth";
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns a rule set name, not a path. Any group other than the four listed gives
        /// string.Empty.
        /// </summary>
        public static string GetDropProfileForChurnGroup(ChurnGroup group)
        {
            string profileName = string.Empty;
            switch (group)
            {
                case ChurnGroup.VeryLow:
                    profileName = "RuleSet_ChurnVeryLow";
                    break;
                case ChurnGroup.Low:
                    profileName = "RuleSet_ChurnLow";
                    break;
                case ChurnGroup.Normal:
                    profileName = "RuleSet_ChurnNormal";
                    break;
                case ChurnGroup.High:
                    profileName = "RuleSet_ChurnHigh";
                    break;
                default:
                    return string.Empty;
            }
            return profileName;
        }

        /// <summary>
        /// Area ids are zero-padded to at least two digits; for example, 7 gives
        /// "Resources/Configs/MapNodes/nodes_area_07". Unlike the paths this class passes to
        /// Resources.Load, this one starts with RESOURCE_PATH.
        /// </summary>
        public static string GetLayoutFilePathForArea(int areaID)
        {
            return string.Format("{0}{1}nodes_area_{2}", ResourceLocator.RESOURCE_PATH, ResourceLocator.MAP_NODES_PATH, areaID.ToString("D2"));
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for any value other than the five listed.
        /// GetSpriteCollectionNameFor therefore reduces mixed colours to a single colour before
        /// calling it.
        /// </summary>
        public static string ColourNameForType(PuzzlePieceColor color)
        {
            switch(color)
            {
                case PuzzlePieceColor.First: return "first";
                case PuzzlePieceColor.Second: return "second";
                case PuzzlePieceColor.Third: return "third";
                case PuzzlePieceColor.Fourth: return "fourth";
                case PuzzlePieceColor.Fifth: return "fifth";
            }
            throw new System.ArgumentOutOfRangeException("color");
        }

        /// <summary>
        /// An unlisted display type gives string.Empty, which GetSpriteCollectionNameFor turns into
        /// a null collection name.
        /// </summary>
        public static string DisplayNameForType(DisplayType type)
        {
            switch (type)
            {
                case DisplayType.Jelly: return "jelly";
                case DisplayType.Face: return "face";
                case DisplayType.KeyJelly: return "key_jelly";
            }

            return string.Empty;
        }

        /// <summary>
        /// Soft currencies are checked before the switch and take their names from SoftCurrency.
        /// Tier is only used for HardCurrency. A type with no icon logs an error and keeps the
        /// empty name. The "_small" suffix is appended after the name is chosen, so Lives with
        /// isSmall gives "ic_currency_lives_small".
        /// </summary>
        public static string GetSpriteNameForResource(ResourceType type, int tier = 0, bool isSmall = false)
        {
            var iconName = string.Empty;
            if(SoftCurrency.IsSoftCurrency(type))
            {
                iconName = SoftCurrency.SpriteNameForType(type);
            }
            else
            {
                switch(type)
                {
                case ResourceType.HardCurrency:
                    iconName = GetHCIconSprite(tier);
                    break;
                case ResourceType.MidCurrency:
                    iconName = ResourceLocator.MID_CURRENCY;
                    break;
                case ResourceType.Lives:
                    iconName = ResourceLocator.LIVES;
                    break;
                case ResourceType.UnlimitedLives:
                    iconName = ResourceLocator.UNLIMITED_LIVES;
                    break;
                case ResourceType.MeteorBoost:
                    iconName = METEOR_BOOST;
                    break;
                case ResourceType.GrowBoost:
                    iconName = GROW_BOOST;
                    break;
                case ResourceType.SwapBoost:
                    iconName = COLOR_BOOST;
                    break;
                default:
                    JPDebug.LogError("ResourceLocator", string.Format("No icon defined for {0}", type));
                    break;
                }
            }
            if (isSmall)
            {
                iconName = string.Format("{0}_small", iconName);
            }
            return iconName;
        }

        /// <summary>
        /// The parameter order differs from GetSpriteNameForResource: here isSmall comes before
        /// tier. The folder depends on the type alone, so boosts load from BOOST_HUD_ICONS_PATH and
        /// everything else, soft currencies included, loads from CURRENCY_ICONS_PATH.
        /// </summary>
        public static Sprite GetSpriteForResource(ResourceType type, bool isSmall = false, int tier = 0)
        {
            return GetSpriteForName(GetSpriteNameForResource(type, tier, isSmall), GetFolderPathFor(type));
        }

        public static string GetFolderPathFor(ResourceType type)
        {
            switch(type)
            {
                case ResourceType.MeteorBoost:
                case ResourceType.GrowBoost:
                case ResourceType.SwapBoost:
                    return ResourceLocator.BOOST_HUD_ICONS_PATH;
                default:
                    return ResourceLocator.CURRENCY_ICONS_PATH;
            }
        }

        /// <summary>
        /// A null path falls back to the currency icon folder. A null or empty name returns null
        /// without calling Resources.Load.
        /// </summary>
        public static Sprite GetSpriteForName(string iconName, string path = null)
        {
            if(path == null)
            {
                path = ResourceLocator.CURRENCY_ICONS_PATH;
            }
            if(!string.IsNullOrEmpty(iconName))
            {
                return Resources.Load<Sprite>(path + iconName);
            }
            return null;
        }

        /// <summary>
        /// Tiers 1 to 3 map to their own tier fields. Any other tier, including the default 0, uses
        /// CURRENCY_HARD.
        /// </summary>
        public static string GetHCIconSprite(int tier)
        {
            switch (tier)
            {
                case 1:
                    return ResourceLocator.CURRENCY_HARD_TIER1;
                case 2:
                    return ResourceLocator.CURRENCY_HARD_TIER2;
                case 3:
                    return ResourceLocator.CURRENCY_HARD_TIER3;
                default:
                    return ResourceLocator.CURRENCY_HARD;
            }
        }
        #region SpriteCollections

        /// <summary>
        /// Only Medium and Fat add a prefix; every other size type adds none.
        /// </summary>
        private static string PrefixNameForSizeType(CollectionSizeType sizeType)
        {
            switch (sizeType)
            {
                case CollectionSizeType.Medium: return "medium_";
                case CollectionSizeType.Fat: return "fat_";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// For example, Second with Face and Fat gives "spritecollection_face_fat_second". With a
        /// size type that has no prefix, it gives "spritecollection_face_second". Mixed colours are
        /// logged and reduced to one colour by EnumUtils before naming. The method returns null
        /// when the display type has no name.
        /// </summary>
        public static string GetSpriteCollectionNameFor(PuzzlePieceColor color, DisplayType displayType, CollectionSizeType collectionSizeType)
        {
            if(EnumUtils.IsMixedColor(color))
            {
                JPDebug.LogWarning("ResourceLocator", string.Format("Trying to get sprite collection for mixed colors {0}.", color));
                color = EnumUtils.SelectOneColor(color);
            }
            string sizeName = PrefixNameForSizeType(collectionSizeType);
            string displayName = DisplayNameForType(displayType);
            if(string.IsNullOrEmpty(displayName))
            {
                return null;
            }
            return "spritecollection_" + displayName + "_" + sizeName + ColourNameForType(color);           
        }

        /// <summary>
        /// A null or empty collection name returns before any singleton work. Otherwise the
        /// SpriteCollectionDatabase singleton is added on first use if absent, so callers need no
        /// setup. The size type is passed to the lookup along with the name.
        /// </summary>
        public static SpriteCollectionContainer GetSpriteCollectionContainer(PuzzlePieceColor color, DisplayType displayType, CollectionSizeType collectionSizeType)
        {
            string spriteCollectionName = GetSpriteCollectionNameFor(color, displayType, collectionSizeType);
            if(string.IsNullOrEmpty(spriteCollectionName))
            {
                return null;
            }

            if(!MonoSingletons.Has<SpriteCollectionDatabase>())
            {
                MonoSingletons.Add<SpriteCollectionDatabase>(true);
            }
            var sprite = MonoSingletons.Get<SpriteCollectionDatabase>(true).GetSpriteCollection(spriteCollectionName, collectionSizeType);
            return sprite;
        }

        #endregion SpriteCollections

        /// <summary>
        /// Returns the mid-currency icon name from the config of the factory that the map service
        /// finds closest to the node, or null when there is none. The result is a name, not a
        /// loaded sprite.
        /// </summary>
        public static string GetMidCurrencySprite(NodeModel node)
        {
            var optFactory = ServiceLocator.Get<IMapService>().TryGetClosestFactoryToNode(node);
            if (optFactory.HasValue)
            {
                FactoryNodeConfig config = optFactory.Value.NodeConfig.factoryNode;
                return config.midCurrencyIcon;
            }
            return null;
        }
    }
}
