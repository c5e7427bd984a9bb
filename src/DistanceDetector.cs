using UnityEngine;

/// <summary>
/// This components is added to the player and enemy fighters.
/// Triggers when enemy near.
/// </summary>
public class DistanceDetector : MonoBehaviour
{
    BaseFighterBehaviour _fighter;

    private void Awake()
    {
        // The detector is a child trigger volume, so the behaviour is found on a parent.
        _fighter = GetComponentInParent<BaseFighterBehaviour>();
    }

    private void OnTriggerEnter(Collider coll)
    {
        // The enemy tag is checked first; a placeholder collision only reports a corner.
        if (coll.CompareTag(_fighter.EnemyTag))
        {
            _fighter.OnEnemyNear(true);
        }
        else if (coll.CompareTag("Placeholder"))
        {
            // Assumes every object tagged Placeholder carries a PlaceholderScript.
            _fighter.OnCornerReached(coll.GetComponent<PlaceholderScript>().PlaceholderId);
        }
    }

    private void OnTriggerExit(Collider coll)
    {
        // Only leaving the enemy clears nearness; leaving a corner is ignored.
        if (!coll.CompareTag(_fighter.EnemyTag))
            return;
        _fighter.OnEnemyNear(false);
    }
}
