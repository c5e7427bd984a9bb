using UnityEngine;

/// <summary>
/// The fight's user interface: joystick, attack buttons and environment
/// </summary>
public class UIControllerScript : MonoBehaviour
{
    public delegate void AttackContainer(AttackTypes attackType);
    public event AttackContainer AttackEvent; //an attack button is pressed

    public static UIControllerScript Instance;

    //blood splash spawned on the hit fighter
    public GameObject SplashPrefab;
    public Joystick MovementJoystick;
    //ring surroundings, shown when the fight is about to start
    public GameObject Environment;

    void Awake()
    {
        Instance = this;
    }

    public void EnableEnvironment()
    {
        Environment.SetActive(true);
    }

    //called by the attack buttons
    public void OnAttackButton(int attackType)
    {
        if (InfinarioManagerScript.Instance)
            InfinarioManagerScript.Instance.TrackButton(attackType);
        if (AttackEvent != null)
            AttackEvent((AttackTypes)attackType);
    }
}
