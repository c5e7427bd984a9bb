/*
 * Keeps the fist's collider off except between the fighter's attack start and end events, and tags
 * it Player or Enemy so the opponent's hit detectors can tell whose fist struck.
 */
using UnityEngine;

/// <summary>
/// This class attached to parts of the fist
/// </summary>
public class FistScript : MonoBehaviour
{
    FighterController _fighter;
    Collider _coll;

    private void Awake()
    {
        _fighter = GetComponentInParent<FighterController>();
        _coll = GetComponent<Collider>();
        _coll.enabled = false;
    }

    private void Start()
    {
        tag = _fighter.IsPlayer ? "Player" : "Enemy";
        _fighter.AttackEvent += OnAttack;
        _fighter.EndAttackEvent += OnEndAttack;
    }

    void OnAttack()
    {
        _coll.enabled = true;
    }

    void OnEndAttack()
    {
        _coll.enabled = false;
    }
}
