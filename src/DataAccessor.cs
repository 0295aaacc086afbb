using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Reads the JSON config files under Resources (e.g. "Config/FishConfig/12").
/// </summary>
public static class DataAccessor
{
    /// <summary>
    /// default(T) when the file is missing or empty.
    /// </summary>
    public static T LoadObjectFromJsonFile<T>(string path)
    {
        TextAsset asset = Resources.Load<TextAsset>(path);
        if (asset == null || string.IsNullOrEmpty(asset.text))
        {
            Debug.Log(string.Format("config {0} not found", path));
            return default(T);
        }
        return JsonConvert.DeserializeObject<T>(asset.text);
    }
}
