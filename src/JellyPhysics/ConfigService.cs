/*
 * Serves game configs: typed configs come from a RemoteConfigServiceHandler created in Start,
 * while world, layout, branch and level-definition data go through a ConfigCache filled by
 * CacheWorldConfigs. Start must run before GetConfig, SwitchToPendingConfigs, GetABTests,
 * FetchAndWait or OverrideABTestPinning, since they dereference the handler. From a level
 * definition it assembles a LevelConfig, loading tutorial and obstacles from editor files or
 * bundles, and it builds pre-game UI data holding objectives for each tier of a level node.
 * CheckVersion compares the client version with the limits in GameConfig.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

using Wooga.Services.ConfigService;
using Wooga.Foundation.Json;

namespace JellyPhysics {
public class ConfigService : AbstractService, IConfigService {
	/// <summary>
	/// Sentinel stage meaning the tier's current level definition; also the LevelNumber of the
	/// placeholder SelectedLevelConfig made in Start.
	/// </summary>
	private const int SELECT_CURRENT_STAGE = -1;

	public bool FetchConfigsAsyncOnStart { get; protected set; }
	public bool UseEditorConfigs { get; protected set; }

	protected ConfigCache _cache = new ConfigCache();
	protected RemoteConfigServiceHandler _remoteConfigHandler;

	public ConfigService() {
		FetchConfigsAsyncOnStart = true;
		UseEditorConfigs = default(bool);
	}

	public ConfigService(bool fetchConfigsAsyncOnStart, bool useEditorConfigs) {
		FetchConfigsAsyncOnStart = fetchConfigsAsyncOnStart;
		UseEditorConfigs = useEditorConfigs;
	}

	private static Versioning.Version? _configVersion;

	/// <summary>
	/// Computed once per process from the client version with the patch part zeroed, so client
	/// 3.4.7 gives 3.4.0.
	/// </summary>
	public static Versioning.Version ConfigVersion {
		get {
			if(!_configVersion.HasValue) {
				Versioning.Version clientVersion = Versioning.Version.Load();
				_configVersion = new Versioning.Version(clientVersion.Major, clientVersion.Minor, 0);
			}
			return _configVersion.Value;
		}
	}
	/// <summary>
	/// Matches node names of the form name_index where the index has no leading zero: "a_b_3" gives
	/// group 1 "a_b" and group 2 "3", while "a_03" does not match.
	/// </summary>
	public static Regex rexNodeFormat = new Regex(@"(\S+?)_([1-9][0-9]*)$");
	
	public string CurrentABTestGroups {
		get {
			if(_remoteConfigHandler != null) {
				return _remoteConfigHandler.CurrentABTestGroups;
			}
			return string.Empty;
		}
	}

	public override void Start() {
		SelectedLevelConfig = new LevelConfig() { LevelNumber = SELECT_CURRENT_STAGE };
		_remoteConfigHandler = new RemoteConfigServiceHandler(FetchConfigsAsyncOnStart);
	}

	/// <summary>
	/// Returns string.Empty without caching when API.LifeCycle.PlayingGameSceneOnly is set;
	/// otherwise returns the error string from ConfigCache.Init.
	/// </summary>
	public virtual string CacheWorldConfigs(int worldID) {
		if(!API.LifeCycle.PlayingGameSceneOnly) {
			return _cache.Init(worldID, UseEditorConfigs);
		}		
		return string.Empty;
	}
	
	public override void Cleanup(bool triggeredManually) {
		ClearDelegates();

		_cache.Clear();

		if(_remoteConfigHandler != null) {
			_remoteConfigHandler.Cleanup();
		}
	}

	protected void ClearDelegates() {
	}

	/// <summary>
	/// When the handler switched to new configs, the world caches are rebuilt for the player's last
	/// played world, because cached branches and node overrides come from those configs; the
	/// rebuild's error string is not checked.
	/// </summary>
	public virtual bool SwitchToPendingConfigs() {
		bool configsChanged = _remoteConfigHandler.SwitchToPendingConfigs();
		if(configsChanged) {
			JPDebug.LogInfo("ConfigService: Switching to pending config; reinitializing config service");
			CacheWorldConfigs(ServiceLocator.Get<IPlayerStateService>().LastPlayedWorldID);
		}

		return configsChanged;
	}
	public LevelConfig SelectedLevelConfig { get; protected set; }
	public IEnumerable<MapBranchConfig> AllCachedBranches {
		get { return _cache.AllCachedBranchConfigs; }
	}

	public IEnumerable<MapNodeLayoutConfig> AllCachedLayouts {
		get { return _cache.AllCachedLayoutConfigs; }
	}

	public virtual Option<T> GetConfig<T>() {
		return _remoteConfigHandler.GetConfig<T>();
	}

	public Option<LevelDefinitionConfig> GetLevelDefinition(string levelDefinitionName) {
		return _cache.GetLevelDefinition(levelDefinitionName);
	}

	public Option<AreaOverviewConfig> GetWorldConfig(int id) {
		return _cache.GetAreaOverviewConfig(id, UseEditorConfigs);
	}

	public Option<AreaOverviewConfig> GetCurrentWorldConfig() {
		return _cache.GetCurrentWorldConfig();
	}

	public Option<MapNodeLayoutConfig> GetAreaLayoutConfig(int areaID) {
		return _cache.GetAreaLayoutConfig(areaID);
	}

	public Option<MapBranchConfig> GetBranchConfig(string branchName) {
		return _cache.GetBranch(branchName);
	}

	/// <summary>
	/// The bundle path reads GetCurrentWorldConfig().Value, so a world must be selected; a load
	/// failure yields None.
	/// </summary>
	public Option<TutorialConfig> GetTutorialConfig(string tutorialName) {
		if(UseEditorConfigs) {
			return EditorLoadUtil.LoadTutorial(tutorialName);
		}
		
		TutorialConfig tutorialConfig;
		LoadUtil.TryLoadTutorial(_cache.GetCurrentWorldConfig().Value.Name, tutorialName, out tutorialConfig);
		if(tutorialConfig != null) {
			return tutorialConfig;
		} 
		return Option.None;
	}
	
	/// <summary>
	/// A null tier gives null; with the default stage the tier's current level definition is used,
	/// otherwise the one for the given stage.
	/// </summary>
	private ObjectiveConfig[] GetObjectivesForTier(LevelTierConfig tier, int stage = SELECT_CURRENT_STAGE) {
		if(tier != null) {
			string levelDef = (stage == SELECT_CURRENT_STAGE) ? tier.CurrentLevelDefinitionName : tier.GetLevelDefinitionForStage(stage);
			Option<ObjectiveConfig[]> ret = GetObjectivesForLevelDefinition(levelDef);
			if(!ret.HasValue) {
				return null;
			}
			return ret.Value;
		}
		return null;
	}

	private Option<ObjectiveConfig[]> GetObjectivesForLevelDefinition(string levelDefinition) {
		Option<LevelDefinitionConfig> levelDefConfig = _cache.GetLevelDefinition(levelDefinition);
		
		if(!levelDefConfig.HasValue || levelDefConfig.Value.Objectives == null) {
			return Option.None;
		}
		return levelDefConfig.Value.Objectives;
	}

	/// <summary>
	/// Overrides are keyed by the level name, not by the obstacle file the definition names.
	/// </summary>
	private bool TryGetObstacleOverrides(string levelDefName, out ObstacleConfig obstacles) {
		Option<LevelObstacleOverrideConfig> config = GetConfig<LevelObstacleOverrideConfig>();

		if(config.HasValue && config.Value.LevelObstacleOverrides != null && config.Value.LevelObstacleOverrides.TryGetValue(levelDefName, out obstacles)) {
			JPDebug.LogInfo("ConfigService: Overriding obstacle file for " + levelDefName);
			return true;
		}
		obstacles = null;
		return false;
	}

	/// <summary>
	/// Expects FeatureConfig to be present; the assert reports its absence before Value is read.
	/// </summary>
	public bool IsFeatureEnabled(Feature feature) {
		Option<FeatureConfig> config = GetConfig<FeatureConfig>();
		JPDebug.Assert(config.HasValue, "ConfigService: Missing FeatureConfig.");
		return config.Value.IsEnabled(feature);
	}

	public virtual List<SbsAbTestConfig> GetABTests() {
		return _remoteConfigHandler.GetABTests();
	}

	/// <summary>
	/// None when the definition can be neither overridden nor loaded; otherwise delegates to the
	/// overload below.
	/// </summary>
	public Option<LevelConfig> LoadLevelForDefinition(string levelDefinition, string branchName = "", int index = 0) {
		Option<LevelDefinitionConfig> levelDefinitionConfig = _cache.GetLevelDefinition(levelDefinition);

		if(!levelDefinitionConfig.HasValue) {
			return Option.None;
		}
		return LoadLevelForDefinition(levelDefinitionConfig.Value, branchName, index);
	}

	/// <summary>
	/// Copies the definition's fields into a new LevelConfig, attaches tutorial and obstacles when
	/// the definition names them, and stores the result as SelectedLevelConfig.
	/// </summary>
	public LevelConfig LoadLevelForDefinition(LevelDefinitionConfig levelDefinitionConfig, string branchName, int index) {
       	LevelConfig levelConfig = new LevelConfig() {
			BranchName = branchName,
			Index = index,
			LevelBackground = levelDefinitionConfig.Background,
			LevelBoundary = levelDefinitionConfig.LevelBoundary,
			LevelObjectives = levelDefinitionConfig.Objectives,
			LevelName = levelDefinitionConfig.LevelName,
			DropsDefinitionConfig = levelDefinitionConfig.DropsDefinitionConfig,
			TrackingId = levelDefinitionConfig.TrackingId,
			LevelNumber = levelDefinitionConfig.LevelNumber
		};

		if(!string.IsNullOrEmpty(levelDefinitionConfig.TutorialName)) {
			TutorialConfig tutorialConfig = null;
			string error = string.Empty;
			if(UseEditorConfigs) {
				try {
					tutorialConfig = EditorLoadUtil.LoadTutorial(levelDefinitionConfig.TutorialName);
				} catch(Exception e) {
					error = e.Message;
				}
			} else {
				error = LoadUtil.TryLoadTutorial(_cache.SelectedWorldConfig.Name, levelDefinitionConfig.TutorialName, out tutorialConfig);
			}
			
			// A tutorial is attached only when it loaded with no error message, and its step IDs
			// are assigned first.
			if(tutorialConfig != null && string.IsNullOrEmpty(error)) {
				tutorialConfig.AssignStepIDs();	
				levelConfig.TutorialConfig = tutorialConfig;
			} else {
				JPDebug.LogWarning("ConfigService", error);
			}
		}

		if(!string.IsNullOrEmpty(levelDefinitionConfig.Obstacles)) {
			ObstacleConfig obstacles;
			string error = string.Empty;
			// An obstacle override replaces the file outright; otherwise the file comes from
			// editor files in editor mode or when only the game scene is playing, and from the
			// selected world's bundle in other cases.
			if(TryGetObstacleOverrides(levelDefinitionConfig.LevelName, out obstacles)) {
				levelConfig.LevelObstacles = obstacles.Obstacles;
			} else {
				if(UseEditorConfigs || API.LifeCycle.PlayingGameSceneOnly) {
					obstacles = EditorLoadUtil.LoadObstacle(levelDefinitionConfig.Obstacles);	
				} else {
					error = LoadUtil.TryLoadObstacle(_cache.SelectedWorldConfig.Name, levelDefinitionConfig.Obstacles, out obstacles);
				}
				if(obstacles != null && obstacles.Obstacles != null) {
					levelConfig.LevelObstacles = obstacles.Obstacles;
				} else {
					JPDebug.LogWarning("ConfigService", "Obstacle // " + error);
				}
			}
		}

		SelectedLevelConfig = levelConfig;
		return levelConfig;
    }

	/// <summary>
	/// With latest 2.5.0 and minimum 2.0.0 in GameConfig: client 2.5.0 or newer gives None, 2.3.0
	/// gives SoftUpdatePossible and 1.9.0 gives ForcedUpdateNeeded. An unset latest version skips
	/// the first check, so a client at or above a set minimum gets SoftUpdatePossible; with no
	/// minimum, or no GameConfig, the result is None.
	/// </summary>
	public VersionCheckResult CheckVersion() {
		Versioning.Version clientVersion = Versioning.Version.Load();

		Option<GameConfig> gameConfig = GetConfig<GameConfig>();
		if(gameConfig.HasValue) {
			string latestClientVersionString = gameConfig.Value.LatestClientVersion;
			if (!String.IsNullOrEmpty (latestClientVersionString)) {
                Versioning.Version latestClientVersion = Versioning.Version.GetVersionFromString (latestClientVersionString);
				if (!clientVersion.IsLowerThan (latestClientVersion)) {
					return VersionCheckResult.None;
				}
			}

			string minClientVersionString = gameConfig.Value.MinClientVersion;
			if (!string.IsNullOrEmpty (minClientVersionString)) {
				Versioning.Version minClientVersion = Versioning.Version.GetVersionFromString (minClientVersionString);
				if (clientVersion.IsLowerThan (minClientVersion)) {
					return VersionCheckResult.ForcedUpdateNeeded;
				}
				return VersionCheckResult.SoftUpdatePossible;
			}
		}

		return VersionCheckResult.None;
	}

	public virtual bool FetchAndWait() {
		return _remoteConfigHandler.FetchAndWait();
	}

	public virtual void OverrideABTestPinning(string abTestPinning) {
		_remoteConfigHandler.OverrideABTestPinning(abTestPinning);
	}

	/// <summary>
	/// Only level nodes are handled; the area ID is 0 when no cached layout references the branch.
	/// </summary>
	public PreGameUIConfig CreatePreGameUIConfig(int shownLevelIndex, string branchName, int index, int selectedTier) {
		MapNodeConfig nodeConfig = _cache.GetNodeConfig(branchName, index);
		int areaID = _cache.GetAreaIDFor(branchName);
		
		switch(nodeConfig.Type) {
		case MapNodeType.Level:
			return CreatePreGameUIConfigForLevel(shownLevelIndex, areaID, nodeConfig, selectedTier);
		default:
			throw new System.NotImplementedException("Can't yet create pregame config for non-level nodes");	
		}
    }

	private PreGameUIConfig CreatePreGameUIConfigForLevel(int shownLevelIndex, int areaID, MapNodeConfig nodeConfig, int selectedTier) {
		List<ObjectiveConfig[]> objectives = CreateListOfObjectives(nodeConfig.LevelNode);

		return new PreGameUIConfig(shownLevelIndex, areaID, nodeConfig, selectedTier, objectives);
	}

	/// <summary>
	/// Tiers are added in order 1 to 3 and missing ones are skipped, so list positions need not
	/// match tier numbers: without tier 2, index 1 holds tier 3's objectives.
	/// </summary>
	private List<ObjectiveConfig[]> CreateListOfObjectives(LevelNodeConfig config) {
		List<ObjectiveConfig[]> objectives = new List<ObjectiveConfig[]>();
		TryAddObjectives(objectives, GetObjectivesForTier(config.Tier1));
		TryAddObjectives(objectives, GetObjectivesForTier(config.Tier2));
		TryAddObjectives(objectives, GetObjectivesForTier(config.Tier3));

		return objectives;
	}

	private void TryAddObjectives(List<ObjectiveConfig[]> objList, ObjectiveConfig[] objectives) {
		if(objectives != null) {
			objList.Add(objectives);
		}
	}
}
}
