/*
 * Drives the game through cTestGame with scripted clicks, waits, kicks, restarts and direct
 * manager calls, then checks the printed text and the values the managers hold. Each test opens
 * its own game in a using block, so it is disposed when the test ends. Run returns what its
 * commands print, and Output is read for text printed while the game starts or during direct
 * calls. The ad tests set environment variables before the click that should fail, making the ad
 * SDK give no fill or close a video early.
 */
using System;
using UnityEngine;
using Xunit;

/// Ads, the reward box, options, the main menu buttons, sharing and app pause.
public class cAdsMenuTests
{
    /// <summary>
    /// In this verbatim string the \n is a literal backslash and n, matching how the label's line
    /// break is printed.
    /// </summary>
    private const string NO_AD = @"_messageLabel: Not able to watch ad at this time.\nPlease try again later!";

    [Fact]
    public void AdsSdk_ShowsBannerAndRequestsInterstitial_AgainAfterDismiss()
    {
        using (cTestGame tempGame = new cTestGame())
        {
            // The start-up order is checked on Output because it is printed while the game is
            // built, before any Run.
            Assert.Matches("SDK initialized(.|\n)*banner shown(.|\n)*interstitial requested", tempGame.Output);
            tempGame.Run();
            // This is called directly, not through a click; after the ad is dismissed, the SDK
            // must request and load the next interstitial.
            cGameManager.Instance.ExcuteAdsInterstitial();
            Assert.Matches("interstitial shown\n.*interstitial dismissed\n.*interstitial requested\n.*interstitial loaded", tempGame.Output);
        }
    }

    [Fact]
    public void ResultRewardAd_AddsTheGoldAgain_ElseSaysNoAd()
    {
        using (cTestGame tempGame = new cTestGame())
        {
            // The first kick only starts the game from the lobby, so eleven kicks score ten. The
            // eleven-second wait then runs the game out to the result screen.
            for (int i = 0; i < 11; i++) tempGame.Kick();
            tempGame.Run("wait 11");
            // Watching the reward ad adds the result's gold a second time, so the 1 gold earned
            // becomes 2 on both labels. The ad button is hidden and no loading indicator is left
            // open.
            string tempOutput = tempGame.Run("click cUI_Main_Result Click_Ads", "show");
            Assert.Contains("rewarded video closed", tempOutput);
            Assert.Contains("_resultEarnedLabel: 2", tempOutput);
            Assert.Contains("_goldLabel: 2", tempOutput);
            Assert.DoesNotContain("_AdsBtnObject", tempOutput);
            Assert.DoesNotContain("[INDICATOR]", tempOutput);
            // The earned label turns this green once the ad reward is added.
            Assert.Equal(cUnityUtil.ConvertColor(46f, 244f, 0f, 255f), cTestGame.Field<UILabel>(tempGame.UI<cUI_Main>(eUIKey.MAIN).ResultUI, "_resultEarnedLabel").color);

            // Home goes back to the lobby, and one kick starts a new game whose result is reached
            // with the ad set to no fill.
            tempGame.Run("click cUI_Main_Result Click_Home");
            tempGame.Kick();
            // The variable stays set for all the remaining steps of this test.
            Environment.SetEnvironmentVariable("MOPUB_NO_FILL", "1");
            tempOutput = tempGame.Run("wait 11", "click cUI_Main_Result Click_Ads", "show");
            // With no fill, the common popup shows the no-ad message and the ad button stays
            // visible for another try.
            Assert.Contains(NO_AD, tempOutput);
            Assert.DoesNotContain("[INDICATOR]", tempOutput);
            Assert.Contains("_AdsBtnObject", tempOutput);
        }
    }

    [Fact]
    public void RewardBox_CountsDown_PopupGivesGoldOrTwiceAfterAnAd()
    {
        using (cTestGame tempGame = new cTestGame())
        {
            // The reward box is ready at start, so its label reads TOUCH ! after the first frame.
            Assert.Contains("_lbRewardTime: TOUCH !", tempGame.Run("wait 0.1", "show"));
            // The popup offers 50 gold, or 100 after watching an ad.
            Assert.Contains("_rewardGoldLabel: +50\n  _adsRewardGoldLabel: +100", tempGame.Run("click cUI_Main_Lobby Click_Reward", "show"));

            // The plain reward plays the coin sound, adds 50 gold and closes the popup. It also
            // starts the 300-second countdown, which reads 04:59 after the first tick.
            string tempOutput = tempGame.Run("click cUI_TimeReward RewardClick", "show");
            Assert.Contains("play SFX_UI_Coin_Give", tempOutput);
            Assert.Contains("_lbRewardTime: 04:59\n  _lbRewardEffect: 50\n  _goldLabel: 50", tempOutput);
            Assert.DoesNotContain("[TIME_REWARD]", tempOutput);
            // The reward time is saved unencrypted, as the binary form of the stored time.
            Assert.Equal(cUserInfoData.GetRewardTimeBinary().ToString(), cSaveDataManager.Instance.LoadData(cSaveDataKey.REWARD_TIME, "", eSECURITY_TYPE.NONE));
            // While the box counts down, clicking it opens no popup, so the steps below open the
            // popup directly.
            Assert.DoesNotContain("[TIME_REWARD]", tempGame.Run("wait 2", "click cUI_Main_Lobby Click_Reward", "show"));

            cUIManager_Game.Instance.OpenUI(eUIKey.TIME_REWARD);
            // The ad reward adds 100 gold, taking the total from 50 to 150.
            Assert.Contains("_goldLabel: 150", tempGame.Run("click cUI_TimeReward AdsRewardClick", "show"));

            // A video closed before its end gives nothing: the no-ad popup shows and gold stays at
            // 150.
            Environment.SetEnvironmentVariable("MOPUB_CLOSE_VIDEO_EARLY", "1");
            cUIManager_Game.Instance.OpenUI(eUIKey.TIME_REWARD);
            tempOutput = tempGame.Run("click cUI_TimeReward AdsRewardClick", "show");
            Assert.Contains(NO_AD, tempOutput);
            Assert.Contains("_goldLabel: 150", tempOutput);

            // No fill is added while early close is still set, and the outcome is the same.
            Environment.SetEnvironmentVariable("MOPUB_NO_FILL", "1");
            cUIManager_Game.Instance.OpenUI(eUIKey.TIME_REWARD);
            tempOutput = tempGame.Run("click cUI_TimeReward AdsRewardClick", "show");
            Assert.Contains(NO_AD, tempOutput);
            Assert.Contains("_goldLabel: 150", tempOutput);
            // OK closes the message popup, and Back then closes the reward box.
            Assert.DoesNotContain("[TIME_REWARD]", tempGame.Run("click cUI_CommonPopup Click_OK", "click cUI_TimeReward BackClick", "show"));
        }
    }

