/*
 * Displays a stake and its two possible payouts, and on a click credits the stake to the saved
 * coins. Update rewrites both payout labels every frame from Gemble_value; OnMouseUp plays the
 * click sound, hides the gemblemanager object, adds the stake to the float "Coins" preference and
 * calls GetCoinUpdate on the UserData clone.
 */
using System;
using UnityEngine;

[Serializable]
public class Gemble : MonoBehaviour
{
    public TextMesh Gemble_win2;
    public TextMesh Gemble_win4;
    public TextMesh Gemble_value;
    public AudioClip Button_click;
    public AudioSource Audio;

    public void Start() { }

    public void Update()
    {
        // Gemble_value must hold a plain integer string; int.Parse throws otherwise. A value of 50
        // shows $100 and $200.
        Gemble_win2.text = "$" + (int.Parse(Gemble_value.text) * 2).ToString();
        Gemble_win4.text = "$" + (int.Parse(Gemble_value.text) * 4).ToString();
    }

    public void OnMouseUp()
    {
        Debug.Log("result ok");
        Audio.PlayOneShot(Button_click);
        GameObject screen = GameObject.Find("gemblemanager");
        screen.SetActive(false);
        float coin = PlayerPrefs.GetFloat("Coins");
        // The stake itself is added, not the shown doubled or quadrupled amount; a value of 50
        // raises 120 coins to 170.
        PlayerPrefs.SetFloat("Coins", coin + int.Parse(Gemble_value.text));
        UserData userdata = GameObject.Find("UserData(Clone)").GetComponent<UserData>();
        if (userdata != null)
        {
            userdata.GetCoinUpdate();
        }
    }

    public void Main() { }
}
