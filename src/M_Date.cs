/*
 * Stores the first-run time in PlayerPrefs and reports the whole days since then.
 */
using System;
using UnityEngine;

public class M_Date : MonoBehaviour
{
    private static DateTime startDate;
    private static DateTime today;

    void Awake()
    {
        SetStartDate();
    }

    private void SetStartDate()
    {
        if (PlayerPrefs.HasKey("DateInitialized"))
        {
            startDate = Convert.ToDateTime(PlayerPrefs.GetString("DateInitialized"));
        }
        else
        {
            startDate = DateTime.Now;
            PlayerPrefs.SetString("DateInitialized", startDate.ToString());
        }
    }

    public static int GetDaysPassed()
    {
        today = DateTime.Now;
        // The cast truncates, so 1.9 days gives 1.
        return (int)today.Subtract(startDate).TotalDays;
    }
}
