using UnityEngine;

public static class PlayerData
{
    /// <summary>
    /// Kept in memory only, so it resets each launch, unlike the saved values below.
    /// </summary>
    public static bool LogoShown;

    //Current selected fighter index
    public static int CurrentPlayer
    {
        // Minus one means no fighter has been chosen yet.
        get {return PlayerPrefs.GetInt("CurrentPlayer", -1); }
        // Every set writes to disk immediately, so progress survives the app being killed.
        set { PlayerPrefs.SetInt("CurrentPlayer", value); PlayerPrefs.Save(); }
    }

    //Current selected enemy index
    public static int CurrentEnemy
    {
        get { return PlayerPrefs.GetInt("CurrentEnemy", -1); }
        set { PlayerPrefs.SetInt("CurrentEnemy", value); PlayerPrefs.Save(); }
    }
    //Current round number in the entire fight session
    public static int RoundNumber
    {
        // Rounds are numbered from 1.
        get { return PlayerPrefs.GetInt("RoundNumber", 1); }
        set { PlayerPrefs.SetInt("RoundNumber", value); PlayerPrefs.Save(); }
    }
    //Player score in the entire fight session
    public static int PlayerScore
    {
        get { return PlayerPrefs.GetInt("PlayerScore", 0); }
        set { PlayerPrefs.SetInt("PlayerScore", value); PlayerPrefs.Save(); }
    }
    //Enemy score in the entire fight session
    public static int EnemyScore
    {
        get { return PlayerPrefs.GetInt("EnemyScore", 0); }
        set { PlayerPrefs.SetInt("EnemyScore", value); PlayerPrefs.Save(); }
    }

    //Reset stats before start new fight session
    public static void ResetFightStats()
    {
        // Each assignment saves separately, so three writes occur.
        RoundNumber = 1;
        PlayerScore = 0;
        EnemyScore = 0;
    }
}
