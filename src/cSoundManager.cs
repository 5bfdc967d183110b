/// <summary>
/// Background music and the volumes of the BGM and SFX categories.
/// </summary>
public class cSoundManager : cSingleton<cSoundManager>
{
    private const string CATEGORY_BGM = "BGM";
    private const string CATEGORY_SFX = "SFX";

    /// <summary>
    /// Applies the saved BGM and SFX volumes before starting the main music, so the music starts at
    /// the saved level.
    /// </summary>
    public void Initialize()
    {
        AudioController.SetCategoryVolume(CATEGORY_BGM, cSaveDataManager.Instance.LoadVolume(cSaveDataKey.SOUND_BGM));
        AudioController.SetCategoryVolume(CATEGORY_SFX, cSaveDataManager.Instance.LoadVolume(cSaveDataKey.SOUND_SFX));
        AudioController.PlayMusic("BGM_Main");
    }

    /// <summary>
    /// Each setter keeps three copies in step: the in-memory value in cUserInfoData, the saved
    /// value and the live category volume. The saved value uses the invariant culture, so 0.5 is
    /// always stored as "0.5", never "0,5".
    /// </summary>
    public void SetVolumeBGM(float inVolume)
    {
        cUserInfoData.SetSoundBGM(inVolume);
        cSaveDataManager.Instance.SaveData(cSaveDataKey.SOUND_BGM, inVolume.ToString(System.Globalization.CultureInfo.InvariantCulture), eSECURITY_TYPE.NONE);
        AudioController.SetCategoryVolume(CATEGORY_BGM, inVolume);
    }

    public void SetVolumeSFX(float inVolume)
    {
        cUserInfoData.SetSoundSFX(inVolume);
        cSaveDataManager.Instance.SaveData(cSaveDataKey.SOUND_SFX, inVolume.ToString(System.Globalization.CultureInfo.InvariantCulture), eSECURITY_TYPE.NONE);
        AudioController.SetCategoryVolume(CATEGORY_SFX, inVolume);
    }

    public void Destroy()
    {
    }
}
