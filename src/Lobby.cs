/*
 * Runs the lobby screen: a scrollable row of slot icons, coin and level readouts, and a timed
 * bonus. Start makes sure one UserData clone exists, copies coin, level and experience values from
 * shared scene objects, and may swap the icon row for the fun or VIP panel or load the Dally
 * scene. Update counts down the bonus, scrolls the row by mouse drag and writes slot_icon_start_x,
 * which OnGUI reads to lay out icons and to start a slot's scene when it is clicked.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class Lobby : MonoBehaviour
{
    public GUISkin menuSkin;

    public GameObject userData;

    public GameObject loading;

    public LevelInfo[] slotData;

    public Vector2 buttonSize;

    public Texture lockTexture;

    public Texture leftTexture;

    public Texture rightTexture;

    public Texture start;

    public Vector2 lockSize;

    public Vector2 lockOffset;

    public TextMesh cointext;

    public TextMesh leveltext;

    public TextMesh bonustext1;

    public SpriteRenderer expbar;

    private int menuNumber;

    private float pageOffset;
    private float pageNumber;

    public TextMesh BonusTime1;

    private TextMesh coin;

    public GameObject bonus_collect1;

    public GameObject bonus_coin;

    public GameObject fun_manager;

    public GameObject slot_icon_manager;
    public GameObject vip_manager;

    public int icon_width;

    public int icon_height;

    private UserData userData1;

    public Texture slot_icon_bg;

    /// <summary>
    /// Left edge of the first slot icon in GUI pixels; Update moves it by drag and caps it at 20.
    /// </summary>
    private int slot_icon_start_x;

    /// <summary>
    /// Mouse x from the previous drag frame, so each frame adds only the new movement.
    /// </summary>
    private int now_pos_x;

    private string scene_name;

    public TextMesh lobby_state;

    public Texture2D notice_img;

    public void Awake()
    {
        this.slot_icon_start_x = 20;
        Debug.Log("로비 씬 로딩");
    }

    public IEnumerator Start()
    {
        Screen.SetResolution(Screen.width, Screen.height, true);
        // Start is a coroutine, so the rest runs after a 0.1 second wait.
        yield return new WaitForSeconds(0.1f);
        GameObject data = null;
        if (GameObject.Find("UserData(Clone)"))
        {
            data = GameObject.Find("UserData(Clone)");
        }
        if (data == null)
        {
            // Unity names this copy "UserData(Clone)", the name every later Find looks for.
            Instantiate(this.userData, new Vector3(0f, 0f, -9f), base.transform.rotation);
        }
        this.coin = GameObject.Find("Coins").GetComponent<TextMesh>();
        this.cointext.text = this.coin.text;
        TextMesh level = GameObject.Find("Level").GetComponent<TextMesh>();
        this.leveltext.text = level.text;
        SpriteRenderer exp = GameObject.Find("Exp Bar").GetComponent<SpriteRenderer>();
        // The lobby bar takes one fifth of the source bar's x scale; a source scale of 5 gives 1.
        float expscale = exp.transform.localScale.x / 5f;
        Vector3 expsave = this.expbar.transform.localScale;
        expsave.x = expscale;
        this.expbar.transform.localScale = expsave;
        this.bonus_collect1.SetActive(false);
        // The stored value is a DateTime tick count; with none stored, Update offers the bonus.
        this.BonusTime1.text = PlayerPrefs.GetString("BonusTime1");
        this.userData1 = GameObject.Find("UserData(Clone)").GetComponent<UserData>();
        this.slot_icon_start_x = 20;

        // The fun panel replaces the icon row once Level is above 1 while FunCheck is still 0.
        if (PlayerPrefs.GetInt("FunCheck") == 0 && PlayerPrefs.GetInt("Level") > 1)
        {
            slot_icon_manager.SetActive(false);
            fun_manager.SetActive(true);
        }

        // DallyTime is compared with today's day of the month; any other stored day loads the
        // Dally scene.
        if (PlayerPrefs.GetInt("DallyTime") != DateTime.Now.Day)
        {
            Application.LoadLevel("Dally");
        }
        // When the fun panel is not active, the VIP panel takes the icon row's place.
        if (!this.fun_manager.activeSelf)
        {
            slot_icon_manager.SetActive(false);
            vip_manager.SetActive(true);
        }
    }

    public void Update()
    {
        // A missing or non-numeric value leaves time at 0, which the current tick count exceeds,
        // so the collect button shows.
        long.TryParse(this.BonusTime1.text, out long time);

        if (this.coin != null)
        {
            this.cointext.text = this.coin.text;
        }
        if (DateTime.Now.Ticks > time)
        {
            this.bonus_collect1.SetActive(true);
            this.bonus_coin.SetActive(false);
        }
        else
        {
            this.bonus_collect1.SetActive(false);
            this.bonus_coin.SetActive(true);
            // 3,725 seconds left shows "1 h 2 m 5 s".
            this.bonustext1.text = Math.Max(0L, (time - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond / 60L) / 60L + " h ";
            this.bonustext1.text += Math.Max(0L, (time - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond / 60L) % 60L + " m ";
            this.bonustext1.text += Math.Max(0L, (time - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond % 60L) + " s ";
        }

        if (this.userData1 != null)
        {
            this.userData1.GetCoinUpdate();
        }

        if (Input.GetMouseButtonDown(0))
        {
            this.now_pos_x = (int)Input.mousePosition.x;
        }
        if (Input.GetMouseButton(0))
        {
            // Drags move the row freely while its start is above -150 per slot; past that only
            // rightward drags apply. With 4 slots the limit is -600.
            if (this.slot_icon_start_x > -this.slotData.Length * 150)
            {
                this.slot_icon_start_x = (int)(this.slot_icon_start_x + (Input.mousePosition.x - this.now_pos_x));
            }
            else if (Input.mousePosition.x > this.now_pos_x)
            {
                this.slot_icon_start_x = (int)(this.slot_icon_start_x + (Input.mousePosition.x - this.now_pos_x));
            }
            this.now_pos_x = (int)Input.mousePosition.x;
        }
        // Stops the row from scrolling right of x = 20.
        if (this.slot_icon_start_x > 20)
        {
            this.slot_icon_start_x = 20;
        }
    }

    /// <summary>
    /// Loads scene_name after a one second delay, so scene_name must be set before this starts.
    /// </summary>
    public IEnumerator LoadScene()
    {
        Debug.Log("로딩시작 ");
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(this.scene_name);
    }

    public void OnGUI()
    {
        GUI.skin = this.menuSkin;
        if (this.slotData.Length > 0)
        {
            for (int i = 0; i < this.slotData.Length; i++)
            {
                // Icons sit icon_width + 20 apart; with width 150 the icon at i = 2 starts 340
                // pixels right of slot_icon_start_x.
                int offset = i * (this.icon_width + 20);
                Rect slotButton = new Rect(this.slot_icon_start_x + offset, Screen.height / 2 - this.icon_height / 2, this.icon_width, this.icon_height);
                if (this.slotData[i].Icon)
                {
                    GUI.DrawTexture(slotButton, this.slotData[i].Icon);
                    // A slot opens only on a release over its icon, when Level reaches
                    // levelToUnlock and the icon texture is not named ComingSoonLogo.
                    if (Input.GetMouseButtonUp(0) && slotButton.Contains(Event.current.mousePosition) && this.slotData[i].levelToUnlock <= PlayerPrefs.GetInt("Level") && this.slotData[i].Icon.name != "ComingSoonLogo")
                    {
                        base.gameObject.SetActive(false);
                        this.loading.SetActive(true);
                        this.scene_name = this.slotData[i].sceneName;
                        Application.LoadLevel(this.slotData[i].sceneName);
                        Debug.Log("씬로딩");

                        // Stops the loop so no other icon is drawn or handled after the scene load
                        // starts.
                        break;
                    }
                    if (this.slotData[i].levelToUnlock > PlayerPrefs.GetInt("Level"))
                    {
                        // The lock is drawn lockSize in size at the icon's bottom-left corner.
                        Rect rect = slotButton;
                        rect.y += this.icon_height - this.lockSize.y;
                        rect.width = this.lockSize.x;
                        rect.height = this.lockSize.y;
                        GUI.DrawTexture(rect, this.lockTexture);
                    }
                }
            }
        }
    }

    public void Main() { }
}
