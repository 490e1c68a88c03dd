using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so that no two tests share the stand-in's scene and save at once.
public class GameTests
{
    private static TextMesh Text(string name, string text)
    {
        TextMesh mesh = new GameObject(name).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    private static LevelInfo Machine(string icon, int levelToUnlock, string sceneName)
    {
        LevelInfo machine = new LevelInfo();
        machine.Icon = new Texture();
        machine.Icon.name = icon;
        machine.levelToUnlock = levelToUnlock;
        machine.sceneName = sceneName;
        return machine;
    }

    // Saves the player's state and builds the lobby scene, then runs Awake and Start to its end.
    private static Lobby Open(int level, int funCheck, int dallyTime, long bonusTime)
    {
        PlayerPrefs.SetFloat("Coins", 1000f);
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("FunCheck", funCheck);
        PlayerPrefs.SetInt("DallyTime", dallyTime);
        PlayerPrefs.SetString("BonusTime1", bonusTime.ToString());
        Application.loadedLevelName = null;
        while (GameObject.Find("UserData(Clone)"))
        {
            GameObject.Find("UserData(Clone)").SetActive(false);
        }
        GameTests.Text("Coins", "1000");
        GameTests.Text("Level", level.ToString());
        new GameObject("Exp Bar").AddComponent<SpriteRenderer>().transform.localScale = new Vector3(2.5f, 1f, 1f);
        Lobby lobby = new GameObject("Lobby").AddComponent<Lobby>();
        lobby.userData = new GameObject("UserData");
        lobby.userData.AddComponent<UserData>();
        lobby.cointext = GameTests.Text("CoinText", "");
        lobby.leveltext = GameTests.Text("LevelText", "");
        lobby.bonustext1 = GameTests.Text("BonusText", "");
        lobby.BonusTime1 = GameTests.Text("BonusTime", "");
        lobby.expbar = new GameObject("LobbyExpBar").AddComponent<SpriteRenderer>();
        lobby.loading = new GameObject("Loading");
        lobby.loading.SetActive(false);
        lobby.bonus_collect1 = new GameObject("BonusCollect");
        lobby.bonus_coin = new GameObject("BonusCoin");
        lobby.fun_manager = new GameObject("Fun");
        lobby.fun_manager.SetActive(false);
        lobby.slot_icon_manager = new GameObject("SlotIcons");
        lobby.vip_manager = new GameObject("Vip");
        lobby.vip_manager.SetActive(false);
        lobby.icon_width = 100;
        lobby.icon_height = 100;
        lobby.lockTexture = new Texture();
        lobby.lockTexture.name = "Lock";
        lobby.lockSize = new Vector2(20f, 20f);
        lobby.slotData = new LevelInfo[] { GameTests.Machine("Slot1Icon", 1, "Slot1"), GameTests.Machine("Slot2Icon", 3, "Slot2"), GameTests.Machine("ComingSoonLogo", 1, "Soon") };
        lobby.Awake();
        IEnumerator start = lobby.Start();
        while (start.MoveNext())
        {
        }
        return lobby;
    }

    private static Lobby Open()
    {
        return GameTests.Open(2, 1, DateTime.Now.Day, DateTime.Now.AddHours(1).Ticks);
    }

    // One frame of the mouse at (x, y), measured from the bottom left.
    private static void Frame(Lobby lobby, float x, float y, bool down, bool held, bool up)
    {
        Input.SetMouse(new Vector3(x, y, 0f), down, held, up);
        lobby.Update();
        lobby.OnGUI();
    }

    private static void Tap(Lobby lobby, float x)
    {
        GameTests.Frame(lobby, x, Screen.height / 2, true, true, false);
        GameTests.Frame(lobby, x, Screen.height / 2, false, false, true);
    }

    // A drag along the bottom edge, clear of the icons, so that its release taps none.
    private static void Drag(Lobby lobby, float from, float to)
    {
        GameTests.Frame(lobby, from, 1f, true, true, false);
        GameTests.Frame(lobby, to, 1f, false, true, false);
        GameTests.Frame(lobby, to, 1f, false, false, true);
    }

    private static Gemble Gamble(string value)
    {
        Gemble gemble = new GameObject("gemblemanager").AddComponent<Gemble>();
        gemble.Gemble_win2 = GameTests.Text("Win2", "");
        gemble.Gemble_win4 = GameTests.Text("Win4", "");
        gemble.Gemble_value = GameTests.Text("Value", value);
        gemble.Audio = gemble.gameObject.AddComponent<AudioSource>();
        gemble.Button_click = new AudioClip();
        gemble.Button_click.name = "Click";
        return gemble;
    }

    [Theory]
    [InlineData(2, 0, false, true)]
    [InlineData(1, 0, true, false)]
    [InlineData(2, 1, true, false)]
    public void LobbyOpensFromTheHudAndTheSave(int level, int funCheck, bool dallyToday, bool fun)
    {
        long bonusTime = DateTime.Now.AddHours(1).Ticks;
        Lobby lobby = GameTests.Open(level, funCheck, dallyToday ? DateTime.Now.Day : 0, bonusTime);

        Assert.NotNull(GameObject.Find("UserData(Clone)").GetComponent<UserData>());
        Assert.Equal("1000", lobby.cointext.text);
        Assert.Equal(level.ToString(), lobby.leveltext.text);
        Assert.Equal(0.5f, lobby.expbar.transform.localScale.x);
        Assert.False(lobby.bonus_collect1.activeSelf);
        Assert.Equal(bonusTime.ToString(), lobby.BonusTime1.text);
        Assert.False(lobby.slot_icon_manager.activeSelf);
        Assert.True(lobby.vip_manager.activeSelf);
        Assert.Equal(fun, lobby.fun_manager.activeSelf);
        Assert.Equal(dallyToday ? null : "Dally", Application.loadedLevelName);
    }

    [Fact]
    public void BonusCountsDownThenOffersTheCollect()
    {
        Lobby lobby = GameTests.Open(2, 1, DateTime.Now.Day, DateTime.Now.AddSeconds(3725.5).Ticks);
        lobby.Update();
        Assert.Equal("1 h 2 m 5 s ", lobby.bonustext1.text);
        Assert.True(lobby.bonus_coin.activeSelf);
        Assert.False(lobby.bonus_collect1.activeSelf);

        lobby.BonusTime1.text = DateTime.Now.AddSeconds(-1).Ticks.ToString();
        lobby.Update();
        Assert.True(lobby.bonus_collect1.activeSelf);
        Assert.False(lobby.bonus_coin.activeSelf);
    }

    [Fact]
    public void LobbyCoinsFollowTheSave()
    {
        Lobby lobby = GameTests.Open();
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
        GameTests.Tap(lobby, 190f);
        GameTests.Tap(lobby, 310f);
        Assert.Null(Application.loadedLevelName);
        Assert.Contains("DrawTexture Lock", output.ToString());

        GameTests.Tap(lobby, 70f);
        Assert.Equal("Slot1", Application.loadedLevelName);
        Assert.False(lobby.gameObject.activeSelf);
        Assert.True(lobby.loading.activeSelf);
    }

    [Fact]
    public void DragMovesTheStripLeftButNeverRightOfItsStart()
    {
        Lobby lobby = GameTests.Open(3, 1, DateTime.Now.Day, DateTime.Now.AddHours(1).Ticks);
        GameTests.Drag(lobby, 400f, 300f);
        GameTests.Tap(lobby, 70f);
        Assert.Equal("Slot2", Application.loadedLevelName);

        GameTests.Drag(lobby, 100f, 700f);
        GameTests.Tap(lobby, 70f);
        Assert.Equal("Slot1", Application.loadedLevelName);
    }

    [Fact]
    public void GambleOffersTwiceAndFourTimes()
    {
        Gemble gemble = GameTests.Gamble("50");
        gemble.Update();
        Assert.Equal("$100", gemble.Gemble_win2.text);
        Assert.Equal("$200", gemble.Gemble_win4.text);
    }

    [Fact]
    public void CollectAddsTheValueToTheSavedCoins()
    {
        GameTests.Open();
        Gemble gemble = GameTests.Gamble("50");
        gemble.OnMouseUp();
        Assert.Equal(1050f, PlayerPrefs.GetFloat("Coins"));
        Assert.False(gemble.gameObject.activeSelf);
        Assert.Equal("1050", GameObject.Find("Coins").GetComponent<TextMesh>().text);
    }
}
