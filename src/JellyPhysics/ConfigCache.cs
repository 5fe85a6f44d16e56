/*
 * Loads and holds the configs for one selected world. Init looks up the world's area overview by
 * ID, then loads every area's node layout, collects the branch names those layouts reference,
 * loads those branches and finally patches single map nodes from an override config. Later layout
 * and branch lookups are served from these dictionaries; a miss falls back to loading from editor
 * files or bundles and does not store the result. Level definitions are never cached: each request
 * checks an override config first and then loads. UseEditorConfigs, set by Init, picks the editor
 * loader or the bundle loader throughout.
 */
using System.Collections.Generic;
using System;

namespace JellyPhysics
{

public class ConfigCache {
    /// <summary>
    /// Branch configs keyed by branch name, filled by CacheUsedBranches or AddToCache; a repeated
    /// name makes Add throw.
    /// </summary>
    private Dictionary<string, MapBranchConfig> _branchesByName = new Dictionary<string, MapBranchConfig>();
    /// <summary>
    /// Maps each referenced branch to the area whose layout first listed it; rebuilt by
    /// CacheUsedBranches and, unlike the other two dictionaries, not emptied by Clear.
    /// </summary>
    private Dictionary<string, int> _areasByBranch = new Dictionary<string, int>();
    /// <summary>
    /// Node layouts keyed by area ID, filled by CacheAreaLayouts.
    /// </summary>
    private Dictionary<int, MapNodeLayoutConfig> _areaLayoutsByID = new Dictionary<int, MapNodeLayoutConfig>();

    public bool UseEditorConfigs { get; protected set; }
    public AreaOverviewConfig SelectedWorldConfig { get; protected set; }

    public IEnumerable<MapBranchConfig> AllCachedBranchConfigs {
        get { return _branchesByName.Values; }
    }

    public IEnumerable<MapNodeLayoutConfig> AllCachedLayoutConfigs {
        get { return _areaLayoutsByID.Values; }
    }

    /// <summary>
    /// Returns 0 for a branch that no cached layout references, which is also the answer before
    /// Init has run.
    /// </summary>
    public int GetAreaIDFor(string branchName) {
        int value;
        if(_areasByBranch != null && _areasByBranch.TryGetValue(branchName, out value)) {
            return value;
        }
        return 0;
    }

    /// <summary>
    /// Loads the branch through GetBranch if it isn't cached, then indexes MapNodeConfigsMap
    /// directly, without the ContainsKey check that ApplyMapNodeOverrides makes; a missing branch
    /// gives null.
    /// </summary>
    public MapNodeConfig GetNodeConfig(string branchName, int index) {
        Option<MapBranchConfig> branch = GetBranch(branchName);
        if(branch.HasValue) {
            return branch.Value.MapNodeConfigsMap[index];
        }
        return null;
    }

    public Option<AreaOverviewConfig> GetCurrentWorldConfig() {
        if(SelectedWorldConfig == null) {
            return Option.None;
        }
        return SelectedWorldConfig;
    }

    public Option<LevelDefinitionConfig> GetLevelDefinition(string levelDefinitionName) {
        if(string.IsNullOrEmpty(levelDefinitionName)) {
            return Option.None;
        }

        LevelDefinitionConfig levelDef = null; 
        string error = string.Empty;

        // An entry in LevelDefOverrideConfig wins over any file, so overrides apply in editor and
        // bundle mode alike.
        if(TryGetLevelDefinitionOverride(levelDefinitionName, out levelDef)) {
            return levelDef;
        }
        
        // The editor loader is used in editor mode, and also when no world is selected while
        // API.LifeCycle.PlayingGameSceneOnly is set, because the bundle path below reads
        // SelectedWorldConfig.Name.
        if(UseEditorConfigs || (SelectedWorldConfig == null && API.LifeCycle.PlayingGameSceneOnly)) {
            try {
                levelDef = EditorLoadUtil.LoadLevelDefinition(levelDefinitionName);
            } catch (Exception e) {
                error = e.Message;
            }
        } else {
            // The bundle loader reports failure through the returned string and a null out value
            // rather than by throwing.
            error = LoadUtil.TryLoadLevelDefinition(SelectedWorldConfig.Name, levelDefinitionName, out levelDef);
        }
        
        if(levelDef == null) {
            JPDebug.LogWarning("ConfigCache", "Couldn't load LD " + error);
            return Option.None;
        }
        return levelDef;
    }

