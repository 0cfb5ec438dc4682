using System;
using System.Collections.Generic;
using UnityEngine;

/* The Hit_Check script is attached to the RightForeArm of our Enemy NPC.
 * The Hit Check script is also attached to other weapon our NPC is wearing.
 * Please note this script manages both:
 * Punching: If our NPC is equipped with punch
 * Hitting with Weapon: If our NPC is equipped with Weapon
 */

public class HitCheck : MonoBehaviour
{
    public enum AttackType
    {
        Hand2Hand,
        MeleeWeapon
    }

    public AttackType Attack_Type;
    public float Weapon_ReHit_Time;
    public float Weapon_Attack_Range;
    public string[] MeleeWeapon_Animation;
    public bool hasWeapon = false;
    public EnemyAI_Alternate eai;
    public List<string> HitObjectTags;

    /* Assign the damage our NPC is capable of doing */
    public int damage;
    private Damage dmg;

    void Start()
    {
    }

    /// <summary>
    /// Damage lands only while eai.hitting is true, and it is cleared after one hit, so each swing
    /// hits once. The hit must match the NPC's current attack type. The target must have a
    /// vTopDownController.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        // Let NPC collider hit a player
        if (HitObjectTags.Contains(col.gameObject.tag) && eai && eai.hitting && col.GetComponent<Invector.CharacterController.vTopDownController>().currentHealth > 0)
        {
            if (eai.Current_Attack_Type == EnemyAI_Alternate.ATTACK_TYPE.HandToHand)
            {
                if (Attack_Type == AttackType.Hand2Hand)
                {
                    col.GetComponent<Invector.CharacterController.vTopDownController>().CustomDamage(damage);
                    eai.hitting = false;
                }
            }
            else if (eai.Current_Attack_Type == EnemyAI_Alternate.ATTACK_TYPE.MeleeWeapon)
            {
                if (Attack_Type == AttackType.MeleeWeapon)
                {
                    col.GetComponent<Invector.CharacterController.vTopDownController>().CustomDamage(damage);
                    eai.hitting = false;
                }
            }

        }
    }

    /// <summary>
    /// Turns the NPC back toward the player, with the height kept level, once the target leaves the
    /// trigger.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        // After punching, the NPC turns to face the player again
        if (HitObjectTags.Contains(col.gameObject.tag) && eai)
        {
            eai.transform.LookAt(new Vector3(eai.gameManager.player.transform.position.x,
                eai.transform.position.y, eai.gameManager.player.transform.position.z));
        }
    }
}
