/// <summary>
/// The player's data for this run: loaded at start-up, saved through cSaveDataManager.
/// </summary>
public static class cUserInfoData
{
    /// <summary>
    /// These fields hold their defaults until something calls a setter. Nothing in this class loads
    /// or saves, so callers such as cSoundManager write to cSaveDataManager themselves.
    /// </summary>
    private static int _gold = 0;
    private static int _bestScore = 0;
    private static int _flagID = 0;
    private static string _teamName = string.Empty;
    /// <summary>
    /// Both volumes start at 1 until a saved value is set.
    /// </summary>
    private static float _soundBGM = 1f;
    private static float _soundSFX = 1f;
    /// <summary>
    /// Stored and returned unchanged; this class does no conversion.
    /// </summary>
    private static long _rewardTimeBinary = 0;
    /// <summary>
    /// The token and user ID start empty, and cWebPacketHandler copies both into every request, so
    /// a request sent before they are set carries empty strings.
    /// </summary>
    private static string _token = string.Empty;
    private static string _userID = string.Empty;

    public static int GetGold() { return _gold; }
    public static void SetGold(int inGold) { _gold = inGold; }

    public static int GetBestScore() { return _bestScore; }
    public static void SetBestScore(int inBestScore) { _bestScore = inBestScore; }

    public static int GetFlagID() { return _flagID; }
    public static void SetFlagID(int inFlagID) { _flagID = inFlagID; }

    public static string GetTeamName() { return _teamName; }
    public static void SetTeamName(string inTeamName) { _teamName = inTeamName; }

    public static float GetSoundBGM() { return _soundBGM; }
    public static void SetSoundBGM(float inVolume) { _soundBGM = inVolume; }

    public static float GetSoundSFX() { return _soundSFX; }
    public static void SetSoundSFX(float inVolume) { _soundSFX = inVolume; }

    public static long GetRewardTimeBinary() { return _rewardTimeBinary; }
    public static void SetRewardTimeBinary(long inRewardTimeBinary) { _rewardTimeBinary = inRewardTimeBinary; }

    public static string GetToken() { return _token; }
    public static void SetToken(string inToken) { _token = inToken; }

    public static string GetUserID() { return _userID; }
    public static void SetUserID(string inUserID) { _userID = inUserID; }
}

/// <summary>
/// The game in play: score, wave and the flag picked on the country screen.
/// </summary>
public static class cInGameInfoData
{
    /// <summary>
    /// Values for the game in play, kept apart from the player's data above. Nothing in this class
    /// resets them between games.
    /// </summary>
    private static int _score = 0;
    private static int _gameWave = 0;
    /// <summary>
    /// Set by the country panel's OK. It is a separate field from cUserInfoData's _flagID, and
    /// nothing here copies one into the other.
    /// </summary>
    private static int _selectFlagID = 0;

    public static int GetScore() { return _score; }
    public static void SetScore(int inScore) { _score = inScore; }

    public static int GetGameWave() { return _gameWave; }
    public static void SetGameWave(int inGameWave) { _gameWave = inGameWave; }

    public static int GetSelectFlagID() { return _selectFlagID; }
    public static void SetSelectFlagID(int inFlagID) { _selectFlagID = inFlagID; }
}