    [Fact]
    public void Options_SwitchAndKeepSound_OpenLinks_ShareAndClose()
    {
        using (cTestGame tempGame = new cTestGame())
        {
            // Each toggle flips its label and sets the matching volume to 0 at once.
            string tempOutput = tempGame.Run("click cUI_Main Click_Setting", "click cUI_Option BGMClick", "click cUI_Option SoundClick", "show");
            Assert.Contains("_lbBGM: BGM OFF", tempOutput);
            Assert.Contains("_lbSound: SOUND OFF", tempOutput);
            Assert.Contains("AudioController: BGM volume 0", tempOutput);
            Assert.Contains("AudioController: SFX volume 0", tempOutput);
            tempOutput = tempGame.Run("click cUI_Option BGMClick", "show");
            Assert.Contains("_lbBGM: BGM ON", tempOutput);
            Assert.Contains("AudioController: BGM volume 1", tempOutput);

            // Rate Us opens the store page with the app id appended.
            tempOutput = tempGame.Run("click cUI_Option FacebookClick", "click cUI_Option YoutubeClick", "click cUI_Option RateUsClick", "click cUI_Option PrivacyPolicyClick");
            Assert.Contains("OpenURL: " + cUrlDefine.FACEBOOK, tempOutput);
            Assert.Contains("OpenURL: " + cUrlDefine.YOUTUBE, tempOutput);
            Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", tempOutput);
            Assert.Contains("OpenURL: " + cUrlDefine.PRIVACY_POLICY, tempOutput);

            // The wait lets the screenshot be taken before sharing. 1080x1920 equals the Screen
            // defaults, and the option window closes after the share.
            tempOutput = tempGame.Run("click cUI_Option ShareClick", "wait 0.1", "show");
            Assert.Contains("NatShare: \"Option Share !!!\" with a 1080x1920 image", tempOutput);
            Assert.DoesNotContain("[OPTION]", tempOutput);

            // After the restart, sound stays off because it is read from saved data, and SFX is
            // silent from start-up.
            tempGame.Restart();
            Assert.Contains("_lbSound: SOUND OFF", tempGame.Run("click cUI_Main Click_Setting", "show"));
            Assert.Contains("AudioController: SFX volume 0", tempGame.Output);
            Assert.DoesNotContain("[OPTION]", tempGame.Run("click cUI_Option BackClick", "show"));
        }
    }

    [Fact]
    public void MainMenu_OpensListsOptionsAndLinks_ResultSharesOneAtATime()
    {
        using (cTestGame tempGame = new cTestGame())
        {
            // The shop lists each ball from the table with its price and logs an event.
            string tempOutput = tempGame.Run("click cUI_Main Click_Shop", "show");
            Assert.Contains(@"_ballListLabel: Classic Ball 0\nFire Ball 500\nGold Ball 1000", tempOutput);
            Assert.Contains("LogAppEvent GameResult_Ball", tempOutput);
            // Opening another menu after Back leaves only that menu's window open.
            tempOutput = tempGame.Run("click cUI_BallSkinShop BackClick", "click cUI_Main Click_Cheer", "show");
            Assert.Contains(@"_cheerListLabel: Red Devils\nBlue Wave", tempOutput);
            Assert.DoesNotContain("[BALL_SKIN_SHOP]", tempOutput);
            Assert.Contains("LogAppEvent Option_Support", tempOutput);
            tempOutput = tempGame.Run("click cUI_Cheer BackClick", "click cUI_Main Click_Setting", "show");
            Assert.Contains("[OPTION]", tempOutput);
            Assert.DoesNotContain("[CHEER]", tempOutput);
            tempOutput = tempGame.Run("click cUI_Main Click_Appstore", "click cUI_Main Click_Facebook");
            Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", tempOutput);
            Assert.Contains("LogAppEvent GameResult_Facebook", tempOutput);

            // Pressing Share twice on one result sends only one share and logs one event.
            tempGame.Kick();
            tempOutput = tempGame.Run("wait 11", "click cUI_Main_Result Click_Share", "click cUI_Main_Result Click_Share", "wait 0.1");
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(tempOutput, "NatShare: \"Result Share !!!\""));
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(tempOutput, "LogAppEvent GameResult_Share"));
        }
    }

    [Fact]
    public void Resume_SendsTheAppActivationAgain()
    {
        using (cTestGame tempGame = new cTestGame())
        {
            // Pausing sends nothing, and resuming reports the app as active again.
            Assert.DoesNotContain("ActivateApp", tempGame.Run("pause"));
            Assert.Contains("Facebook: ActivateApp", tempGame.Run("resume"));
        }
    }
}
