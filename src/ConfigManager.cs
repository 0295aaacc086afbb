/*
 * Loads game configuration from JSON files through DataAccessor and keeps the results in static
 * fields, so lookups after a successful load come from memory. Fish and track configs are cached
 * one id at a time. Cannon, item and id-list tables are loaded whole the first time their property
 * is read. Cannon multiplier data can also come from a download: the UpdateCannonConfig coroutine
 * stores the fetched text on Global.Instance, and the CannonMultiConfig getter uses that text
 * instead of the local file. Because that table is built only once, the download must finish
 * before the first cannon lookup for the remote values to be used.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System;
using System.Collections;


public class ConfigManager
{
	/// <summary>
	/// Per-type caches for the single-config lookups; an entry is added only when its load returns
	/// a config.
	/// </summary>
	static Dictionary<int, FishConfig> FishConfigDic = new Dictionary<int, FishConfig>();
	static Dictionary<int, TrackConfig> TrackConfigDic = new Dictionary<int, TrackConfig>();
    /// <summary>
    /// Built by the CannonMultiConfig getter on first read and keyed by each entry's id.
    /// </summary>
    static Dictionary<int, CannonMultiConfig> _CannonMultiConfig;
    static Dictionary<int, CannonTypeConfig> _cannonTypeConfig;
	static Dictionary<int, ItemTemplate> _itemTemplateConfig;
    static List<int> _AllPathes;
    static List<int> _AllFishes;

	public static FishConfig GetFishConfig(int type)
	{
        if(FishConfigDic.ContainsKey(type))
        {
            return FishConfigDic[type];
        }

		// A failed load returns null and is not cached, so the next call for the same type tries
		// the file again.
		string path = GameConfig.FishConfigPath + type.ToString();
		FishConfig config = DataAccessor.LoadObjectFromJsonFile<FishConfig>(path);
		if (config != null)
		{
			FishConfigDic[type] = config;
		}
		else
        {
            Debug.Log(string.Format("Can not fin fish {0}'s config", type));
        }

		return config;
	}
    public static TrackConfig GetTrackConfig(int type)
    {
        if (TrackConfigDic.ContainsKey(type))
        {
            return TrackConfigDic[type];
        }

        string path = GameConfig.TrackConfigPath + type.ToString();
        TrackConfig config = DataAccessor.LoadObjectFromJsonFile<TrackConfig>(path);
        // Same caching rule as GetFishConfig: a null result is not stored and is retried on the
        // next call, but nothing is logged here.
        if (config != null)
        {
            TrackConfigDic[type] = config;
        }
		
        return config;
    }

    /// <summary>
    /// Coroutine that waits for the download to finish. If the request reports an error, the
    /// previous Global text is kept. The elapsed milliseconds are logged either way. It only
    /// replaces the raw text; a cannon table that has already been read is not rebuilt from it.
    /// </summary>
    public static IEnumerator UpdateCannonConfig()
    {
        DateTime t1 = System.DateTime.Now;
        WWW www = new WWW(GameConfig.CannonMultiConfigRemotePath);
        yield return www;

        if ( string.IsNullOrEmpty(www.error) )
        {
            Global.Instance.CannonMultiConfig = www.text;
        }
        TimeSpan dt = DateTime.Now - t1;
        Debug.Log(string.Format("UpdateCannonConfig {0}", dt.TotalMilliseconds));
    }

    static Dictionary<int, CannonMultiConfig> CannonMultiConfig
    {
        get
        {
            if (_CannonMultiConfig == null)
            {
                // The dictionary is created before loading, so when both sources fail the getter
                // returns an empty table from then on and never tries to load again.
                _CannonMultiConfig = new Dictionary<int, CannonMultiConfig>();
                List<CannonMultiConfig> config = null;
                // Remote text that is not empty takes priority over the file at
                // CannonMultiConfigPath.
                if (!string.IsNullOrEmpty(Global.Instance.CannonMultiConfig))
                {
                    config = JsonConvert.DeserializeObject<List<CannonMultiConfig>>(Global.Instance.CannonMultiConfig);
                }
                else
                {
                    string path = GameConfig.CannonMultiConfigPath;
                    config = DataAccessor.LoadObjectFromJsonFile<List<CannonMultiConfig>>(path);
                }
                
                if (config != null)
                {
                    foreach (var item in config)
                    {
                        // If ids repeat, the last entry in the list wins.
                        _CannonMultiConfig[item.id] = item;
                    }
                }
            }

            return _CannonMultiConfig;
        }
    }

	public static int GetCannonMulti(int cannon)
    {
        // Returns 0 for a negative id, for an id not below the entry count, or for an id with no
        // entry; e.g. with five entries, cannon 5 returns 0 before any key lookup.
        if(CannonMultiConfig == null || cannon < 0 || cannon >= CannonMultiConfig.Count || !CannonMultiConfig.ContainsKey(cannon))
        {
            return 0;
        }

        return CannonMultiConfig[cannon].cannonMulti;
    }

    public static CannonMultiConfig GetCannonMultiConfig(int cannon)
    {
        // Same bounds as GetCannonMulti, but returns null instead of 0.
        if (CannonMultiConfig == null || cannon < 0 || cannon >= CannonMultiConfig.Count || !CannonMultiConfig.ContainsKey(cannon))
        {
            return null;
        }

        return CannonMultiConfig[cannon];
    }


	public static Dictionary<int, CannonTypeConfig> CannonTypeConfig
	{
		get
		{
			if (_cannonTypeConfig == null)
			{
				// Read only from the local file; if the file cannot be read, the result is an
				// empty table that is not reloaded later.
				_cannonTypeConfig = new Dictionary<int, CannonTypeConfig>();
				string path = GameConfig.CannonTypeConfigPath;
				List<CannonTypeConfig> config = DataAccessor.LoadObjectFromJsonFile<List<CannonTypeConfig>>(path);
				if (config != null)
				{
					foreach (var item in config)
					{
						_cannonTypeConfig[item.id] = item;
					}
				}
			}

			return _cannonTypeConfig;
		}
	}

    private static GameConfig _config = null;
    /// <summary>
    /// Created on first use; every loader in this class takes its file path from this instance.
    /// </summary>
    public static GameConfig GameConfig
    {
        get
        {
            if(_config == null)
            {
                _config = new GameConfig();
            }

            return _config;
        }
    }

	public static Dictionary<int, ItemTemplate> ItemTemplateConfig
	{
		get
		{
            if (_itemTemplateConfig == null)
            {
                _itemTemplateConfig = new Dictionary<int, ItemTemplate>();
                string path = GameConfig.ItemTemplateConfigPath;
				List<ItemTemplate> config = DataAccessor.LoadObjectFromJsonFile<List<ItemTemplate>>(path);
                if (config != null)
                {
                    foreach (var item in config)
                    {
                        _itemTemplateConfig[item.id] = item;
                    }
                }
            }
            return _itemTemplateConfig;
		}
	}
    
    public static List<int> AllPathes
    {
        get
        {
            if(_AllPathes == null)
            {
                string path = GameConfig.AllPathConfigPath;
                // If the load returns null, the field stays null, so each later read tries the
                // file again.
                _AllPathes = DataAccessor.LoadObjectFromJsonFile<List<int>>(path);
            }
            return _AllPathes;
        }
    }

    public static List<int> AllFishes
    {
        get
        {
            if (_AllFishes == null)
            {
                string path = GameConfig.AllFishConfigPath;
                // Same retry-on-null rule as AllPathes.
                _AllFishes = DataAccessor.LoadObjectFromJsonFile<List<int>>(path);
            }
            return _AllFishes;
        }
    }
}