    public bool TryGetLevelDefinitionOverride(string name, out LevelDefinitionConfig config) {
        Option<LevelDefOverrideConfig> config2 = ServiceLocator.Get<IConfigService>().GetConfig<LevelDefOverrideConfig>();

        if(config2.HasValue && config2.Value.LevelDefOverrides != null && config2.Value.LevelDefOverrides.TryGetValue(name, out config)) {
            JPDebug.LogInfo("ConfigCache: Overriding LD: " + name);
            return true;
        }
        config = null;
        return false;
    }

    /// <summary>
    /// A cache miss is loaded on demand but not stored, and areaID is used as an index into
    /// SelectedWorldConfig.Areas, so a world must be selected.
    /// </summary>
    public Option<MapNodeLayoutConfig> GetAreaLayoutConfig(int areaID) {
        MapNodeLayoutConfig layout;
        string error = string.Empty;

        if(_areaLayoutsByID.TryGetValue(areaID, out layout)) {
            return layout;
        }

        AreaOverviewConfig areaConfig = SelectedWorldConfig;
        if(UseEditorConfigs) {
            try {
                layout = EditorLoadUtil.LoadAreaLayout(areaConfig.Areas[areaID].NodeLayoutFilePath);
            } catch(Exception e) {
                error = e.Message;
            }
        } else {
            error = LoadUtil.TryLoadAreaLayout(areaConfig.Name, areaConfig.Areas[areaID].NodeLayoutFilePath, out layout);
        }

        if(layout == null) {
            JPDebug.LogWarning("ConfigCache", "Layout // " + error);
            return Option.None;
        }

        return layout;
    }

    /// <summary>
    /// Cached branches come first; otherwise the branch is loaded on every call and not added to
    /// the cache. In editor mode the loaded value is returned without the null check and warning of
    /// the bundle path.
    /// </summary>
    public Option<MapBranchConfig> GetBranch(string branchName) {
        MapBranchConfig config;
        string error;
        if(_branchesByName.TryGetValue(branchName, out config)) {
            return config;
        }

        if(UseEditorConfigs) {
            config = EditorLoadUtil.LoadBranch(branchName);
            return config;
        } 

        error = LoadUtil.TryLoadBranch(SelectedWorldConfig.Name, branchName, out config);
        if(config == null) {
            JPDebug.LogWarning("ConfigCache", error);
            return Option.None;
        }
        return config;
    }

    /// <summary>
    /// Empties layouts and branches only; _areasByBranch keeps its entries until the next
    /// CacheUsedBranches.
    /// </summary>
    public void Clear() {
        _areaLayoutsByID.Clear();
        _branchesByName.Clear();
    }

    /// <summary>
    /// Returns string.Empty when every caching step reports no error, else the first error message.
    /// UseEditorConfigs is set before the overview lookup, and when that lookup fails
    /// SelectedWorldConfig and the caches keep their earlier contents. A branch used as root by two
    /// areas raises ConfigException from CollectBranchNamesUsedBy, and it is not caught here.
    /// </summary>
    public string Init(int worldID, bool useEditorConfigs = false) {
        UseEditorConfigs = useEditorConfigs;
        string error = string.Empty;
        Option<AreaOverviewConfig> areaOverviewConfig = GetAreaOverviewConfig(worldID, useEditorConfigs, out error);
        if(!areaOverviewConfig.HasValue) {
            return string.Format("Area overview error: {0} // {1}", worldID, error);
        }
        SelectedWorldConfig = areaOverviewConfig.Value;

        Clear();
        return CacheBranchesForAreas(SelectedWorldConfig.Name, SelectedWorldConfig.Areas, useEditorConfigs);
    }

    public Option<AreaOverviewConfig> GetAreaOverviewConfig(int cityID, bool useEditorConfigs) {
        string error = string.Empty;
        return GetAreaOverviewConfig(cityID, useEditorConfigs, out error);
    }

