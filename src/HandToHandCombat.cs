using UnityEngine;

/*
 * HandToHandCombat script holds the settings for punching:
 * The attack range of the enemy
 * The attack speed of the enemy
 */

public class HandToHandCombat : MonoBehaviour
{
    public float Hand2Hand_AttackRange;
    /// <summary>
    /// Used both as the delay between punches and as the NavMeshAgent chase speed.
    /// </summary>
    public float Hand2Hand_Attack_Speed = 3f;
}
