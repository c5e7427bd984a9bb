using UnityEngine;

/// <summary>
/// EnemyController manages behaviour of the enemy
/// </summary>
public class EnemyController : BaseFighterBehaviour
{
    //is enemy is too near and should walk back
    bool _tooNear;
    /// <summary>
    /// Set by AttackCycle when the delay expires and cleared by PerformAttack, so there is at most
    /// one attack per delay period.
    /// </summary>
    bool _canAttack;

    [SerializeField]
    float _attackDelay = 2f; //delay between attacks
    float _delayTimer;

    protected override void Awake()
    {
        base.Awake();
        // Set before Start, where the base class looks up the opponent by this tag.
        EnemyTag = "PlayerBody";
        Fighter.Init(false);
        _delayTimer = _attackDelay;
    }

    //When player is close
    void OnCollisionEnter(Collision coll) {

        if (!coll.collider.CompareTag(EnemyTag))
            return;
        _tooNear = true;
    }

    private void OnCollisionExit(Collision coll)
    {
        if (!coll.collider.CompareTag(EnemyTag))
            return;
        // Stops the backward walk as soon as physical contact ends.
        Fighter.StopWalk();
        _tooNear = false;
    }

    protected override void Update()
    {
        base.Update();
        if (FightControllerScript.Instance.IsEnd)
            return;
        if (IsKnockdown)
            return;
        // The timer runs even while the enemy is walking, so an attack can fire as soon as it gets
        // near.
        AttackCycle();
        //if is too near then walk backward
        if (_tooNear)
        {
            // Backing off takes priority over attacking while the bodies touch.
            Fighter.Walk(Directions.Backward);
        }
        //if not near then walk forward to enemy
        else if (!IsEnemyNear)
        {
            Fighter.Walk(Directions.Forward);
        }
        else if (_canAttack && !EnemyScript.IsKnockdown)
        {
            PerformAttack();
        }
    }

    //count time to use next attack
    //and allow to attack if timer is ready
    void AttackCycle()
    {
        if (_canAttack)
            return;

        _delayTimer -= Time.deltaTime;

        if (_delayTimer <= 0)
        {
            _canAttack = true;
            _delayTimer = _attackDelay;
        }
    }

    //make some attack to player
    void PerformAttack()
    {
        //random attack
        Fighter.Attack((AttackTypes)Random.Range(0, System.Enum.GetNames(typeof(AttackTypes)).Length));
        // Cleared even if Fighter.Attack refused because of the current state, so that attack is
        // lost until the next delay.
        _canAttack = false;
    }

    //overriden to stop when enemy is near (when fighter is damaged)
    public override void OnEnemyNear(bool isNear)
    {
        base.OnEnemyNear(isNear);
        //stop walk when I'm taking some damage
        if (isNear)
        {
            // Uses StopWalk, which only acts from the Walk state.
            Fighter.StopWalk();   
        }
    }
}
