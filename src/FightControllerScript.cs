using UnityEngine;

/// <summary>
/// Runs the fight: its start, the round clock, the scores, the knockdown count and the result
/// </summary>
public class FightControllerScript : MonoBehaviour
{
    public static FightControllerScript Instance;

    public float RoundTime = 60; //seconds of fighting in a round
    public int RoundsCount = 3; //rounds in a fight
    public float RestTime = 20; //seconds between rounds
    //corners of the ring: [0] the player's, [1] the enemy's
    public PlaceholderScript[] Corners;

    public bool IsFight { get; private set; } //the fight has started
    public bool IsEnd { get; private set; } //the round or the fight is over
    public bool StartFightInvoked { get; set; } //the fight start is on its way

    BaseFighterBehaviour _player;
    BaseFighterBehaviour _enemy;
    float _roundTimer; //seconds left in the round
    int _playerKnockdowns;
    int _enemyKnockdowns;

    void Awake()
    {
        Instance = this;
    }

    public void AddFighter(BaseFighterBehaviour fighter)
    {
        if (fighter.Fighter.IsPlayer)
            _player = fighter;
        else
            _enemy = fighter;
    }

    //start the fight or the next round
    public void StartFight()
    {
        IsFight = true;
        IsEnd = false;
        _roundTimer = RoundTime;
        _player.Fighter.StartFight();
        _enemy.Fighter.StartFight();
        if (PlayerData.RoundNumber == 1 && InfinarioManagerScript.Instance)
            InfinarioManagerScript.Instance.OnFightStarted();
    }

    //the round clock runs while both fighters are up
    void Update()
    {
        if (!IsFight || IsEnd || _player.IsKnockdown || _enemy.IsKnockdown)
            return;
        _roundTimer -= Time.deltaTime;
        if (_roundTimer <= 0)
            EndRound();
    }

    void EndRound()
    {
        IsEnd = true;
        //after the last round the points decide
        if (PlayerData.RoundNumber >= RoundsCount)
        {
            EndFight(PlayerData.PlayerScore > PlayerData.EnemyScore);
            return;
        }
        PlayerData.RoundNumber++;
        _player.Fighter.SetDestination(Corners[0]);
        _player.Fighter.OnRoundEnd();
        _enemy.Fighter.SetDestination(Corners[1]);
        _enemy.Fighter.OnRoundEnd();
        Invoke("StartFight", RestTime);
    }

    public void AddScores(bool player, int scores)
    {
        if (player)
            PlayerData.PlayerScore += scores;
        else
            PlayerData.EnemyScore += scores;
    }

    //count the fallen fighter, two seconds after the fall
    public void OnKnockdown()
    {
        bool playerDown = _player.IsKnockdown;
        int knockdowns = playerDown ? ++_playerKnockdowns : ++_enemyKnockdowns;
        //the third knockdown is a knockout
        if (knockdowns < 3)
            (playerDown ? _player : _enemy).Fighter.Getup();
        else
            EndFight(!playerDown);
    }

    //at the end of the getup animation the fight goes on
    public void OnGetup()
    {
        CamsControllerScript.Instance.EnableCam(CameraName.ThirdPersonCam);
    }

    void EndFight(bool playerWon)
    {
        IsEnd = true;
        (playerWon ? _player : _enemy).Fighter.OnVictory();
        if (InfinarioManagerScript.Instance)
            InfinarioManagerScript.Instance.OnFightEnd(playerWon);
        PlayerData.ResetFightStats();
    }
}