    /// <summary>
    /// Resolves cityID to a world scene name through WorldSceneConfig.WorldScenesByID and loads
    /// that scene's area overview; an unknown ID or a missing WorldSceneConfig gives None with
    /// error left empty.
    /// </summary>
    public Option<AreaOverviewConfig> GetAreaOverviewConfig(int cityID, bool useEditorConfigs, out string error) {
        error = string.Empty;
        Option<WorldSceneConfig> worldScenes = ServiceLocator.Get<IConfigService>().GetConfig<WorldSceneConfig>();
        string worldSceneName;
        if(worldScenes.HasValue && worldScenes.Value.WorldScenesByID.TryGetValue(cityID, out worldSceneName)) {
            if(useEditorConfigs) {
                return EditorLoadUtil.LoadAreaOverview(worldSceneName);
            }
            AreaOverviewConfig areaOverview;
            error = LoadUtil.TryLoadAreaOverview(worldSceneName, out areaOverview);
            return areaOverview;
        }
        return Option.None;
    }

    /// <summary>
    /// Branches are gathered from the cached layouts, so layouts must load first; a layout error
    /// returns before any branch is touched.
    /// </summary>
    private string CacheBranchesForAreas(string worldName, AreaConfig[] areas, bool useEditorConfigs) {
        string error = CacheAreaLayouts(worldName, areas, useEditorConfigs);
        if(!string.IsNullOrEmpty(error)) {
            return error;
        }
        return CacheUsedBranches(useEditorConfigs);
    }

    /// <summary>
    /// In editor mode a load exception, or a repeated area ID making Add throw, ends the loop and
    /// returns the exception message. In bundle mode the first layout that fails to load stops the
    /// loop, keeping earlier layouts cached, and its error is returned.
    /// </summary>
    private string CacheAreaLayouts(string worldName, AreaConfig[] areas, bool useEditorConfigs) {
        _areaLayoutsByID.Clear();
        string error = string.Empty;
        try {
            foreach (AreaConfig area in areas) {
                if(useEditorConfigs) {
                    MapNodeLayoutConfig config = EditorLoadUtil.LoadAreaLayout(area.NodeLayoutFilePath);
                    _areaLayoutsByID.Add(area.ID, config);
                } else {
                    MapNodeLayoutConfig config;
                    error = LoadUtil.TryLoadAreaLayout(worldName, area.NodeLayoutFilePath, out config);
                    if(config != null) {
                        _areaLayoutsByID.Add(area.ID, config);
                    } else {
                        break;
                    }
                }
            }
        } catch(Exception e) {
            return e.Message;
        }

        return error;
    }

    /// <summary>
    /// Clears both branch dictionaries, gathers every branch name the cached layouts reference,
    /// then loads them from the chosen source. areaIDsByBranch lives only for this pass and records
    /// which area owns each root branch.
    /// </summary>
    private string CacheUsedBranches(bool useEditorConfigs) {
        _branchesByName.Clear();
        _areasByBranch.Clear();
        HashSet<string> usedBranches = new HashSet<string>();
        Dictionary<string, int> areaIDsByBranch = new Dictionary<string, int>();
        foreach(var layout in _areaLayoutsByID) {
            CollectBranchNamesUsedBy(layout.Key, usedBranches, layout.Value, areaIDsByBranch);
        }
        if(useEditorConfigs) {
            return CacheUsedBranchesFromEditorConfigs(SelectedWorldConfig.Name, usedBranches);
        } else {
            return CacheUsedBranchesFromBundles(SelectedWorldConfig.Name, usedBranches);
        }
    }

    /// <summary>
    /// Stops at the first branch that fails to load and returns its error, so node overrides are
    /// applied only when every branch loaded.
    /// </summary>
    private string CacheUsedBranchesFromBundles(string worldName, HashSet<string> usedBranches) {
        foreach(string branchName in usedBranches) {
            MapBranchConfig config;
            string error = LoadUtil.TryLoadBranch(worldName, branchName, out config);
            if(config != null) {
                AddToCache(branchName, config);
            } else {
                return error;
            }
        }
        return ApplyMapNodeOverrides();
    }

