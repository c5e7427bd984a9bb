/*
 * Holds one analytics client for the whole app. The first instance survives scene loads,
 * initializes the client and reports a session start, while later copies destroy themselves. Other
 * scripts call the public methods through Instance to report fights, results, button presses and
 * opponent choices.
 */
using System.Collections.Generic;
using Infinario;
using UnityEngine;


public class InfinarioManagerScript : MonoBehaviour {
    /// <summary>
    /// Counts fights started in this app run; it is only incremented, and it is sent when the app
    /// pauses.
    /// </summary>
    private int _fightsCounter;

    private readonly string[] _buttonNames = { "Bottom head left", "Bottom head right", "Side head left", "Side head right",
        "Straight chest left", "Straight chest right", "Unknown", "Combo1", "Combo2", "Combo3", "Combo4" };
    
    public static InfinarioManagerScript Instance;

    private Infinario.Infinario _infinario;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            _infinario = Infinario.Infinario.GetInstance();
            _infinario.Initialize("YOUR_INFINARIO_PROJECT_TOKEN");
            _infinario.TrackSessionStart();
            
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
    

    private void OnApplicationPause(bool pauseStatus)
    {
        // Runs on every instance; only the surviving singleton has _infinario, so a duplicate about
        // to be destroyed reports nothing.
        if (_infinario == null)
            return;
        _infinario.SessionStatus(pauseStatus);

        // Only a pause sends the fight count; resuming just updates the session status.
        if (pauseStatus)
        {
            _infinario.Track(
                "Fights by session",
                new Dictionary<string, object>() {
                {"count", _fightsCounter}
            });

        }
    }

    public void OnFightStarted()
    {
        _fightsCounter++;
        _infinario.Track("Fight");
    }

    public void OnFightEnd(bool win)
    {
        if (_infinario == null)
            return;
        // True is sent as Win, false as Loose.
        _infinario.Track(win ? "Win" : "Loose");
    }

    public void TrackButton(int buttonIndex)
    {
        if (_infinario == null)
            return;
        // Indexes outside 0 to 10 are ignored; for example, 7 is reported as Combo1.
        if (buttonIndex < 0 || buttonIndex >= _buttonNames.Length)
            return;
        _infinario.Track("Button clicked",
                new Dictionary<string, object>() { 
                        { "button name", _buttonNames[buttonIndex] }
            });
    }

    public void TrackOpponent(string fighterName)
    {
        if (_infinario == null)
            return;
        _infinario.Track("Fighter is chosen",
            new Dictionary<string, object>() {
                {"fighter name", fighterName}
            });
    }

}
