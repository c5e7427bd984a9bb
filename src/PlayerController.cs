using UnityEngine;

/// <summary>
/// PlayerController manages behaviour of the player as user.
/// </summary>
public class PlayerController : BaseFighterBehaviour
{
    protected override void Awake()
    {
        base.Awake();
        // Set before base.Start, which finds the opponent by this tag.
        EnemyTag = "EnemyBody";
        Fighter.Init(true);
    }

    protected override void Start()
    {
        base.Start();
        UIControllerScript.Instance.MovementJoystick.Player = this;
        UIControllerScript.Instance.AttackEvent += OnAttack;    
    }

    //on joystick user release his finger
    public void OnJoystickReleased()
    {
        // Input is ignored while either fighter is down.
        if (IsKnockdown || EnemyScript.IsKnockdown)
            return;
        Fighter.StopWalk();
    }

    //walk to
    //delta - determinate direction of moving
    public void OnJoystickMoved(Vector3 delta)
    {
        if (IsKnockdown || EnemyScript.IsKnockdown)
            return;

        float x = delta.x;
        float z = delta.y;

        // A centred stick, as on release, sends no walk command.
        if (x == 0 && z == 0)
            return;

        //if move is horizontal
        if (Mathf.Abs(x) > Mathf.Abs(z))
        {
            Fighter.Walk(x > 0 ? Directions.Right : Directions.Left);
        }
        //if vertical walk
        else
        {
            Fighter.Walk(z > 0 ? Directions.Forward : Directions.Backward);
        }
    }

    //attack on button click
    void OnAttack(AttackTypes attackType)
    {
        if (IsKnockdown || EnemyScript.IsKnockdown)
            return;
        Fighter.Attack(attackType);
    }
}
