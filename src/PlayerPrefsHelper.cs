/*
 * Wraps four PlayerPrefs keys as properties; each read and write goes straight to PlayerPrefs. An
 * unset string reads as empty and an unset flag reads as false, because GetInt defaults to 0.
 */
using UnityEngine;

/// <summary>
/// The small settings kept in PlayerPrefs.
/// </summary>
public class PlayerPrefsHelper
{
    public string LastLevelId
    {
        get { return PlayerPrefs.GetString("LastLevelId"); }
        set { PlayerPrefs.SetString("LastLevelId", value); }
    }

    public string LastHintLevel
    {
        get { return PlayerPrefs.GetString("LastHintLevel"); }
        set { PlayerPrefs.SetString("LastHintLevel", value); }
    }

    public bool HintUsed
    {
        // Flags are stored as 1 or 0; any stored value other than 1 reads as false.
        get { return PlayerPrefs.GetInt("HintUsed") == 1; }
        set { PlayerPrefs.SetInt("HintUsed", value ? 1 : 0); }
    }

    public bool DontAskToRate
    {
        get { return PlayerPrefs.GetInt("DontAskToRate") == 1; }
        set { PlayerPrefs.SetInt("DontAskToRate", value ? 1 : 0); }
    }
}
