using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new launch: a cleared scene, no saved data, seeded rolls and the example's fight scene,
/// driven with the example's host events
/// </summary>
public abstract class FightTest
{
    protected readonly StringWriter Output = new StringWriter();

    protected FightTest()
    {
        Console.SetOut(Output);
        Host.Clear();
        PlayerPrefs.DeleteAll();
        PlayerData.LogoShown = false;
        Tracked.Clear();
        UnityEngine.Random.InitState(1);
        Program.Start();
    }

    protected static List<string> Tracked { get { return Infinario.Infinario.GetInstance().Tracked; } }
    protected static FightControllerScript Fight { get { return FightControllerScript.Instance; } }
    protected static FighterController Player { get { return GameObject.Find("Player").GetComponent<FighterController>(); } }
    protected static FighterController Enemy { get { return GameObject.Find("Enemy").GetComponent<FighterController>(); } }

    protected static void Play(params string[] lines)
    {
        foreach (var line in lines)
            Program.Run(line);
    }

    // Both fighters meet, and the fight starts two seconds later.
    protected static void Open()
    {
        Play("wait 0.1", "send Player/Distance OnTriggerEnter Enemy", "send Enemy/Distance OnTriggerEnter Player", "wait 2.1");
    }

    // The last round, from these points to its end.
    protected static void PlayLastRound(int playerScore, int enemyScore)
    {
        Open();
        PlayerData.RoundNumber = 3;
        PlayerData.PlayerScore = playerScore;
        PlayerData.EnemyScore = enemyScore;
        Play("wait 60");
    }

    // Seeds the rolls so that the next hit knocks down (a roll over 0.95), or does not.
    protected static void NextHitKnocksDown(bool knockdown)
    {
        for (int seed = 0; ; seed++)
        {
            UnityEngine.Random.InitState(seed);
            if (UnityEngine.Random.Range(0f, 1f) > 0.95f != knockdown)
                continue;
            UnityEngine.Random.InitState(seed);
            return;
        }
    }

    protected static int AnimatorInt(string path, string parameter)
    {
        return GameObject.Find(path).GetComponent<Animator>().GetInteger(parameter);
    }

    protected static AudioSource Sound(string name)
    {
        return GameObject.Find("SoundManager/" + name).GetComponent<AudioSource>();
    }

    protected static string ActiveCam()
    {
        return CamsControllerScript.Instance.Cams.Single(c => c.activeSelf).name;
    }

    protected static bool Armed(string fighter)
    {
        return GameObject.Find(fighter + "/FistLeft").GetComponent<Collider>().enabled;
    }
}
