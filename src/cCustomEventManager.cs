using Facebook.Unity;

/// <summary>
/// Analytics: each event is logged as a Facebook app event, its value as the value to sum.
/// </summary>
public class cCustomEventManager : cSingleton<cCustomEventManager>
{
    #region Life Cycle
    /// <summary>
    /// On resume (false) the app activation is sent again.
    /// </summary>
    public void Pause(bool inIsPause)
    {
        if (inIsPause == false)
        {
            cFacebookManager.Instance.Initialize();
        }
    }
    #endregion

    #region Events
    public void Game_End() { LogEvent("Game_End"); }
    public void GamePlay_Restart() { LogEvent("GamePlay_Restart"); }
    public void GamePlay_FreeReward() { LogEvent("GamePlay_FreeReward"); }
    public void GamePlay_PlayScore(int inScore) { LogEvent("GamePlay_PlayScore", inScore); }
    public void GamePlay_PlayBestScore(int inBestScore) { LogEvent("GamePlay_PlayBestScore", inBestScore); }
    public void Gold_EarnGamePlay(int inGold) { LogEvent("Gold_EarnGamePlay", inGold); }
    public void Gold_EarnFreeReward(int inGold) { LogEvent("Gold_EarnFreeReward", inGold); }
    public void GameResult_Ball() { LogEvent("GameResult_Ball"); }
    public void GameResult_Rank() { LogEvent("GameResult_Rank"); }
    public void GameResult_Rating() { LogEvent("GameResult_Rating"); }
    public void GameResult_Facebook() { LogEvent("GameResult_Facebook"); }
    public void GameResult_Support() { LogEvent("GameResult_Support"); }
    public void GameResult_Setting() { LogEvent("GameResult_Setting"); }
    public void GameResult_Restart() { LogEvent("GameResult_Restart"); }
    public void GameResult_Share() { LogEvent("GameResult_Share"); }
    public void Option_Ranking() { LogEvent("Option_Ranking"); }
    public void Option_Rate() { LogEvent("Option_Rate"); }
    public void Option_Facebook() { LogEvent("Option_Facebook"); }
    public void Option_Youtube() { LogEvent("Option_Youtube"); }
    public void Option_Support() { LogEvent("Option_Support"); }
    public void Option_Share() { LogEvent("Option_Share"); }
    public void Facebook_Button() { LogEvent("Facebook_Button"); }
    public void Youtube_Button() { LogEvent("Youtube_Button"); }
    public void Ranking_SelectNation() { LogEvent("Ranking_SelectNation"); }
    #endregion

    private void LogEvent(string inEventName, float? inValue = null)
    {
        FB.LogAppEvent(inEventName, inValue);
    }
}
