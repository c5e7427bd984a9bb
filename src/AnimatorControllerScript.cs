/*
 * Turns fighter actions into Animator parameter writes. Awake caches one hash per AnimatorParams
 * name, in enum order, so every later call must come after Awake. The private helpers index that
 * list by the enum's integer value. Most actions first write Walk as 0, the value the fighter uses
 * for standing still, before setting their own trigger or integer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AnimatorControllerScript : MonoBehaviour
{
    /// <summary>
    /// Member order matters: each value's position indexes _animParamHashList.
    /// </summary>
    private enum AnimatorParams
    {
        Begin, Attack, Walk, Damage, Knockdown, Victory, AttackAction, DamageAction, End
    }

    Animator _anim;
    List<int> _animParamHashList = new List<int>();

    void Awake()
    {
        _anim = GetComponent<Animator>();
        string[] paramNames = Enum.GetNames(typeof(AnimatorParams));
        foreach (string paramName in paramNames)
        {
            // Hashes the member names themselves, so the Animator's parameters must be named
            // exactly Begin, Attack, Walk and so on.
            _animParamHashList.Add(Animator.StringToHash(paramName));
        }
    }

    void SetInt(AnimatorParams param, int value)
    {
        // The cast picks the cached hash: Damage is 3, so it reads the fourth entry.
        _anim.SetInteger(_animParamHashList[(int)param], value);
    }

    void SetTrigger(AnimatorParams param)
    {
        _anim.SetTrigger(_animParamHashList[(int)param]);
    }

    public void Begin()
    {
        // Begin is set to 1, CommonWalk sets 2 and ToFight sets 0; the animator must use the same
        // numbers.
        SetInt(AnimatorParams.Begin, 1);
    }

    public void CommonWalk()
    {
        SetInt(AnimatorParams.Begin, 2);
    }

    public void ToFight()
    {
        SetInt(AnimatorParams.Begin, 0);
    }

    public void Attack(int attackType)
    {
        Walk(0);
        SetTrigger(AnimatorParams.AttackAction);
        SetInt(AnimatorParams.Attack, attackType);
    }

    public void TakeDamage(int damageType)
    {
        Walk(0);
        SetTrigger(AnimatorParams.DamageAction);
        SetInt(AnimatorParams.Damage, damageType);
    }

    public void Walk(int walkType)
    {
        SetInt(AnimatorParams.Walk, walkType);
    }

    public void Fall(int knockdownType)
    {
        Walk(0);
        SetInt(AnimatorParams.Knockdown, knockdownType);
    }

    public void GetUp()
    {
        SetInt(AnimatorParams.Knockdown, 0);
    }

    public void Victory()
    {
        Walk(0);
        SetTrigger(AnimatorParams.Victory);
    }

    public void EndIdle()
    {
        // EndState, RotationBlend and EndRotation are not enum members, so they are passed as
        // strings and hashed on each call.
        _anim.SetTrigger("EndState");
        Walk(0);
        SetInt(AnimatorParams.End, 1);
    }

    public void EndWalk()
    {
        Walk(0);
        SetInt(AnimatorParams.End, 2);
    }

    public void EndRotation(bool enable)
    {
        _anim.SetBool("RotationBlend", enable);
    }

    public void SetRotation(float rotation)
    {
        _anim.SetFloat("EndRotation", rotation);
    }
}
