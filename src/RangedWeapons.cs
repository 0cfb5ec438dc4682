using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The NPC's guns, gathered by EnemyAI_Alternate.InitializeWeapons. The NPC stops at its
/// NavMeshAgent's stopping distance and fires from there.
/// </summary>
public class RangedWeapons : MonoBehaviour
{
    public List<WeaponScript> AvailableRangedWeapons;
    public bool isFiring;

    WeaponScript currentWeapon;
    EnemyAI_Alternate eai;

    void Awake()
    {
        eai = GetComponent<EnemyAI_Alternate>();
    }

    // Shows the first available gun
    public void EquipRangedWeapon()
    {
        currentWeapon = AvailableRangedWeapons[0];
        currentWeapon.gameObject.SetActive(true);
    }

    public void FireButton()
    {
        StopCoroutine("Firing");
        StartCoroutine("Firing");
    }

    // One shot each fire interval while firing and the NPC lives and still sees the player.
    // Clearing isFiring at the end lets EnemyAI_Alternate start firing again later.
    IEnumerator Firing()
    {
        while (isFiring && !eai.isDead && eai.playerDetected)
        {
            currentWeapon.Shoot();
            yield return new WaitForSeconds(currentWeapon.fireInterval);
        }

        isFiring = false;
    }
}
