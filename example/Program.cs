/*
 * Builds the scene once, caches the joystick's rest position and both fighters, and then turns
 * each nonblank line of standard input into one host event. Run dispatches on the first word: wait
 * advances frames, send delivers a message, drag and release work the joystick, and pause or
 * resume reach every behaviour. A failing command prints its error and the loop goes on. A status
 * line of time, fighter states, scores, round and active camera follows every command, including
 * failed ones.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The host's part: builds the fight scene, then reads host events from standard input, one a line,
/// and prints a status line after each
/// </summary>
public static class Program
{
    static Joystick _joystick;
    static Vector3 _joystickRest;
    static FighterController _player;
    static FighterController _enemy;

    public static void Main()
    {
        Start();
        string line;
        // Input ends when ReadLine gives null, which ends the program.
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "")
                continue;
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("can't run '" + line + "': " + e.Message);
            }
            Console.WriteLine(Status());
        }
    }

    public static void Start()
    {
        FightScene.Build();
        // Find only sees active objects, so this works only after Build has activated the roots.
        _joystick = GameObject.Find("UI/Joystick").GetComponent<Joystick>();
        _joystickRest = _joystick.transform.position;
        _player = GameObject.Find("Player").GetComponent<FighterController>();
        _enemy = GameObject.Find("Enemy").GetComponent<FighterController>();
    }

    // One host event, as Unity would deliver it.
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "wait":
                // Seconds are turned into 60 Hz frames: "wait 1.5" gives Math.Round(90) = 90
                // frames of 1/60 s each.
                for (int i = (int)Math.Round(Number(words[1]) * 60); i > 0; i--)
                    Host.Frame(1 / 60f);
                break;
            case "send":
                var target = GameObject.Find(words[1]);
                if (target == null)
                    throw new ArgumentException("no object " + words[1]);
                // An argument exists only when at least four words are given; the words from the
                // fourth on are joined, so "send Enemy OnTriggerEnter Player/FistLeft" passes the
                // fist's collider.
                object arg = words.Length > 3 ? Arg(words[2], string.Join(" ", words.Skip(3))) : null;
                // A Collision is unwrapped so that its collider's enabled flag can be checked as
                // well.
                var collider = arg is Collision ? ((Collision)arg).collider : arg as Collider;
                // Physics reports no contact with a disabled collider.
                if (collider != null && !collider.enabled)
                    Console.WriteLine("not delivered: " + words[3] + " is disabled");
                else
                    target.SendMessage(words[2], arg);
                break;
            case "drag":
                // Offsets are relative to the rest position: with the rest at (150, 150), "drag 30
                // -10" gives (180, 140).
                _joystick.OnDrag(new PointerEventData
                {
                    position = new Vector2(_joystickRest.x + Number(words[1]), _joystickRest.y + Number(words[2]))
                });
                break;
            case "release":
                _joystick.OnPointerUp(new PointerEventData { position = new Vector2(_joystickRest.x, _joystickRest.y) });
                break;
            case "pause":
            case "resume":
                Host.Pause(words[0] == "pause");
                break;
            default:
                throw new FormatException("unknown command " + words[0]);
        }
    }

    static float Number(string text)
    {
        // InvariantCulture makes "0.5" parse the same on every locale; bad text throws, and Main
        // reports it.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    // A number, true/false, the collider of the object at that path (a Collision for OnCollision
    // messages), or else the text.
    static object Arg(string message, string text)
    {
        int i;
        float f;
        bool b;
        // The order decides the type: "2" becomes an int, "2.5" a float and "true" a bool.
        // Anything else is looked up as an object path, and plain text comes back when no active
        // object or collider is found.
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
            return i;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
            return f;
        if (bool.TryParse(text, out b))
            return b;
        var other = GameObject.Find(text);
        var collider = other ? other.GetComponent<Collider>() : null;
        if (collider == null)
            return text;
        return message.StartsWith("OnCollision") ? new Collision { collider = collider } : (object)collider;
    }

    static string Status()
    {
        // The first active camera child is reported, or "-" when none is active.
        var cam = CamsControllerScript.Instance.Cams.FirstOrDefault(c => c.activeSelf);
        return string.Format(CultureInfo.InvariantCulture, "t={0:F2} player={1} enemy={2} score={3}:{4} round={5} cam={6}",
            Time.time, _player.State, _enemy.State, PlayerData.PlayerScore, PlayerData.EnemyScore,
            PlayerData.RoundNumber, cam ? cam.name : "-");
    }
}
