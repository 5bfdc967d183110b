/*
 * Checks the tables read at start-up and the saved data across a restart. The first test looks up
 * rows by id and reads the level values and the slang check; id 99 is absent from every table. The
 * second writes gold, best score, flag, team name, an option and a box reward. It then reads the
 * prefs file directly and restarts to see each value come back.
 */
using System.IO;
using Xunit;

/// The tables read through JsonReader and cAES, and the saved data across two starts.
public class cDataTests
{
    [Fact]
    public void Tables_FindRowsById_HoldTheLevelValues_MatchSlangPatterns()
    {
        using (cTestGame tempGame = new cTestGame())
        {
            Assert.Equal("Fire Ball", cExcelDataManager.GetBallData(2).name);
            Assert.Equal(500, cExcelDataManager.GetBallData(2).price);
            Assert.Equal("Flag_USA", cExcelDataManager.GetFlagData(2).flagResourceFile);
            Assert.Equal("Blue Wave", cExcelDataManager.GetCheerImageData(2).name);
            // An id missing from a table gives null rather than throwing.
            Assert.Null(cExcelDataManager.GetBallData(99));
            Assert.Null(cExcelDataManager.GetFlagData(99));
            Assert.Null(cExcelDataManager.GetCheerImageData(99));

            Assert.Equal(1.5f, cExcelDataManager.GameLevelData.timerChargePerGoal);
            Assert.Equal(100f, cExcelDataManager.GameLevelData.inputSize);
            Assert.Equal(50, cExcelDataManager.GameLevelData.comboStartRate);
            Assert.Equal(300f, cExcelDataManager.GameLevelData.rewardBoxCooldownSec);

            // A pattern is found inside a longer word, as in TheDAMNedTeam, and B1TCH FC is caught
            // too, while a plain name passes.
            Assert.True(cExcelDataManager.IsSlangString("TheDAMNedTeam"));
            Assert.True(cExcelDataManager.IsSlangString("B1TCH FC"));
            Assert.False(cExcelDataManager.IsSlangString("Seoul United"));
        }
    }

    [Fact]
    public void SavedData_IsWhatTheNextStartShows_AndAES256ValuesAreNotPlain()
    {
        using (cTestGame tempGame = new cTestGame())
        {
            // 1234 plus the 50-gold box reward taken below gives 1284.
            cGameManager.Instance.AddGold(1234);
            cUserInfoData.SetBestScore(4321);
            cSaveDataManager.Instance.SaveData(cSaveDataKey.BEST_SCORE, 4321, eSECURITY_TYPE.AES_256);
            cSaveDataManager.Instance.SaveData(cSaveDataKey.FLAG, 3, eSECURITY_TYPE.AES_256);
            cSaveDataManager.Instance.SaveData(cSaveDataKey.TEAM_NAME, "Samba Kings", eSECURITY_TYPE.NONE);
            // Turning BGM off and taking the box reward also saves the option and the reward time.
            tempGame.Run("click cUI_Main Click_Setting", "click cUI_Option BGMClick", "wait 1", "click cUI_Main_Lobby Click_Reward", "click cUI_TimeReward RewardClick");

            string tempPrefs = File.ReadAllText(Path.Combine(tempGame.DataPath, "PlayerPrefs.json"));
            // AES_256 values are stored encrypted, so neither the plain gold nor the plain best
            // score appears, though the GOLD key does; NONE values such as the team name are kept
            // plain.
            Assert.DoesNotContain("\"GOLD\":\"1284\"", tempPrefs);
            Assert.DoesNotContain("\"BEST_SCORE\":\"4321\"", tempPrefs);
            Assert.Contains("\"GOLD\":\"", tempPrefs);
            Assert.Contains("Samba Kings", tempPrefs);

            // After the restart, flag 3 shows Brazil, BGM stays off, sound stays on and the
            // countdown resumes below five minutes.
            tempGame.Restart();
            string tempShow = tempGame.Run("wait 1", "click cUI_Main Click_Setting", "show");
            Assert.Contains("_goldLabel: 1284", tempShow);
            Assert.Contains("_bestScoreLabel: BEST : 4321", tempShow);
            Assert.Contains("_countryStrite: sprite Flag_Brazil", tempShow);
            Assert.Contains("_lbBGM: BGM OFF", tempShow);
            Assert.Contains("_lbSound: SOUND ON", tempShow);
            Assert.Contains("_lbRewardTime: 04:5", tempShow);
            Assert.Equal("Samba Kings", cUserInfoData.GetTeamName());
            Assert.Contains("AudioController: BGM volume 0", tempGame.Output);
        }
    }
}
