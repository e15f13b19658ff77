/*
 * Handles a once-a-day money bonus. OnGet adds bonus to the user data's money, stores today's date
 * as yyyyMMdd and hides this object. IsGot compares that stored date with today's.
 */
using UnityEngine;
using System;

public class DailyBonusCtrl : MonoBehaviour
{
    public int bonus = 100;

    public static bool IsGot()
    {
        return PlayerPrefs.GetString("DailyBonus") == DateTime.Now.ToString("yyyyMMdd");
    }

    public void OnGet()
    {
        Main.Sington().GetUserData().money += bonus;
        PlayerPrefs.SetString("DailyBonus", DateTime.Now.ToString("yyyyMMdd"));
        gameObject.SetActive(false);
    }
}
