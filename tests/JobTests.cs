/*
 * Tests that each replay one gameplay job through the base class's command strings, starting from
 * the fresh, seeded launch that base constructor sets up. Each test runs "wait", "send", "drag",
 * "release", "pause" and "resume" lines in order. It then reads the results back from fighter
 * states, animator integers, the active camera, sound sources, PlayerData, PlayerPrefs, console
 * output and the tracked analytics events. Where a hit is sent, NextHitKnocksDown is called just
 * before it, so the seeded roll decides whether that hit knocks down.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using States = FighterController.FighterStates;

/// <summary>
/// One test a job of shared/GAME.md
/// </summary>
public class JobTests : FightTest
{
    [Fact]
    public void FightOpensWhenTheFightersMeet()
    {
        // After the first tenth of a second the player is still in Begin, before either fighter
        // has met the other.
        Play("wait 0.1");
        Assert.Equal(States.Begin, Player.State);
        Play("send Player GoToCenter", "send Enemy GoToCenter");
        Assert.Equal(2, AnimatorInt("Enemy", "Begin"));
        Play("send Player/Distance OnTriggerEnter Enemy", "send Enemy/Distance OnTriggerEnter Player");
        // Meeting through both Distance triggers clears the Begin animator value and switches to
        // the third-person camera.
        Assert.Equal(0, AnimatorInt("Player", "Begin"));
        Assert.NotNull(GameObject.Find("UI/Environment"));
        Assert.Equal("ThirdPersonCam", ActiveCam());
        // The fight starts two seconds after the meeting: it has not started at 1.9 s, and it has
        // by 2.1 s.
        Play("wait 1.9");
        Assert.False(Fight.IsFight);
        Play("wait 0.2");
        Assert.True(Fight.IsFight);
        Assert.Equal(States.Idle, Player.State);
        Assert.Equal(States.Idle, Enemy.State);
        // Only these two events may be tracked by then, so any extra tracking breaks this test.
        Assert.Equal(new[] { "session start", "Fight" }, Tracked);
    }

    [Fact]
    public void JoystickWalksThePlayerAlongTheStrongerAxis()
    {
        Open();
        // With drag 10 50, the vertical 50 outweighs the horizontal 10, so the player walks
        // Forward. The Walk value is expected to be the direction plus one, leaving 0 for no walk.
        Play("drag 10 50");
        Assert.Equal((int)Directions.Forward + 1, AnimatorInt("Player", "Walk"));
        // With drag -80 -30, the horizontal 80 outweighs the vertical 30, and its negative sign
        // gives Left.
        Play("drag -80 -30");
        Assert.Equal((int)Directions.Left + 1, AnimatorInt("Player", "Walk"));
        Play("release");
        Assert.Equal(0, AnimatorInt("Player", "Walk"));
    }

    [Fact]
    public void AttackButtonArmsTheFistsUntilTheAttackEnds()
    {
        Open();
        Play("send UI OnAttackButton 3");
        Assert.Equal(States.Attack, Player.State);
        // Button index 3 is passed straight to the Attack animator value and is tracked under the
        // name "Side head right".
        Assert.Equal(3, AnimatorInt("Player", "Attack"));
        Assert.Equal("Button clicked button name=Side head right", Tracked.Last());
        Assert.True(Armed("Player"));
        // The breath sound is not immediate; it plays only once 0.25 s have passed.
        Assert.False(Sound("Breath1").isPlaying);
        Play("wait 0.25");
        Assert.True(Sound("Breath1").isPlaying);
        Play("send Player OnAttackEnds");
        Assert.False(Armed("Player"));
        Assert.Equal(States.Idle, Player.State);

        // A hit during the next attack cuts it short, and disarms the fists with it.
        Play("wait 2", "send UI OnAttackButton 3");
        // The roll is seeded so this hit does not knock down, which leaves the player in Damage
        // rather than Knockdown.
        NextHitKnocksDown(false);
        Play("send Player/Jaw OnTriggerEnter Enemy/FistRight");
        Assert.Equal(States.Damage, Player.State);
        Assert.False(Armed("Player"));
    }

    [Fact]
    public void ArmedFistHitDamagesSplashesAndVibratesForThePlayer()
    {
        Open();
        Play("send UI OnAttackButton 0");
        NextHitKnocksDown(false);
        // An armed player fist on the enemy's jaw scores 2 points.
        Play("send Enemy/Jaw OnTriggerEnter Player/FistLeft");
        Assert.Equal(States.Damage, Enemy.State);
        Assert.Equal(2, PlayerData.PlayerScore);
        Assert.True(Sound("Hit").isPlaying && Sound("DamageJaw").isPlaying);
        // Each hit adds one splash child to the victim, and it is gone again by 1.1 s.
        Assert.Equal(1, GameObject.Find("Enemy/Splash").transform.childCount);
        Play("wait 1.1");
        Assert.Equal(0, GameObject.Find("Enemy/Splash").transform.childCount);
        // Vibration is printed to the console only when the player is hit, so none is expected
        // yet.
        Assert.DoesNotContain("vibrate", Output.ToString());

        // The enemy's next attack, two seconds after the one the fight start refused.
        Play("send Enemy OnDamageEnds", "wait 1");
        NextHitKnocksDown(false);
        Play("send Player/ChestRight OnTriggerEnter Enemy/FistRight");
        // A hit on the chest scores 1 point, here for the enemy.
        Assert.Equal(1, PlayerData.EnemyScore);
        Assert.Contains("vibrate", Output.ToString());
    }

    [Fact]
    public void EnemyAttacksWhenNearAndWalksToKeepItsDistance()
    {
        Open();
        // Near the player, the enemy starts an attack within two seconds of the fight start.
        Play("wait 2");
        Assert.Equal(States.Attack, Enemy.State);
        // Once the player leaves the enemy's Distance trigger, the enemy walks Forward; touching
        // the player makes it walk Backward.
        Play("send Enemy OnAttackEnds", "send Enemy/Distance OnTriggerExit Player", "wait 0.1");
        Assert.Equal((int)Directions.Forward + 1, AnimatorInt("Enemy", "Walk"));
        Play("send Enemy OnCollisionEnter Player", "wait 0.1");
        Assert.Equal((int)Directions.Backward + 1, AnimatorInt("Enemy", "Walk"));
    }

    [Fact]
    public void KnockdownIsCountedAndTheFighterGetsUp()
    {
        Open();
        Play("send UI OnAttackButton 1");
        NextHitKnocksDown(true);
        Play("send Enemy/Head OnTriggerEnter Player/FistRight");
        Assert.Equal(States.Knockdown, Enemy.State);
        // After this knockdown hit the player's score is 4.
        Assert.Equal(4, PlayerData.PlayerScore);
        Assert.Equal("EnemyCam", ActiveCam());
        Assert.True(Sound("Fall").isPlaying || Sound("FallBack").isPlaying);
        // The Knockdown animator value stays set until some point between 1.9 s and 2.1 s, then
        // clears as the getup sound starts.
        Play("wait 1.9");
        Assert.NotEqual(0, AnimatorInt("Enemy", "Knockdown"));
        Play("wait 0.2");
        Assert.Equal(0, AnimatorInt("Enemy", "Knockdown"));
        Assert.True(Sound("Getup").isPlaying);
        // OnGetUp returns the enemy to Idle and gives the view back to the third-person camera.
        Play("send Enemy OnGetUp");
        Assert.Equal(States.Idle, Enemy.State);
        Assert.Equal("ThirdPersonCam", ActiveCam());
    }

    // Signed yaw in -180..180.
    static float Yaw(FighterController fighter)
    {
        // eulerAngles.y lies in 0..360, and shifting it by 180 around the modulo recentres it. For
        // example, 251.6 becomes 431.6 % 360 = 71.6, minus 180 = -108.4, while 0 stays 0.
        return (fighter.transform.eulerAngles.y + 180) % 360 - 180;
    }

    [Fact]
    public void RoundEndsInTheCornersAndTheNextStartsAfterTheRest()
    {
        Open();
        // A round lasts 60 s from the fight start, and its end moves the round number from 1 to 2.
        Play("wait 59.8");
        Assert.False(Fight.IsEnd);
        Play("wait 0.2");
        Assert.True(Fight.IsEnd);
        Assert.Equal(2, PlayerData.RoundNumber);
        // Three seconds before the turn, a turn of one and a half.
        Play("wait 4.5");
        Assert.Equal(States.EndWalk, Player.State);
        Assert.Equal(States.EndWalk, Enemy.State);
        float toCorner = Yaw(Player);
        Assert.Equal(-108.4f, toCorner, 1);
        // Reaching Corner2 leaves the heading unchanged, while reaching Corner1 turns the player
        // to a yaw of 0.
        Play("send Player/Distance OnTriggerEnter Corner2", "wait 1.1");
        Assert.Equal(toCorner, Yaw(Player));
        Play("send Player/Distance OnTriggerEnter Corner1", "wait 1.1");
        Assert.Equal(0, Yaw(Player), 1);
        // The rest ends between 19.6 s (4.5 + 1.1 + 1.1 + 12.9) and 20.0 s after the round end.
        Play("wait 12.9");
        Assert.True(Fight.IsEnd);
        Play("wait 0.4");
        Assert.False(Fight.IsEnd);
        Assert.Equal(States.Idle, Player.State);
        Assert.Equal(States.Idle, Enemy.State);
    }

    [Fact]
    public void LastRoundIsDecidedOnPointsAndTheWinnerCelebrates()
    {
        // Five points against three win for the player. The win slows time to 0.3 and saves one
        // win. It then resets the fight stats to round 1 with no points.
        PlayLastRound(5, 3);
        Assert.Equal(States.Victory, Player.State);
        Assert.True(GameObject.Find("Player").GetComponent<Animator>().GetBool("Victory"));
        Assert.Equal("PlayerCam", ActiveCam());
        Assert.Equal(0.3f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("Wins"));
        Assert.Equal("Win", Tracked.Last());
        Assert.Equal(1, PlayerData.RoundNumber);
        Assert.Equal(0, PlayerData.PlayerScore + PlayerData.EnemyScore);
    }

    [Fact]
    public void SoundsPlayOnTheirOwnSourcesAndFollowTheSettings()
    {
        // Each PlaySound call prints "sound Hit", so two calls must give two lines even though the
        // same source is reused.
        Play("wait 0.1", "send SoundManager PlaySound Hit", "send SoundManager PlaySound Hit");
        Assert.True(Sound("Hit").isPlaying);
        Assert.False(Sound("Fall").isPlaying);
        Assert.Equal(2, Output.ToString().Split('\n').Count(line => line.Trim() == "sound Hit"));

        // Volume settings reach the matching sources at once, and sound and music are kept apart.
        SoundManager.Instance.SoundVolume = 0.5f;
        SoundManager.Instance.MusicVolume = 0.2f;
        Assert.Equal(0.5f, Sound("Hit").volume);
        Assert.Equal(0.2f, Sound("Music").volume);
        // Turning music off stops only the music source.
        Play("send SoundManager EnableMusic false");
        Assert.False(Sound("Music").isPlaying);
        Assert.True(Sound("Hit").isPlaying);
        // Pause stops every source, and resume restarts both the music and the sound that was
        // playing.
        Play("send SoundManager EnableMusic true", "pause");
        Assert.False(Sound("Music").isPlaying || Sound("Hit").isPlaying);
        Play("resume");
        Assert.True(Sound("Music").isPlaying && Sound("Hit").isPlaying);
    }

    [Fact]
    public void FlashlightFlashesForATenthOfASecondEveryFourToEightSeconds()
    {
        var light = GameObject.Find("Flashlight").transform.GetChild(0).gameObject;
        var flashes = new List<float>();
        int litFrames = 0;
        // The loop steps 17 s at 60 frames a second. It counts the frames in which the light is on
        // and records the time of each off-to-on change.
        for (int frame = 0; frame < 60 * 17; frame++)
        {
            bool wasLit = light.activeSelf;
            Host.Frame(1 / 60f);
            if (!light.activeSelf)
                continue;
            litFrames++;
            if (!wasLit)
                flashes.Add(Time.time);
        }
        Assert.InRange(flashes.Count, 2, 4);
        Assert.InRange(flashes[0], 4, 8);
        Assert.InRange(flashes[1] - flashes[0], 4, 8.2f);
        // A tenth of a second at 1/60 s a frame is 6 frames, and up to 7 are allowed for each
        // flash.
        Assert.InRange(litFrames, 6 * flashes.Count, 7 * flashes.Count);
    }

    [Fact]
    public void LogoOncePerLaunchThenTheMainPanel()
    {
        Play("wait 0.1");
        // The Continue button appears only after the logo animation reports its end.
        Assert.Null(GameObject.Find("UIManager/Logo/Continue"));
        Play("send UIManager/Logo OnAnimEnd");
        Assert.NotNull(GameObject.Find("UIManager/Logo/Continue"));
        Play("send UIManager/Logo OnContinue");
        Assert.Null(GameObject.Find("UIManager/Logo/Continue"));
        // Continuing hides the button and starts the fade. The main panel appears only when
        // EnableMainPanel runs, which also removes the logo.
        Assert.True(GameObject.Find("UIManager/Logo").GetComponent<Animator>().GetBool("Fade"));
        Assert.Null(GameObject.Find("UIManager/MainPanel"));
        Play("send UIManager/Logo EnableMainPanel");
        Assert.Null(GameObject.Find("UIManager/Logo"));
        Assert.NotNull(GameObject.Find("UIManager/MainPanel"));

        // A new scene in the same launch.
        Host.Clear();
        // LogoShown is not reset here, unlike in the constructor, so the restarted scene goes
        // straight to the main panel.
        Program.Start();
        Play("wait 0.1");
        Assert.Null(GameObject.Find("UIManager/Logo"));
        Assert.NotNull(GameObject.Find("UIManager/MainPanel"));
    }

    [Fact]
    public void PlayerDataIsSavedAtOnceAndResetForANewFight()
    {
        PlayerData.CurrentPlayer = 2;
        PlayerData.CurrentEnemy = 4;
        PlayerData.RoundNumber = 3;
        PlayerData.PlayerScore = 7;
        PlayerData.EnemyScore = 5;
        // Each PlayerData setter writes through to PlayerPrefs immediately.
        Assert.Equal(7, PlayerPrefs.GetInt("PlayerScore"));
        // The reset keeps the chosen fighters, sets the round back to 1 and clears both scores.
        PlayerData.ResetFightStats();
        Assert.Equal(new[] { 2, 4, 1, 0, 0 }, new[] { PlayerData.CurrentPlayer, PlayerData.CurrentEnemy,
            PlayerData.RoundNumber, PlayerData.PlayerScore, PlayerData.EnemyScore });
    }

    [Fact]
    public void AnalyticsTrackTheSessionItsFightsAndTheOpponent()
    {
        Open();
        // Pausing tracks both the pause and the fight count of the session before resume is
        // tracked.
        Play("pause", "resume");
        InfinarioManagerScript.Instance.TrackOpponent("Red");
        Assert.Equal(new[] { "session start", "Fight", "session paused", "Fights by session count=1", "session resumed",
            "Fighter is chosen fighter name=Red" }, Tracked);
    }
}
