/*
 * Game-wide settings and shared types, with most settings persisted in PlayerPrefs. Every
 * persisted getter follows the same pattern: if the key is missing, it writes a default, saves and
 * returns it, so the first read fixes the default on disk. Every setter writes and calls
 * PlayerPrefs.Save at once, so a change survives an abrupt exit. Booleans and the life timer are
 * stored as strings and parsed back on each read. RemainingTime is derived from LIFEOVERTIME
 * rather than stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Integer mode codes; StaticValues.gameMode holds one of them and starts at EASY.
/// </summary>
public static class GameMode
{
    public const int EASY = 0;
    public const int MEDIUM = 1;
    public const int HARD = 2;
}
//structs
[Serializable]
public struct EffectsList
    {
        public List<GameObject> effects;
    }
[Serializable]
public struct GrideBoxes
{
    public Bounds[] Boundbox;
}
/// <summary>
/// Goals for one level: a target score plus a target count for each of three cube kinds.
/// </summary>
[Serializable]
public struct CUBELEVELS
{
    public int targetScore;
    public int targetCountCube1;
    public int targetCountCube2;
    public int targetCountCube3;
}
/// <summary>
/// One leaderboard row, holding a user name with separate hard and easy scores.
/// </summary>
public struct RankerData
{
    public string username;
    public int hardscore;
    public int easyscore;
}
public class StaticValues : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs keys for lives and the life timer; the three toggles below use their own names
    /// as keys.
    /// </summary>
    private const string lifeovertimekey = "cubeblastlifeovertimekey";
    private const string lifeKey = "CubeBlastLifeKey";
    /// <summary>
    /// These three statics are held only in memory, so they go back to these values on every
    /// launch.
    /// </summary>
    public static int colorsCount=5;
    public static int gameMode = GameMode.EASY;
    public static int gameType = 0;
    /// <summary>
    /// Lives count; when no value is saved, the first read stores 3 and returns it.
    /// </summary>
    public static int LifeCount
    {
        get
        {
            if (PlayerPrefs.HasKey(lifeKey))
            {
                return PlayerPrefs.GetInt(lifeKey);
            }
            else
            {
                PlayerPrefs.SetInt(lifeKey, 3);
                PlayerPrefs.Save();
                return 3;
            }
        }
        set
        {
            PlayerPrefs.SetInt(lifeKey, value);
            PlayerPrefs.Save();
        }
    }
    public static bool isSoundMute
    {
        get
        {
            // Kept as lowercase "true" or "false" text, which the setter writes and bool.Parse
            // reads back; when the key is missing, false is stored.
            if (PlayerPrefs.HasKey("isSoundMute"))
            {
                return bool.Parse(PlayerPrefs.GetString("isSoundMute").ToLower());
            }
            else
            {
                PlayerPrefs.SetString("isSoundMute", "false");
                PlayerPrefs.Save();
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("isSoundMute", value.ToString().ToLower());
            PlayerPrefs.Save();
        }
    }
    public static bool isMusicMute
    {
        get
        {
            if (PlayerPrefs.HasKey("isMusicMute"))
            {
                return bool.Parse(PlayerPrefs.GetString("isMusicMute").ToLower());
            }
            else
            {
                PlayerPrefs.SetString("isMusicMute", "false");
                PlayerPrefs.Save();
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("isMusicMute", value.ToString().ToLower());
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Unlike the sound and music flags, this one defaults to true when no value is saved.
    /// </summary>
    public static bool isNonStopMode
	{
		get
        {
            if (PlayerPrefs.HasKey("isNonStopMode"))
            {
                return bool.Parse(PlayerPrefs.GetString("isNonStopMode").ToLower());
            }
            else
            {
                PlayerPrefs.SetString("isNonStopMode", "true");
                PlayerPrefs.Save();
                return true;
            }
        }
        set
        {
            PlayerPrefs.SetString("isNonStopMode", value.ToString().ToLower());
            PlayerPrefs.Save();
        }
	}
	/// <summary>
	/// Written with DateTime.ToString and read with DateTime.Parse; when no value is saved, the
	/// current UTC time is stored and returned, so RemainingTime starts at about zero.
	/// </summary>
	public static DateTime LIFEOVERTIME
    {
        get
        {
            if (PlayerPrefs.HasKey(lifeovertimekey))
            {
                return DateTime.Parse(PlayerPrefs.GetString(lifeovertimekey));
            }
            else
            {
                PlayerPrefs.SetString(lifeovertimekey, DateTime.UtcNow.ToString());
                PlayerPrefs.Save();
                return DateTime.UtcNow;
            }
        }
        set
        {
            PlayerPrefs.SetString(lifeovertimekey, value.ToString());
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Positive while LIFEOVERTIME is still ahead and negative once it has passed; for example, a
    /// stored time 90 s ahead gives 00:01:30.
    /// </summary>
    public static TimeSpan RemainingTime
    {
        get
        {
            DateTime now = DateTime.UtcNow;
            return LIFEOVERTIME - now;
        }
    }
}