    /// <summary>
    /// Any exception, from loading or from a repeated name in AddToCache, ends the loop and returns
    /// its message; branches cached before it stay.
    /// </summary>
    private string CacheUsedBranchesFromEditorConfigs(string worldName, HashSet<string> usedBranches) {
        try {
            foreach(string branchName in usedBranches) {
                MapBranchConfig config = EditorLoadUtil.LoadBranch(branchName);
                AddToCache(branchName, config);
            }
        } catch(Exception e) {
            return e.Message;
        }
        return ApplyMapNodeOverrides();
    }

    /// <summary>
    /// Each override key names a node as branch plus index, parsed with
    /// ConfigService.rexNodeFormat: "forest_12" gives branch "forest" and index 12. Keys that don't
    /// match, that name an uncached branch, or that name an index the branch lacks are skipped.
    /// int.Parse still throws on an index too large for int, which returns the message and leaves
    /// the remaining overrides unapplied.
    /// </summary>
    private string ApplyMapNodeOverrides() {
        Option<MapNodeOverrideConfig> config = ServiceLocator.Get<IConfigService>().GetConfig<MapNodeOverrideConfig>();
        if(config.HasValue && config.Value.MapNodeOverrides != null) {
            MapNodeOverrideConfig overrides = config.Value;
            foreach(KeyValuePair<string, MapNodeConfig> replacement in overrides.MapNodeOverrides) {
                string mapNodeName = replacement.Key;
                MapNodeConfig mapNodeConfig = replacement.Value;
                System.Text.RegularExpressions.Match match = ConfigService.rexNodeFormat.Match(mapNodeName);
                if(match.Success)	{
                    try {
                        string nextBranchName = match.Groups[1].Value;
                        int mapNodeIndexToOverride = int.Parse(match.Groups[2].Value);
                        if(_branchesByName.ContainsKey(nextBranchName) && _branchesByName[nextBranchName].MapNodeConfigsMap.ContainsKey(mapNodeIndexToOverride)) {
                            JPDebug.LogInfo("ConfigCache: Overriding node: " + mapNodeName);
                            _branchesByName[nextBranchName].MapNodeConfigsMap[mapNodeIndexToOverride] = mapNodeConfig;
                        }
                    } catch(Exception e) {
                        return e.Message;
                    }
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException when the name is already cached.
    /// </summary>
    public void AddToCache(string branchName, MapBranchConfig config) {
        _branchesByName.Add(branchName, config);
    }

    /// <summary>
    /// A layout's root branch must belong to one area only; node branches are recorded for the
    /// first area that lists them and skipped afterwards. Example: area 1 has root "A" and node
    /// branch "B", area 2 has root "C" and node branch "B"; "B" maps to area 1, while root "A" in
    /// area 2 as well would throw.
    /// </summary>
    private void CollectBranchNamesUsedBy(int areaID, HashSet<string> usedBranches, MapNodeLayoutConfig layoutConfig, Dictionary<string, int> areaIDsByBranch) {
        if(IsDuplicateBranch(layoutConfig.RootNodeButton.BranchName, areaIDsByBranch, areaID)) {
            throw new ConfigException(string.Format("ConfigCache: Duplicate branch used in multiple areas: {0}", layoutConfig.RootNodeButton.BranchName));
        }
            
        usedBranches.Add(layoutConfig.RootNodeButton.BranchName);
        _areasByBranch.Add(layoutConfig.RootNodeButton.BranchName, areaID);

        foreach(KeyValuePair<string,MapNodeButtonConfig> mapNode in layoutConfig.NodesMap) {
            MapNodeButtonConfig buttonConfig = mapNode.Value;
            if(!usedBranches.Contains(buttonConfig.BranchName)) {
                usedBranches.Add(buttonConfig.BranchName);
                _areasByBranch.Add(buttonConfig.BranchName, areaID);
            }
        }
    }

    /// <summary>
    /// Records the branch for this area on first sight, so a later call for the same branch and
    /// area returns false and one from a different area returns true.
    /// </summary>
    private bool IsDuplicateBranch(string branchName, Dictionary<string, int> areaIDsByBranch, int areaID) {
        int usedInArea;
        if(areaIDsByBranch.TryGetValue(branchName, out usedInArea)) {
            if(usedInArea == areaID) {
                return false;
            }
            return true;
        }
        areaIDsByBranch.Add(branchName, areaID);
        
        return false;
    }
}

}
