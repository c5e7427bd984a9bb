using UnityEngine;

/// <summary>
/// Base class of the player and the enemy controllers
/// </summary>
public class BaseFighterBehaviour : MonoBehaviour
{

    //Reference to the fighter controller on this gameobject
    public FighterController Fighter { get; protected set; }
    //Reference to the transform component on this gameobject
    protected Transform Trns;
    //the tag of the enemy body
    public string EnemyTag { get; protected set; }

    //Transform of the enemy object
    protected Transform EnemyTransform;
    //Reference to the enemy controller
    public BaseFighterBehaviour EnemyScript;
    //is enemy close
    protected bool IsEnemyNear;
    //is the fighter knockdown
    public bool IsKnockdown
    {
        get {
            // Knockdown is read live from the fighter state, so it needs no separate reset.
            return Fighter.State == FighterController.FighterStates.Knockdown;
        }
    }

    protected virtual void Awake()
    {
        Trns = transform;
        Fighter = GetComponent<FighterController>();
    }

    protected virtual void Start()
    {
        // Requires exactly one object with EnemyTag in the scene by Start; subclasses set EnemyTag
        // in Awake so it is ready here.
        var enemy = GameObject.FindGameObjectWithTag(EnemyTag);
        EnemyTransform = enemy.transform;
        EnemyScript = enemy.GetComponent<BaseFighterBehaviour>();

        // Registration happens in Start, after every Awake, so the fight controller sees both
        // fighters fully initialised.
        FightControllerScript.Instance.AddFighter(this);
    }

    protected virtual void Update()
    {
        //if the fighter is knockdown or we walk to the corner then 
        //don't make any call here
        if (IsKnockdown ||
            Fighter.State == FighterController.FighterStates.EndWalk)
            return;

        //turn face on enemy
        Trns.LookAt(EnemyTransform);
        //rotate only on Y axis
        Trns.eulerAngles = new Vector3(0, Trns.eulerAngles.y, 0);
    }

    //call when the enemy is near or not
    public virtual void OnEnemyNear(bool isNear)
    {
        
        // Updated before the check below so the enemy walk and attack logic sees it even when the
        // fight has already started.
        IsEnemyNear = isNear;
        //if we in not in fight right now and fighter is in the begin state
        if (Fighter.State == FighterController.FighterStates.Begin &&
            !FightControllerScript.Instance.IsFight)
        {
            //make preparation for the fight
            Fighter.PrepareToFight();
            //if fight is not starting yet from here
            if (!FightControllerScript.Instance.StartFightInvoked)
            {
                UIControllerScript.Instance.EnableEnvironment();
                CamsControllerScript.Instance.EnableCam(CameraName.ThirdPersonCam);
                // The flag is set before the delayed call so the second fighter's proximity
                // trigger does not schedule a second start.
                FightControllerScript.Instance.StartFightInvoked = true;
                // The two-second delay gives the camera switch and intro time before the fight
                // begins.
                Invoke("StartFight", 2f);
            }
        }
    }

    //call when the fighter reach the corner
    public virtual void OnCornerReached(int id)
    {
        Fighter.OnCornerReached(id);
    }

    void StartFight()
    {
        FightControllerScript.Instance.StartFight();
    }
}
