// Plays the Unity host's part: it keeps a player's save, builds the lobby scene, runs its frames
// and a player's clicks, then the gamble screen of the machine that the player opens.
using System;
using System.Collections;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Level 2 with FunCheck 1, the dally day set to today and the bonus due in an hour, which
        // is the case the tests expect to load no scene at once.
        Lobby lobby = Program.Open(2, 1, DateTime.Now.Day, DateTime.Now.AddHours(1).Ticks);
        // Moves the strip 50 pixels left along the bottom edge before the taps below.
        Program.Drag(lobby, 400f, 350f);
        Console.WriteLine("Coins " + lobby.cointext.text + ", level " + lobby.leveltext.text + ", bonus in " + lobby.bonustext1.text);
        // Taps at mid height, 240 on the default 480-pixel screen; which machine each one hits
        // depends on the drag above.
        Program.Tap(lobby, 140f);
        Program.Tap(lobby, 20f);

        // With a value of 50, the tests expect $100 and $200 offered, and 1050 saved coins after
        // the collect.
        Gemble gemble = Program.Gamble("50");
        gemble.Update();
        Console.WriteLine("Gamble " + gemble.Gemble_win2.text + " or " + gemble.Gemble_win4.text);
        gemble.OnMouseUp();
        // Find returns the last active object named Coins, which is the HUD text made in Open.
        Console.WriteLine("Saved coins " + PlayerPrefs.GetFloat("Coins") + ", Coins text " + GameObject.Find("Coins").GetComponent<TextMesh>().text);
    }

    private static TextMesh Text(string name, string text)
    {
        TextMesh mesh = new GameObject(name).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    /// <summary>
    /// The texture's name is what DrawTexture prints for this icon.
    /// </summary>
    private static LevelInfo Machine(string icon, int levelToUnlock, string sceneName)
    {
        LevelInfo machine = new LevelInfo();
        machine.Icon = new Texture2D();
        machine.Icon.name = icon;
        machine.levelToUnlock = levelToUnlock;
        machine.sceneName = sceneName;
        return machine;
    }

    // Keeps the save that earlier play left, builds the lobby scene, runs Awake and Start.
    public static Lobby Open(int level, int funCheck, int dallyTime, long bonusTime)
    {
        // The saved 1000 coins match the Coins HUD text made below.
        PlayerPrefs.SetFloat("Coins", 1000f);
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("FunCheck", funCheck);
        PlayerPrefs.SetInt("DallyTime", dallyTime);
        PlayerPrefs.SetString("BonusTime1", bonusTime.ToString());
        // Open can run many times in one process, and Find picks the newest active object of a
        // name, so the HUD texts made here win over ones left by earlier runs.
        Program.Text("Coins", "1000");
        Program.Text("Level", level.ToString());
        // The HUD's exp bar is kept apart from the lobby's own bar in expbar and starts 2.5 wide.
        new GameObject("Exp Bar").AddComponent<SpriteRenderer>().transform.localScale = new Vector3(2.5f, 1f, 1f);
        Lobby lobby = new GameObject("Lobby").AddComponent<Lobby>();
        lobby.userData = new GameObject("UserData");
        lobby.userData.AddComponent<UserData>();
        lobby.cointext = Program.Text("CoinText", "");
        lobby.leveltext = Program.Text("LevelText", "");
        lobby.bonustext1 = Program.Text("BonusText", "");
        lobby.BonusTime1 = Program.Text("BonusTime", "");
        lobby.expbar = new GameObject("LobbyExpBar").AddComponent<SpriteRenderer>();
        lobby.loading = new GameObject("Loading");
        // Loading, Fun and Vip start inactive; the tests expect Start to switch Fun or Vip on from
        // the save.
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
        lobby.lockTexture = new Texture2D();
        lobby.lockTexture.name = "Lock";
        lobby.lockSize = new Vector2(20f, 20f);
        // Slot1 opens from level 1, Slot2 only from level 3, and the third is the coming-soon
        // entry.
        lobby.slotData = new LevelInfo[] { Program.Machine("Slot1Icon", 1, "Slot1"), Program.Machine("Slot2Icon", 3, "Slot2"), Program.Machine("ComingSoonLogo", 1, "Soon") };
        lobby.Awake();
        IEnumerator start = lobby.Start();
        while (start.MoveNext())
        {
        }
        return lobby;
    }

    // One frame of the mouse at (x, y), measured from the bottom left.
    private static void Frame(Lobby lobby, float x, float y, bool down, bool held, bool up)
    {
        // Input is set before Update and OnGUI, so both read the same button state and pointer in
        // this frame.
        Input.SetMouse(new Vector3(x, y, 0f), down, held, up);
        lobby.Update();
        lobby.OnGUI();
    }

    public static void Tap(Lobby lobby, float x)
    {
        // Screen.height / 2 is integer division, 240 by default; press and release come in
        // separate frames at one point, with no movement between them.
        Program.Frame(lobby, x, Screen.height / 2, true, true, false);
        Program.Frame(lobby, x, Screen.height / 2, false, false, true);
    }

    // A drag along the bottom edge, clear of the machines, so that its release taps none; the
    // button is held still for a frame before the release.
    public static void Drag(Lobby lobby, float from, float to)
    {
        Program.Frame(lobby, from, 1f, true, true, false);
        Program.Frame(lobby, to, 1f, false, true, false);
        Program.Frame(lobby, to, 1f, false, true, false);
        Program.Frame(lobby, to, 1f, false, false, true);
    }

    public static Gemble Gamble(string value)
    {
        // Audio sits on the gamble's own object, and the clip is named so that PlayOneShot prints
        // Click.
        Gemble gemble = new GameObject("gemblemanager").AddComponent<Gemble>();
        gemble.Gemble_win2 = Program.Text("Win2", "");
        gemble.Gemble_win4 = Program.Text("Win4", "");
        gemble.Gemble_value = Program.Text("Value", value);
        gemble.Audio = gemble.gameObject.AddComponent<AudioSource>();
        gemble.Button_click = new AudioClip();
        gemble.Button_click.name = "Click";
        return gemble;
    }
}
