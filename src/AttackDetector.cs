using UnityEngine;

/// <summary>
/// This script is added to the body parts of fighters
/// </summary>
public class AttackDetector : MonoBehaviour
{
    //Body part to which this detector is attached to
    public BodyParts BodyPart;
    FighterController _fighter;

    private void Awake()
    {
        // Searches up the hierarchy because detectors sit on body-part children of the fighter.
        _fighter = GetComponentInParent<FighterController>();
    }

    void OnTriggerEnter(Collider coll)
    {
        // A player body part only reacts to enemy fists and an enemy body part only to player
        // fists, so a fighter never hits itself.
        if (_fighter.IsPlayer)
        {
            if (!coll.CompareTag("Enemy"))
                return;
            _fighter.TakeDamage(BodyPart);
        }
        else
        {
            if (!coll.CompareTag("Player"))
                return;
            _fighter.TakeDamage(BodyPart);
        }
    }
}
