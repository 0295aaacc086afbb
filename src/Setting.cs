using UnityEngine;

/// <summary>
/// Player settings kept in PlayerPrefs: the music volume (0..1, default 1) and whether effects are
/// shown (default on).
/// </summary>
public static class Setting
{
    public static float BGMVolume
    {
        get { return PlayerPrefs.GetFloat("BGMVolume", 1f); }
        set { PlayerPrefs.SetFloat("BGMVolume", Mathf.Clamp01(value)); }
    }

    public static bool IsFXOpen
    {
        get { return PlayerPrefs.GetInt("IsFXOpen", 1) != 0; }
        set { PlayerPrefs.SetInt("IsFXOpen", value ? 1 : 0); }
    }
}
