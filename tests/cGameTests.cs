/*
 * Plays games through cTestGame, using touches and drags in screen pixels, Kick as one kick
 * gesture, and waits in seconds that advance the game clock. The tests follow the lobby, a first
 * kick that starts the game without scoring, and score and combo growth. They also cover the timer
 * running down while no kick comes, and the result screen with its gold, best score and return
 * home.
 */
using UnityEngine;
using Xunit;

/// Lobby to game, scoring with combos and the best marker, and the result screen.
public class cGameTests
{
    [Fact]
    public void Lobby_ShowsDragHintAfterTwoSeconds_AndADragStartsTheGame()
    {
        using (cTestGame tempGame = new cTestGame())
        {
            // The drag hint appears between 1.8 and 2.1 seconds into the lobby.
            Assert.DoesNotContain("_dragItGameObject", tempGame.Run("wait 1.8", "show"));
            Assert.Contains("_dragItGameObject", tempGame.Run("wait 0.3", "show"));

            // A touch released over a button ends, so a drag that begins on a button is no kick.
            tempGame.Run("touch 540 900", "drag 90 160", "release 90 160", "touch 270 160", "drag 540 1100", "release 540 1100");
            Assert.Equal(eMAIN_STATE.LOBBY, cMainManager.Instance.GetCurStateKey());

            // One kick leaves the lobby, and the game starts at score 0.
            tempGame.Kick();
            string tempShow = tempGame.Run("wait 1", "show");
            Assert.Contains("Btn_Shop (button at 90 -840)", tempShow);
            Assert.Contains("_inGameScoreLabel: 0", tempShow);
            // In game, the country marker is expected at a local height of 800.
            Assert.Equal(800f, cTestGame.Field<Transform>(tempGame.UI<cUI_Main>(eUIKey.MAIN), "_countryTransform").localPosition.y);
        }
    }

    [Fact]
    public void Scoring_RaisesScoreAndCombo_ShowsBest_TimeBarFallsBelowComboRate()
    {
        using (cTestGame tempGame = new cTestGame())
        {
            // The first kick starts the game and the second scores 1, which beats the saved best
            // of 0 and starts the combo bar.
            tempGame.Kick();
            tempGame.Kick();
            string tempShow = tempGame.Run("show");
            Assert.Contains("_inGameScoreLabel: 1", tempShow);
            Assert.Contains("_inGameBestSprite", tempShow);
            Assert.Contains("_comboProgressSprite", tempShow);

            // A third kick inside the combo bar makes a 2 combo.
            tempGame.Kick();
            Assert.Contains("_comboLabel: 2 COMBO", tempGame.Run("show"));

            // Six seconds without a kick drop the time bar to between 0.3 and 0.4, and the combo
            // ends with its fail sound.
            string tempOutput = tempGame.Run("wait 6", "show");
            Assert.Matches("_timeProgressBar: 0\\.[34]", tempOutput);
            Assert.DoesNotContain("_comboProgressSprite", tempOutput);
            Assert.Contains("play SFX_ComboFail", tempOutput);

            // The next goal scores 3 and starts a new combo bar, without a combo label.
            tempGame.Kick();
            tempShow = tempGame.Run("show");
            Assert.Contains("_inGameScoreLabel: 3", tempShow);
            Assert.DoesNotContain("COMBO", tempShow);
            Assert.Contains("_comboProgressSprite", tempShow);
        }
    }

    [Fact]
    public void Kicks_OnePerTouch_NoComboFailSoundFromWaveSfxOffWaveCount()
    {
        using (cTestGame tempGame = new cTestGame())
        {
            tempGame.Kick();
            // Two drag steps within one touch still count as one kick, so the score goes from 0 to
            // only 1.
            tempGame.Run("touch 540 900", "drag 540 1100", "drag 540 1300", "release 540 1300");
            Assert.Contains("_inGameScoreLabel: 1", tempGame.Run("show"));

            tempGame.Kick();
            tempGame.Kick();
            tempGame.Kick();
            // At wave 5 the combo still lapses after six seconds, but without the fail sound.
            Assert.Equal(5, cInGameInfoData.GetGameWave());
            string tempOutput = tempGame.Run("wait 6", "show");
            Assert.DoesNotContain("_comboProgressSprite", tempOutput);
            Assert.DoesNotContain("SFX_ComboFail", tempOutput);
        }
    }

    [Fact]
    public void Result_ShowsScoreAndGold_SavesANewBest_HomeShowsIt()
    {
        using (cTestGame tempGame = new cTestGame())
        {
            // Thirteen kicks score 12, which earns 1 gold and sets a new best. The result shows an
            // interstitial and sends the score to the ranking, and both values are read back
            // through AES_256.
            for (int i = 0; i < 13; i++) tempGame.Kick();
            string tempOutput = tempGame.Run("wait 11", "show");
            Assert.Contains("_resultScoreLabel: 12", tempOutput);
            Assert.Contains("_resultEarnedLabel: 1", tempOutput);
            Assert.Contains("_goldLabel: 1", tempOutput);
            Assert.Contains("_resultBestSprite", tempOutput);
            Assert.Contains("MoPub: interstitial shown", tempOutput);
            Assert.Contains("/SetRanking", tempOutput);
            Assert.Equal("12", cSaveDataManager.Instance.LoadData(cSaveDataKey.BEST_SCORE, "0", eSECURITY_TYPE.AES_256));
            Assert.Equal("1", cSaveDataManager.Instance.LoadData(cSaveDataKey.GOLD, "0", eSECURITY_TYPE.AES_256));

            Assert.Contains("_bestScoreLabel: BEST : 12", tempGame.Run("click cUI_Main_Result Click_Home", "show"));
            Assert.Equal(eMAIN_STATE.LOBBY, cMainManager.Instance.GetCurStateKey());

            // A later score of 1 is no best, so the marker is absent and the stored best stays 12.
            tempGame.Kick();
            tempGame.Kick();
            Assert.DoesNotContain("_resultBestSprite", tempGame.Run("wait 11", "show"));
            Assert.Equal(12, cUserInfoData.GetBestScore());
        }
    }
}
