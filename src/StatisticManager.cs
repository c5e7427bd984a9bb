using UnityEngine;

/// <summary>
/// Saved statistics of the player
/// </summary>
public static class StatisticManager
{
    //count one more won fight
    public static void OnWin()
    {
        PlayerPrefs.SetInt("Wins", PlayerPrefs.GetInt("Wins", 0) + 1);
        PlayerPrefs.Save();
    }
}
