/*
 * Holds achievement identifiers as string constants, so code can name each achievement through a
 * field instead of repeating its literal.
 */
using GooglePlayGames.BasicApi.Events;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public static class GPGSIds
{
    public const string achievement_decross = "ACHIEVEMENT_ID_DECROSS";
    public const string achievement_whiteroom = "ACHIEVEMENT_ID_WHITEROOM";
    public const string achievement_mixarea = "ACHIEVEMENT_ID_MIXAREA";
    public const string achievement_traverse = "ACHIEVEMENT_ID_TRAVERSE";
    public const string achievement_headway = "ACHIEVEMENT_ID_HEADWAY";
}
