/*
 * Tests of the rules that the gameplay jobs depend on, each starting from the same fresh, seeded
 * launch. They cover scoring by body part, input refused during an attack or a knockdown, the
 * clock and the enemy holding while a fighter is down, a knockout on the third knockdown, ties
 * going to the enemy, the enemy stopping at round end, and the range of tracked button indexes.
 */
using UnityEngine;
using Xunit;
using States = FighterController.FighterStates;

/// <summary>
/// The rules and branches the jobs rest on
/// </summary>
public class RuleTests : FightTest
{
    /// <summary>
    /// A head hit scores 2 points, plays DamageHead and leaves a splash, while a chest hit scores 1
    /// point, plays DamageChest and leaves none.
    /// </summary>
    [Theory]
    [InlineData("Head", 2, "DamageHead", 1)]
    [InlineData("ChestLeft", 1, "DamageChest", 0)]
    public void BodyPartDecidesScoreSoundAndSplash(string part, int score, string sound, int splashes)
    {
        Open();
        Play("send UI OnAttackButton 4");
        NextHitKnocksDown(false);
        Play("send Enemy/" + part + " OnTriggerEnter Player/FistLeft");
        Assert.Equal(score, PlayerData.PlayerScore);
        Assert.Equal(0, PlayerData.EnemyScore);
        Assert.True(Sound(sound).isPlaying);
        Assert.Equal(splashes, GameObject.Find("Enemy/Splash").transform.childCount);
    }

    [Fact]
    public void WalkingIsRefusedDuringAnAttack()
    {
        Open();
        // A drag during an attack is ignored, so the Walk value stays 0.
        Play("send UI OnAttackButton 5", "drag 0 60");
        Assert.Equal(States.Attack, Player.State);
        Assert.Equal(0, AnimatorInt("Player", "Walk"));
    }

    [Fact]
    public void WhileAFighterIsDownHitsInputAndTheRoundClockStop()
    {
        Open();
        Play("send UI OnAttackButton 0");
        NextHitKnocksDown(true);
        // The second hit lands while the enemy is down and is not counted, so the score stays at
        // 4.
        Play("send Enemy/Jaw OnTriggerEnter Player/FistLeft", "send Enemy/Head OnTriggerEnter Player/FistLeft");
        Assert.Equal(4, PlayerData.PlayerScore);
        // While the enemy is down, the drag and the attack button both leave the player in Idle.
        Play("send Player OnAttackEnds", "drag 0 60", "send UI OnAttackButton 1");
        Assert.Equal(States.Idle, Player.State);
        // The round clock holds during the knockdown, so even 61 s do not end the round.
        Play("wait 61");
        Assert.False(Fight.IsEnd);
        Assert.Equal(1, PlayerData.RoundNumber);
    }

    [Fact]
    public void EnemyWaitsWhileThePlayerIsDown()
    {
        Open();
        Play("wait 2");
        NextHitKnocksDown(true);
        // No OnGetUp is sent, so the player stays down and on the player camera, and the enemy
        // stays Idle instead of attacking again.
        Play("send Player/Jaw OnTriggerEnter Enemy/FistLeft", "send Enemy OnAttackEnds", "wait 4");
        Assert.Equal(States.Knockdown, Player.State);
        Assert.Equal("PlayerCam", ActiveCam());
        Assert.Equal(States.Idle, Enemy.State);
    }

    [Fact]
    public void ThirdKnockdownIsAKnockout()
    {
        Open();
        Play("send UI OnAttackButton 0");
        for (int knockdown = 1; knockdown <= 3; knockdown++)
        {
            NextHitKnocksDown(true);
            Play("send Enemy/Jaw OnTriggerEnter Player/FistLeft", "wait 2.1");
            // After the first two knockdowns the Knockdown value has cleared by 2.1 s; after the
            // third it stays set, and the fight ends as a knockout.
            Assert.Equal(knockdown < 3, AnimatorInt("Enemy", "Knockdown") == 0);
            if (knockdown < 3)
                Play("send Enemy OnGetUp");
        }
        Assert.Equal(States.Victory, Player.State);
        Assert.Equal(States.Knockdown, Enemy.State);
        Assert.Equal("Win", Tracked[Tracked.Count - 1]);
    }

    [Fact]
    public void EvenPointsGoToTheEnemy()
    {
        // Equal points of 4 and 4 go to the enemy, which tracks "Loose" and saves no win.
        PlayLastRound(4, 4);
        Assert.Equal(States.Victory, Enemy.State);
        Assert.Equal("EnemyCam", ActiveCam());
        Assert.Equal("Loose", Tracked[Tracked.Count - 1]);
        Assert.Equal(0, PlayerPrefs.GetInt("Wins"));
    }

    [Fact]
    public void EnemyStopsWhenTheRoundIsOver()
    {
        Open();
        // The enemy's forward walk stops once the round ends.
        Play("send Enemy/Distance OnTriggerExit Player", "wait 1");
        Assert.Equal((int)Directions.Forward + 1, AnimatorInt("Enemy", "Walk"));
        Play("wait 59.2");
        Assert.True(Fight.IsEnd);
        Assert.Equal(0, AnimatorInt("Enemy", "Walk"));
    }

    [Fact]
    public void ButtonIndexOutOfRangeIsNotTracked()
    {
        // Index 10 is the highest tracked, as "Combo4"; 11 and -1 add no event.
        Play("send Infinario TrackButton 11", "send Infinario TrackButton -1", "send Infinario TrackButton 10");
        Assert.Equal(new[] { "session start", "Button clicked button name=Combo4" }, Tracked);
    }
}
