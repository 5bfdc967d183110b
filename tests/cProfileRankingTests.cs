/*
 * Runs the login, profile and ranking flows with the cTestGame server option on, so requests are
 * answered, or off, so they fail. Restart with a user ID logs in as another player. The ranking
 * test uses it to post four players' profiles and scores, then views the table as the last of
 * them. Flag IDs map to countries as the asserts show: 1 Korea, 2 USA, 3 Brazil, 4 Germany.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// Login, the profile (country and team name) and the ranking against the server stand-in.
public class cProfileRankingTests
{
    /// <summary>
    /// In this verbatim string the \n is a literal backslash and n, as the message label prints it.
    /// </summary>
    private const string NO_SERVER = @"_messageLabel: Cannot connect to server.\n Please try again later.";

    [Fact]
    public void Login_KeepsUserIDAndToken_AFailingLoginGivesUpAfterFiveTries()
    {
        // Login keeps the given user ID and a token built from it.
        using (cTestGame tempGame = new cTestGame(inUserID: "alice"))
        {
            Assert.Contains("Gamebase: initialized, server " + Environment.GetEnvironmentVariable("GAMEBASE_SERVER_ADDRESS"), tempGame.Output);
            Assert.Equal("alice", cUserInfoData.GetUserID());
            Assert.Equal("token-alice", cUserInfoData.GetToken());
            Assert.Equal(Environment.GetEnvironmentVariable("GAMEBASE_SERVER_ADDRESS"), cGamebaseManager.Instance.GetServerAddress());

            // With login set to fail, start-up tries five times, then stays in the lobby logged
            // out.
            Environment.SetEnvironmentVariable("GAMEBASE_LOGIN_FAIL", "1");
            tempGame.Restart();
            Assert.Equal(5, Regex.Matches(tempGame.Output, "login \\(google\\) failed").Count);
            Assert.False(cGamebaseManager.Instance.IsLogin());
            Assert.Equal(eMAIN_STATE.LOBBY, cMainManager.Instance.GetCurStateKey());
        }
    }

    [Fact]
    public void Profile_CountryThenTeamName_IsSentSavedAndOpensTheRanking()
    {
        using (cTestGame tempGame = new cTestGame(inIsServer: true))
        {
            // The country picker starts on Korea, and Prev moves to Germany.
            Assert.Contains("_flagNameLabel: Korea", tempGame.Run("click cUI_Main_Lobby Click_Country", "show"));
            Assert.Contains("_flagSprite: sprite Flag_Germany\n  _flagNameLabel: Germany", tempGame.Run("click cUI_Country Click_Prev", "show"));
            // OK on the country moves on to the team name. OK there with no name typed keeps that
            // window open and shows no popup.
            string tempOutput = tempGame.Run("click cUI_Country Click_OK", "click cUI_TeamName Click_OK", "show");
            Assert.Contains("[TEAM_NAME]", tempOutput);
            Assert.DoesNotContain("[COUNTRY]", tempOutput);
            Assert.DoesNotContain("[COMMON_POPUP]", tempOutput);

            // A slang name is refused with a popup, and Back from the team name returns to the
            // country picker.
            Assert.Contains("_messageLabel: This name isn't available", tempGame.Run("input My Sh1t shitty FC", "click cUI_TeamName Click_OK", "show"));
            tempOutput = tempGame.Run("click cUI_CommonPopup Click_OK", "click cUI_TeamName Click_Back", "show");
            Assert.Contains("[COUNTRY]", tempOutput);
            Assert.DoesNotContain("[TEAM_NAME]", tempOutput);

            // The picker reopens on Korea, so one Prev picks Germany again. A valid name sends the
            // profile, saves the name plain and flag 4 encrypted, and opens the ranking.
            tempOutput = tempGame.Run("click cUI_Country Click_Prev", "click cUI_Country Click_OK", "input Berlin United", "click cUI_TeamName Click_OK", "wait 0.1", "show");
            Assert.Contains("_countryStrite: sprite Flag_Germany", tempOutput);
            Assert.Contains("[RANKING]", tempOutput);
            Assert.DoesNotContain("[TEAM_NAME]", tempOutput);
            Assert.DoesNotContain("[INDICATOR]", tempOutput);
            string tempPrefs = File.ReadAllText(Path.Combine(tempGame.DataPath, "PlayerPrefs.json"));
            Assert.Contains("\"TEAM_NAME\":\"Berlin United\"", tempPrefs);
            Assert.DoesNotContain("\"FLAG\":\"4\"", tempPrefs);
            Assert.Equal("4", cSaveDataManager.Instance.LoadData(cSaveDataKey.FLAG, "0", eSECURITY_TYPE.AES_256));
        }
    }

    [Fact]
    public void Profile_AndRanking_WithTheServerDown_SayCannotConnect()
    {
        using (cTestGame tempGame = new cTestGame())
        {
            // Without the server the profile send fails: the message shows, the team name window
            // stays open and the flag is not saved.
            tempGame.Run("click cUI_Main Click_Ranking", "click cUI_Country Click_OK", "input Seoul FC", "click cUI_TeamName Click_OK");
            string tempOutput = tempGame.Run("show");
            Assert.Contains(NO_SERVER, tempOutput);
            Assert.Contains("[TEAM_NAME]", tempOutput);
            Assert.Equal(0, cUserInfoData.GetFlagID());

            // With a flag set, Ranking goes straight to the ranking request, which also fails and
            // opens no ranking.
            cUserInfoData.SetFlagID(1);
            tempOutput = tempGame.Run("click cUI_CommonPopup Click_OK", "click cUI_TeamName Click_Back", "click cUI_Country Click_Back", "click cUI_Main Click_Ranking", "show");
            Assert.Contains(NO_SERVER, tempOutput);
            Assert.DoesNotContain("[RANKING]", tempOutput);
            Assert.DoesNotContain("[INDICATOR]", tempOutput);
        }
    }

    [Fact]
    public void Ranking_ShowsTopThreeAndEveryPlayerHighestFirst_ReusesRows()
    {
        using (cTestGame tempGame = new cTestGame(inIsServer: true))
        {
            // Each tuple is a user ID, a flag ID and a score. Each player logs in by restart and
            // sends the profile, then the score, and the wait lets the replies arrive.
            foreach ((string, int, int) tempPlayer in new[] { ("alice", 2, 30), ("bob", 3, 50), ("carol", 4, 10), ("player1", 1, 20) })
            {
                tempGame.Restart(tempPlayer.Item1);
                cWebPacketHandler.Instance.Req_SetProfile(tempPlayer.Item2, "Team " + tempPlayer.Item1, null);
                cWebPacketHandler.Instance.Req_SetRanking(tempPlayer.Item3, null);
                tempGame.Run("wait 0.1");
            }

            // Flag 1 is set so that Ranking opens the table rather than the country picker.
            cUserInfoData.SetFlagID(1);
            string tempShow = tempGame.Run("click cUI_Main Click_Ranking", "show");
            // The top three run highest first, 50, 30 and 20, with the flags of countries 3 and 2
            // on the first two.
            Assert.Contains("_nameLabel: Team bob\n  _scoreLabel: 50\n  _flagSprite: sprite Flag_Brazil\n  _nameLabel: Team alice\n  _scoreLabel: 30\n  _flagSprite: sprite Flag_USA\n  _nameLabel: Team player1\n  _scoreLabel: 20", tempShow);
            // The full list goes on to rank 4 at 10. Only the current user, last to log in with
            // score 20, gets the frame.
            Assert.Contains("_rankLabel: 3\n  _nameLabel: Team player1\n  _scoreLabel: 20\n  _flagSprite: sprite Flag_Korea\n  _myFrameObject\n  _rankLabel: 4\n  _nameLabel: Team carol\n  _scoreLabel: 10\n  _flagSprite: sprite Flag_Germany\n", tempShow);
            Assert.Single(Regex.Matches(tempShow, "_myFrameObject"));
            Assert.StartsWith("_rankLabel: 1\n  _nameLabel: Team bob", tempShow.Substring(tempShow.IndexOf("_rankLabel")));

            // Reopening after Back reuses the four rows instead of adding more.
            tempShow = tempGame.Run("click cUI_Ranking BackClick", "show");
            Assert.DoesNotContain("[RANKING]", tempShow);
            tempGame.Run("click cUI_Main Click_Ranking");
            Assert.Equal(4, Engine.FindAll<cUI_RankingItem>().Count(r => r.gameObject.activeInHierarchy));

            // A country missing from the flag table leaves the flag unset, at the top and in the list.
            tempGame.Restart("dave");
            // Flag 99 is in no table, and a score of 60 puts this player first.
            cWebPacketHandler.Instance.Req_SetProfile(99, "Team dave", null);
            cWebPacketHandler.Instance.Req_SetRanking(60, null);
            cUserInfoData.SetFlagID(1);
            tempShow = tempGame.Run("wait 0.1", "click cUI_Main Click_Ranking", "show");
            Assert.Contains("_nameLabel: Team dave\n  _scoreLabel: 60\n  _nameLabel: Team bob", tempShow);
            Assert.Contains("_rankLabel: 1\n  _nameLabel: Team dave\n  _scoreLabel: 60\n  _myFrameObject\n  _rankLabel: 2", tempShow);
        }
    }

    [Fact]
    public void NewBestFromTheResult_ReachesTheServer()
    {
        using (cTestGame tempGame = new cTestGame(inIsServer: true))
        {
            // Four kicks score 3, a new best that is sent with the result and shown in the ranking
            // on the player's framed row.
            cUserInfoData.SetFlagID(2);
            cWebPacketHandler.Instance.Req_SetProfile(2, "Boston FC", null);
            for (int i = 0; i < 4; i++) tempGame.Kick();
            Assert.Contains("_nameLabel: Boston FC\n  _scoreLabel: 3\n  _flagSprite: sprite Flag_USA\n  _myFrameObject", tempGame.Run("wait 11", "click cUI_Main Click_Ranking", "show"));
        }
    }
}
