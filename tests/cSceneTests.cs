/*
 * Each test builds a fresh cTestGame and drives it with text commands such as click, back, touch,
 * drag and release. It then checks the printed scene from Show, the main state key and what
 * cUIManager_Game returns. The using block disposes each game, which deletes its save folder and
 * puts the console back.
 */
using UnityEngine;
using Xunit;

/// The start, the back key, touch routing, the camera letterbox and the UI manager.
public class cSceneTests
{
    [Fact]
    public void Start_AwakesManagersAndOpensTheLobby()
    {
        // The default screen is 1080 by 1920, and no command is run, so these asserts show what
        // starting alone produces.
        using (cTestGame tempGame = new cTestGame())
        {
            Assert.Equal(eMAIN_STATE.LOBBY, cMainManager.Instance.GetCurStateKey());
            Assert.NotNull(cExcelDataManager.GameLevelData);
            Assert.Contains("[MAIN]\n", tempGame.Show());
            Assert.Contains("_bestScoreLabel: BEST : 0", tempGame.Show());
            Assert.Contains("camera rect:", tempGame.Show());
        }
    }

    [Fact]
    public void BackKey_ClosesNewestSubPopup_ElseAsksToQuit()
    {
        using (cTestGame tempGame = new cTestGame())
        {
            // Setting opens OPTION and Shop opens BALL_SKIN_SHOP over it, so the first back must
            // remove only the shop and leave OPTION open.
            tempGame.Run("click cUI_Main Click_Setting", "click cUI_Main Click_Shop", "back");
            Assert.DoesNotContain("[BALL_SKIN_SHOP]", tempGame.Show());
            Assert.Contains("[OPTION]", tempGame.Show());

            // The first back closes OPTION; with no sub popup left, the second back opens the quit
            // confirmation instead.
            tempGame.Run("back", "back");
            Assert.DoesNotContain("[OPTION]", tempGame.Show());
            Assert.Contains("_messageLabel: Are you sure you want to quit the game?\n  _cancelButtonObject", tempGame.Show());

            tempGame.Run("click cUI_CommonPopup Click_Cancel");
            Assert.DoesNotContain("[COMMON_POPUP]", tempGame.Show());
            // Cancel closes the popup without quitting, so the next block has to press back again
            // before OK can set IsQuit.
            Assert.False(tempGame.Player.IsQuit);

            tempGame.Run("back", "click cUI_CommonPopup Click_OK");
            Assert.True(tempGame.Player.IsQuit);
        }
    }

    [Fact]
    public void Touch_OnUIColliderStaysInUI_OffUIReachesTheGame()
    {
        using (cTestGame tempGame = new cTestGame())
        {
            // A touch that starts at (90,160) and drags 240 pixels is expected to stay in the UI,
            // so the state must remain LOBBY.
            tempGame.Run("touch 90 160", "drag 90 400", "release 90 400");
            Assert.Equal(eMAIN_STATE.LOBBY, cMainManager.Instance.GetCurStateKey());

            // A short drag is no kick; the same touch dragged far enough is.
            tempGame.Run("touch 540 900", "drag 540 950");
            Assert.Equal(eMAIN_STATE.LOBBY, cMainManager.Instance.GetCurStateKey());
            // The total drag grows from 50 to 100 pixels, so the kick threshold lies in between,
            // at least for these values.
            tempGame.Run("drag 540 1000");
            Assert.Equal(eMAIN_STATE.INGAME, cMainManager.Instance.GetCurStateKey());
        }
    }

    /// <summary>
    /// Worked example for 1080x2340: the 9:16 height is 1080*16/9 = 1920, 1920/2340 ≈ 0.821, and y
    /// = (1-0.821)/2 ≈ 0.09. For 1080x1440: the width is 1440*9/16 = 810, 810/1080 = 0.75, and x =
    /// 0.125.
    /// </summary>
    [Theory]
    [InlineData(1080, 2340, "(x:0, y:0.09, width:1, height:0.821)")]
    [InlineData(1080, 1440, "(x:0.125, y:0, width:0.75, height:1)")]
    [InlineData(1080, 1920, "(x:0, y:0, width:1, height:1)")]
    public void Camera_LetterboxesToNineBySixteen(int inWidth, int inHeight, string inRect)
    {
        using (cTestGame tempGame = new cTestGame(inWidth, inHeight))
        {
            Assert.Contains("camera rect: " + inRect, tempGame.Show());
        }
    }

    [Fact]
    public void UIManager_RegistersHidden_InitsOnlyFromHidden_ClosesByKeyOrPanel()
    {
        using (cTestGame tempGame = new cTestGame())
        {
            cUI_Option tempOption = tempGame.UI<cUI_Option>(eUIKey.OPTION);
            // Registered UIs start hidden, and GetUI gives the same instance as the typed lookup.
            Assert.False(tempOption.IsActive());
            Assert.Same(tempOption, cUIManager_Game.Instance.GetUI(eUIKey.OPTION));

            UILabel tempBGMLabel = cTestGame.Field<UILabel>(tempOption, "_lbBGM");
            Assert.Same(tempOption, cUIManager_Game.Instance.OpenUI(eUIKey.OPTION));
            Assert.Equal("BGM ON", tempBGMLabel.text);
            tempBGMLabel.text = "changed";
            // Opening an active UI again does not re-run its init, so the edited text survives.
            cUIManager_Game.Instance.OpenUI(eUIKey.OPTION);
            Assert.Equal("changed", tempBGMLabel.text);

            cUIManager_Game.Instance.CloseUI(tempOption);
            Assert.False(tempOption.IsActive());
            // Once closed by panel, reopening runs init again and resets the label.
            cUIManager_Game.Instance.OpenUI(eUIKey.OPTION);
            Assert.Equal("BGM ON", tempBGMLabel.text);
            cUIManager_Game.Instance.CloseUI(eUIKey.OPTION);
            Assert.False(tempOption.IsActive());
        }
    }
}
