/*
 * Replaces the remote config source with configs read from JSON files under the resources config
 * bundle path. It never creates the remote handler: GetConfig reads the injected container, and
 * the members that would reach the handler are overridden to log a warning and return fixed
 * values. The base constructor is called with async fetching off and editor configs on, and
 * callers can add configs and branches through the Inject methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Wooga.Services.ConfigService;
using Wooga.Foundation.Json;

namespace JellyPhysics
{
public class LocalConfigService : ConfigService
{
	protected ConfigContainer _currentConfigs = new ConfigContainer ();

	public LocalConfigService () : base(false, true)
	{
	}

	public override void Start ()
    {
		SelectedLevelConfig = new LevelConfig() { LevelNumber = -1 };

	    LoadLocalSBSConfigs ();
    }

	public override void Cleanup (bool triggeredManually)
	{
		ClearDelegates ();
		_cache.Clear();
	}

	public override Option<T> GetConfig<T> ()
	{
		return _currentConfigs.Get<T> ();
	}

	public void InjectBranch(string branchName, MapBranchConfig branchConfig) {
		_cache.AddToCache(branchName, branchConfig);
	}

	/// <summary>
	/// Stores under typeof(T), replacing any config already held for that type.
	/// </summary>
	public void InjectConfig<T>(T config)
	{
		_currentConfigs.ConfigsByType [typeof(T)] = config;
	}

	public void InjectConfig(object config, Type type)
	{
		_currentConfigs.ConfigsByType [type] = config;
	}

	public override bool SwitchToPendingConfigs()
	{
		JPDebug.LogWarning ("LocalConfigService", "<- using local configs only");
		return false;
	}

	public override List<SbsAbTestConfig> GetABTests()
	{
		JPDebug.LogWarning ("LocalConfigService", "<- using local configs only");
		return new List<SbsAbTestConfig> ();
	}

	public override bool FetchAndWait()
	{
		JPDebug.LogWarning ("LocalConfigService", "<- using local configs only");
		// Returns true without fetching anything.
		return true;
	}

	public override void OverrideABTestPinning(string abTestPinning)
	{
		JPDebug.LogWarning ("LocalConfigService", "<- using local configs only");
	}

	/// <summary>
	/// Every type in RemoteConfigServiceHandler.ConfigFileNamesByType needs a loadable JSON file
	/// whose name matches in case; the first that doesn't throws ConfigException, leaving earlier
	/// types injected. A load exception is only logged and then surfaces through the null config.
	/// </summary>
	protected void LoadLocalSBSConfigs() {
		foreach(KeyValuePair<Type, string> fileNameType in RemoteConfigServiceHandler.ConfigFileNamesByType) {
			Type configType = fileNameType.Key;
			string fileName = fileNameType.Value;

			object config = null;
		
			try {
				config = JsonWrapper.LoadJSON(ResourceLocator.CONFIG_BUNDLE_PATH + fileName, configType);
			} catch (Exception e) {
				Debug.LogError("OHO. " + e.Message);
			}

			if(!JsonExistsInCorrectCase(fileName) || config == null) {
				throw new ConfigException(string.Format("No bundled config found at {0}", "Assets/Resources/" + ResourceLocator.CONFIG_BUNDLE_PATH + fileName));
			} 
			InjectConfig(config, configType);
		}
	}

	/// <summary>
	/// On a case-insensitive file system File.Exists also accepts a differently cased name, so the
	/// name found on disk through Directory.GetFiles is compared case-sensitively: asking for
	/// "GameConfig" when the disk holds "gameconfig.json" returns false. The path is relative to
	/// the working directory.
	/// </summary>
	protected bool JsonExistsInCorrectCase(string fileName) {
		string filePath = "Assets/Resources/" + ResourceLocator.CONFIG_BUNDLE_PATH + fileName + ".json";

		if(File.Exists(filePath)) { 
			string directory = Path.GetDirectoryName(filePath);
			string filenameWithExtension = Path.GetFileName(filePath);
			string[] filesInDirectory = Directory.GetFiles(directory, filenameWithExtension);

			if(filesInDirectory == null || filesInDirectory.Length < 1) {
				return false;
			}

			return string.Compare(Path.GetFileName(filesInDirectory[0]), fileName + ".json", false) == 0;
		}
		return false;
	}
}

}
