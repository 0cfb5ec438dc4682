using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The NPC's melee weapons, gathered by EnemyAI_Alternate.InitializeWeapons from its right forearm.
/// </summary>
public class MeleeWeapons : MonoBehaviour
{
    public List<HitCheck> AvailableMeleeWeapon;
    public HitCheck Current_Equipped_Weapon;

    // Shows the first available weapon and makes the agent stop at its attack range
    public void EquipMeleeWeapon()
    {
        Current_Equipped_Weapon = AvailableMeleeWeapon[0];
        Current_Equipped_Weapon.gameObject.SetActive(true);
        GetComponent<NavMeshAgent>().stoppingDistance = Current_Equipped_Weapon.Weapon_Attack_Range;
    }
}
