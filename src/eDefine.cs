/*
 * Shared enums for the game's UI panels, popup kinds, main and game states, ad reward types, popup
 * button layouts and save security, plus the outbound link constants.
 */
namespace DEFINE
{
}

namespace NUtility
{
}

/// <summary>
/// A panel reports None until its OnCreate sets its own key.
/// </summary>
public enum eUIKey
{
    None,
    MAIN,
    OPTION,
    RANKING,
    TEAM_NAME,
    COUNTRY,
    TIME_REWARD,
    COMMON_POPUP,
    INDICATOR,
    BALL_SKIN_SHOP,
    CHEER,
}

public enum eUI_POPUP_TYPE
{
    NONE,
    SUB,
}

public enum eMAIN_UI_TYPE
{
    MAIN,
    INGAME,
    RESULT,
}

public enum eMAIN_STATE
{
    START_LOADING,
    LOBBY,
    INGAME,
    RESULT,
}

public enum eGAME_STATE
{
    NONE,
    PLAY,
}

public enum eADS_REWARD_VIDEO_TYPE
{
    GAME_RESULT,
    TIME_REWARD,
}

public enum eCOMMON_POPUP_BTN_TYPE
{
    ONE,
    TWO,
}

public enum eSECURITY_TYPE
{
    NONE,
    AES_256,
}

/// <summary>
/// Outbound links; placeholders like the ad unit IDs.
/// </summary>
public static class cUrlDefine
{
    public const string FACEBOOK = "https://www.facebook.com/YOUR_FACEBOOK_PAGE";
    public const string YOUTUBE = "https://www.youtube.com/YOUR_YOUTUBE_CHANNEL";
    public const string PRIVACY_POLICY = "https://YOUR_PRIVACY_POLICY_URL";
}
