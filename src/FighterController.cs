using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// Main controller of the fighter's actions.
/// This class is common for the player and the enemy fighters.
/// </summary>
public class FighterController : MonoBehaviour
{

    //general and common state for the fighter
    public enum FighterStates { Begin, Idle, Walk, Attack, Damage, Knockdown, Victory, EndWalk }

    /// <summary>
    /// A hit knocks the fighter down when a uniform roll exceeds this, about 5% of hits.
    /// </summary>
    const float BaseStamina = 0.95f; //chance to not knockdown on hit
    public FighterStates State { get; private set; } //the current state of the fighter

    public delegate void EventContainer();
    public bool IsPlayer { get; private set; } //is this a player or an enemy

    public event EventContainer AttackEvent; //event call when attack animation started
    public event EventContainer EndAttackEvent; //event when attack animation finished
    //Used to adjust spawn position of blood splash on player, during attacking enemy
    public Transform SplashPlaceholder;

    AnimatorControllerScript _anim; //animator controller reference
    BaseFighterBehaviour _behaviourScript; //reference to behaviour script (player or controller)

    // Is the fighter rotating to the scene center after end of round
    bool _isRotate;
    //chance to not fall on hit
    float Stamina { get { return BaseStamina; } }

    //Placeholder at the corner of the ring to walk to
    //when round is ended
    PlaceholderScript _destPlaceholder;

    private void Awake()
    {
        _anim = GetComponent<AnimatorControllerScript>();
        _behaviourScript = GetComponent<BaseFighterBehaviour>();
    }

    private void Start()
    {
        Begin();
    }

    public void Init(bool player)
    {
        IsPlayer = player;
        // Init runs in Awake, then Start's Begin overwrites this with Begin until the fight
        // starts.
        State = FighterStates.Idle;
        // Body tags must match the EnemyTag strings the behaviours use for their opponent.
        tag = player ? "PlayerBody" : "EnemyBody";
    }

    //Fighter intro animation.
    //used in the very beginning of the application call.
    void Begin()
    {
        _anim.Begin();
        State = FighterStates.Begin;
    }

    //move fighter to the scene center
    //from the ring beginning (very distant position
    //not visible to user)
    public void GoToCenter()
    {
        _anim.CommonWalk();
    }

    //On start fight event
    public void StartFight()
    {
        _anim.ToFight();
        State = FighterStates.Idle;
    }

    //make some preparations before start the fight
    public void PrepareToFight()
    {
        _anim.ToFight();
    }

    //walk to determinate side
    public void Walk(Directions dir)
    {
        // Walking is refused during attack, damage, knockdown, victory and the end walk.
        if (State != FighterStates.Idle && State != FighterStates.Walk)
            return;

        // The animator uses 0 for standing, so directions are shifted up by one.
        _anim.Walk((int)dir + 1);
        State = FighterStates.Walk;
    }

    //call when walk is stoped
    public void StopWalk()
    {
        // Only animation stops; State stays Walk so walking or attacking can resume at once.
        if (State != FighterStates.Walk)
            return;
        _anim.Walk(0);
    }

    //perform attack
    public void Attack(AttackTypes attackType)
    {
        if (State != FighterStates.Walk && State != FighterStates.Idle)
            return;

        // Fist colliders are enabled by AttackEvent and disabled only by EndAttackEvent, so
        // OnAttackEnds must be called from the animation.
        _anim.Attack((int)attackType);
        State = FighterStates.Attack;

        //call attack event
        if (AttackEvent != null)
            AttackEvent();
        Invoke("AttackSound", 0.2f);
    }

    void AttackSound()
    {
        if (SoundManager.Instance)
            SoundManager.Instance.PlaySound(SoundManager.SoundName.Breath1);
    }

    //call at the end of attack animation
    public void OnAttackEnds()
    {
        if (State != FighterStates.Attack)
            return;
        State = FighterStates.Idle;

        if (EndAttackEvent != null)
            EndAttackEvent();       
    }

    //on hit from the enemy
    public void TakeDamage(BodyParts bodyPart)
    {
        // Guards against repeat hits while a damage or fall animation plays, or after victory.
        if (State == FighterStates.Damage ||
            State == FighterStates.Knockdown ||
            State == FighterStates.Victory)
            return;
        //a hit cuts an attack short, and its end event never comes, so the attack ends here
        OnAttackEnds();
        if (SoundManager.Instance)
            SoundManager.Instance.PlaySound(SoundManager.SoundName.Hit);
        //vibrate on player hit
        if (IsPlayer)
        {
            Handheld.Vibrate();
        }
        //random probability of the fall
        float rnd = UnityEngine.Random.Range(0f, 1f);
        //if I lost my stamina the fall
        if (rnd > Stamina && !_behaviourScript.EnemyScript.IsKnockdown)
        {
            // A knockdown scores 4 for the opponent; jaw and head hits score 2, chest hits 1.
            FightControllerScript.Instance.AddScores(!IsPlayer, 4);
            OnKnockdown();
            return;
        }
        //play hit damage animation
        _anim.TakeDamage((int)bodyPart);
        State = FighterStates.Damage;

        //add some scores to the rivals
        SoundManager.SoundName sName;
        if (bodyPart == BodyParts.Jaw)
        {
            FightControllerScript.Instance.AddScores(!IsPlayer, 2);
            sName = SoundManager.SoundName.DamageJaw;
            SpawnSplashes();
        }
        else if(bodyPart == BodyParts.ChestLeft || bodyPart == BodyParts.ChestRight)
        {
            FightControllerScript.Instance.AddScores(!IsPlayer, 1);
            sName = SoundManager.SoundName.DamageChest;
        }
        else
        {
            FightControllerScript.Instance.AddScores(!IsPlayer, 2);
            sName = SoundManager.SoundName.DamageHead;
            SpawnSplashes();
        }
        if (SoundManager.Instance)
            SoundManager.Instance.PlaySound(sName);
    }

