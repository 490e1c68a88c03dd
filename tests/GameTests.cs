using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so that no two tests share the stand-in's scene and save at once.
public class GameTests
{
    // Each test starts with no scene loaded and no UserData left from another.
    public GameTests()
    {
        // A scene name left by an earlier test would otherwise pass or fail the checks on loads.
        Application.loadedLevelName = null;
        // Find returns only the last active match, so each copy is disabled in turn until none is
        // found; the check in the first test then sees only the copy its own Open made.
        while (GameObject.Find("UserData(Clone)"))
        {
            GameObject.Find("UserData(Clone)").SetActive(false);
        }
    }

    private static Lobby Open()
    {
        return Program.Open(2, 1, DateTime.Now.Day, DateTime.Now.AddHours(1).Ticks);
    }

    /// <summary>
    /// Level 2 without FunCheck expects Fun shown and Vip hidden, the other two cases expect Vip,
    /// and a dally day that is not today's expects the Dally scene to load.
    /// </summary>
    [Theory]
    [InlineData(2, 0, false, true)]
    [InlineData(1, 0, true, false)]
    [InlineData(2, 1, true, false)]
    public void LobbyOpensFromTheHudAndTheSave(int level, int funCheck, bool dallyToday, bool fun)
    {
        long bonusTime = DateTime.Now.AddHours(1).Ticks;
        Lobby lobby = Program.Open(level, funCheck, dallyToday ? DateTime.Now.Day : 0, bonusTime);

        Assert.NotNull(GameObject.Find("UserData(Clone)").GetComponent<UserData>());
        Assert.Equal("1000", lobby.cointext.text);
        Assert.Equal(level.ToString(), lobby.leveltext.text);
        Assert.Equal(0.5f, lobby.expbar.transform.localScale.x);
        Assert.False(lobby.bonus_collect1.activeSelf);
        Assert.Equal(bonusTime.ToString(), lobby.BonusTime1.text);
        Assert.False(lobby.slot_icon_manager.activeSelf);
        Assert.Equal(!fun, lobby.vip_manager.activeSelf);
        Assert.Equal(fun, lobby.fun_manager.activeSelf);
        Assert.Equal(dallyToday ? null : "Dally", Application.loadedLevelName);
    }

    [Fact]
    public void BonusCountsDownThenOffersTheCollect()
    {
        // 3725.5 seconds is 3600 + 120 + 5.5, so the text is expected in whole units as 1 h 2 m 5
        // s, even after the moment that passes before Update.
        Lobby lobby = Program.Open(2, 1, DateTime.Now.Day, DateTime.Now.AddSeconds(3725.5).Ticks);
        lobby.Update();
        Assert.Equal("1 h 2 m 5 s ", lobby.bonustext1.text);
        Assert.True(lobby.bonus_coin.activeSelf);
        Assert.False(lobby.bonus_collect1.activeSelf);

        // No bonus time stored yet, as on a first launch.
        lobby.BonusTime1.text = "";
        lobby.Update();
        Assert.True(lobby.bonus_collect1.activeSelf);

        // A bonus time one second past is expected to offer the collect and hide the coin.
        lobby.BonusTime1.text = DateTime.Now.AddSeconds(-1).Ticks.ToString();
        lobby.Update();
        Assert.True(lobby.bonus_collect1.activeSelf);
        Assert.False(lobby.bonus_coin.activeSelf);
    }

    [Fact]
    public void LobbyCoinsFollowTheSave()
    {
        Lobby lobby = GameTests.Open();
        // The save changes after Open, so the text can only follow it through Update.
        PlayerPrefs.SetFloat("Coins", 1234f);
        lobby.Update();
        lobby.Update();
        Assert.Equal("1234", lobby.cointext.text);
    }

    [Fact]
    public void TapOpensOnlyAnUnlockedMachine()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Lobby lobby = GameTests.Open();
        // Level 2 is below Slot2's 3 and the third entry is coming soon, so these taps are
        // expected to load nothing while the lock is drawn.
        Program.Tap(lobby, 190f);
        Program.Tap(lobby, 310f);
        Assert.Null(Application.loadedLevelName);
        Assert.Contains("DrawTexture Lock", output.ToString());

        // Tapping the unlocked Slot1 is expected to load it, hide the lobby and show the loading
        // screen.
        Program.Tap(lobby, 70f);
        Assert.Equal("Slot1", Application.loadedLevelName);
        Assert.False(lobby.gameObject.activeSelf);
        Assert.True(lobby.loading.activeSelf);
    }

    [Fact]
    public void LoadSceneAfterATapLoadsThatMachine()
    {
        Lobby lobby = GameTests.Open();
        Program.Tap(lobby, 70f);
        // Cleared so that the check below sees the load made by LoadScene, not the one made by the
        // tap.
        Application.loadedLevelName = null;
        IEnumerator load = lobby.LoadScene();
        while (load.MoveNext())
        {
        }
        Assert.Equal("Slot1", Application.loadedLevelName);
    }

    [Fact]
    public void DragMovesTheStripLeftButNeverRightOfItsStart()
    {
        // Level 3 unlocks Slot2, so after a drag of 100 pixels left the tap at 70 is expected to
        // reach it; a drag of 600 right is expected to bring the strip back only to its start,
        // where Slot1 sits.
        Lobby lobby = Program.Open(3, 1, DateTime.Now.Day, DateTime.Now.AddHours(1).Ticks);
        Program.Drag(lobby, 400f, 300f);
        Program.Tap(lobby, 70f);
        Assert.Equal("Slot2", Application.loadedLevelName);

        Program.Drag(lobby, 100f, 700f);
        Program.Tap(lobby, 70f);
        Assert.Equal("Slot1", Application.loadedLevelName);
    }

    [Fact]
    public void GambleOffersTwiceAndFourTimes()
    {
        // A value of 50 is expected to offer double and quadruple: $100 and $200.
        Gemble gemble = Program.Gamble("50");
        gemble.Update();
        Assert.Equal("$100", gemble.Gemble_win2.text);
        Assert.Equal("$200", gemble.Gemble_win4.text);
    }

    [Fact]
    public void CollectAddsTheValueToTheSavedCoins()
    {
        // Open saves 1000 coins and makes the Coins text, so collecting 50 is expected to give
        // 1050 in both and hide the gamble.
        GameTests.Open();
        Gemble gemble = Program.Gamble("50");
        gemble.OnMouseUp();
        Assert.Equal(1050f, PlayerPrefs.GetFloat("Coins"));
        Assert.False(gemble.gameObject.activeSelf);
        Assert.Equal("1050", GameObject.Find("Coins").GetComponent<TextMesh>().text);
    }
}
