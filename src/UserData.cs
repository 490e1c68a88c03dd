using System;
using UnityEngine;

[Serializable]
public class UserData : MonoBehaviour
{
    // Shows the saved coins in the "Coins" text.
    public void GetCoinUpdate()
    {
        TextMesh coins = GameObject.Find("Coins").GetComponent<TextMesh>();
        coins.text = PlayerPrefs.GetFloat("Coins").ToString();
    }
}
