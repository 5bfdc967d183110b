using System.Globalization;
using Security;
using UnityEngine;

public static class cSaveDataKey
{
    public const string BEST_SCORE = "BEST_SCORE";
    public const string FLAG = "FLAG";
    public const string TEAM_NAME = "TEAM_NAME";
    public const string REWARD_TIME = "REWARD_TIME";
    public const string GOLD = "GOLD";
    public const string SOUND_BGM = "SOUND_BGM";
    public const string SOUND_SFX = "SOUND_SFX";
}

/// <summary>
/// Saves values into PlayerPrefs, AES_256 ones as cAES text, and loads the user data back.
/// </summary>
public class cSaveDataManager : cSingleton<cSaveDataManager>
{
    private const string SAVE_DATA_KEY = "AES_KEY_PLACEHOLDER_32_BYTES_000";

    public void SaveData(string inKey, int inValue, eSECURITY_TYPE inSecurityType)
    {
        SaveData(inKey, inValue.ToString(CultureInfo.InvariantCulture), inSecurityType);
    }

    public void SaveData(string inKey, string inValue, eSECURITY_TYPE inSecurityType)
    {
        if (inSecurityType == eSECURITY_TYPE.AES_256)
        {
            inValue = cAES.AESEncrypt256(inValue, SAVE_DATA_KEY);
        }

        PlayerPrefs.SetString(inKey, inValue);
        PlayerPrefs.Save();
    }

    public string LoadData(string inKey, string inDefaultValue, eSECURITY_TYPE inSecurityType)
    {
        string tempValue = PlayerPrefs.GetString(inKey, null);
        if (tempValue == null) return inDefaultValue;

        if (inSecurityType == eSECURITY_TYPE.AES_256)
        {
            tempValue = cAES.AESDecrypt256(tempValue, SAVE_DATA_KEY);
        }
        return tempValue;
    }

    public float LoadVolume(string inKey)
    {
        return float.Parse(LoadData(inKey, "1", eSECURITY_TYPE.NONE), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Fills cUserInfoData from the saved data, with the defaults for what was never saved.
    /// </summary>
    public void LoadUserData()
    {
        cUserInfoData.SetGold(int.Parse(LoadData(cSaveDataKey.GOLD, "0", eSECURITY_TYPE.AES_256)));
        cUserInfoData.SetBestScore(int.Parse(LoadData(cSaveDataKey.BEST_SCORE, "0", eSECURITY_TYPE.AES_256)));
        cUserInfoData.SetFlagID(int.Parse(LoadData(cSaveDataKey.FLAG, "0", eSECURITY_TYPE.AES_256)));
        cUserInfoData.SetTeamName(LoadData(cSaveDataKey.TEAM_NAME, string.Empty, eSECURITY_TYPE.NONE));
        cUserInfoData.SetSoundBGM(LoadVolume(cSaveDataKey.SOUND_BGM));
        cUserInfoData.SetSoundSFX(LoadVolume(cSaveDataKey.SOUND_SFX));
        cUserInfoData.SetRewardTimeBinary(long.Parse(LoadData(cSaveDataKey.REWARD_TIME, "0", eSECURITY_TYPE.NONE)));
    }
}