    void SpawnSplashes()
    {
        var splash = Instantiate(UIControllerScript.Instance.SplashPrefab);
        splash.transform.SetParent(SplashPlaceholder, false);
        // Each splash is destroyed after one second, so repeated hits do not accumulate.
        Destroy(splash, 1);
    }

    //call at the end of the damage animation
    public void OnDamageEnds()
    {
        if (State != FighterStates.Damage)
            return;
        State = FighterStates.Idle;
    }

    //On player or enemy falls due to cumulative damages
    public void OnKnockdown()
    {
        if (State == FighterStates.Knockdown ||
            State == FighterStates.Victory)
            return;
        // The upper bound is exclusive, so fallType is 1 or 2, matching the two fall sounds.
        int fallType = UnityEngine.Random.Range(1, 3);
        _anim.Fall(fallType);
        State = FighterStates.Knockdown;
        // The fight controller is told two seconds later, after the fall animation has started.
        Invoke("Knockdown", 2f);
        CamsControllerScript.Instance.OnKnockdown(IsPlayer);
        if (fallType == 1)
        {
            if (SoundManager.Instance)
                SoundManager.Instance.PlaySound(SoundManager.SoundName.Fall);
        }
        else
        {
            if (SoundManager.Instance)
                SoundManager.Instance.PlaySound(SoundManager.SoundName.FallBack);
        }
    }

    //called when fight counts user is kondown
    void Knockdown()
    {
        FightControllerScript.Instance.OnKnockdown();
    }

    //getup from the knockdown
    public void Getup()
    {
        if (State != FighterStates.Knockdown)
            return;

        _anim.GetUp();
        if (SoundManager.Instance)
            SoundManager.Instance.PlaySound(SoundManager.SoundName.Getup);
    }

    //call at the end of the getup animation
    public void OnGetUp()
    {
        State = FighterStates.Idle;
        FightControllerScript.Instance.OnGetup();
    }

    //call when the fight is won
    public void OnVictory()
    {
        _anim.Victory();
        State = FighterStates.Victory;
        CamsControllerScript.Instance.OnVictory(IsPlayer);
        // Slows the whole game for the victory shot; Time.timeScale also slows Invoke delays and
        // deltaTime everywhere.
        Time.timeScale = 0.3f;
        if (IsPlayer)
        {
            StatisticManager.OnWin();
        }
    }

    //call when round is end, but new round
    //may restart 
    public void OnRoundEnd()
    {
        _anim.EndIdle();
        Invoke("RotateToDestination", 3f);
    }


    //Enable rotation blend animation
    void RotateToDestination()
    {
        _isRotate = true;
        _anim.EndRotation(true);
        // Requires SetDestination before this runs three seconds after OnRoundEnd, or
        // _destPlaceholder is null.
        Quaternion endRot = Quaternion.LookRotation(_destPlaceholder.transform.position - transform.position);
        transform.DORotateQuaternion(endRot, 1.5f).OnComplete(GoToCorner);
    }

    /// <summary>
    /// On each update pass the current rotation to the animator while rotating
    /// </summary>
    private void Update()
    {
        if (!_isRotate)
            return;
        // The animator blends its turn animation from the live Y angle while the tween rotates the
        // transform.
        _anim.SetRotation(transform.rotation.eulerAngles.y);
    }

    //Walk to the placeholders to cold end of the round
    void GoToCorner()
    {
        _anim.EndRotation(false);
        State = FighterStates.EndWalk;
        _anim.EndWalk();
    }

    //after corner reach
    //start rotate to scene center
    public void OnCornerReached(int id)
    {
        // Corner triggers are ignored unless this fighter is on its end walk and has a
        // destination.
        if (State != FighterStates.EndWalk || !_destPlaceholder)
            return;
        if (id != _destPlaceholder.PlaceholderId)
            return;
        _anim.EndIdle();
        // Turns to face the world origin, which is treated as the ring centre.
        Quaternion endRot = Quaternion.LookRotation(Vector3.zero - transform.position);
        transform.DORotateQuaternion(endRot, 1);
    }

    //setup destination point when round is endes
    public void SetDestination(PlaceholderScript ph)
    {
        _destPlaceholder = ph;
    }
}
