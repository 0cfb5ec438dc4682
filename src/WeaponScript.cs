using UnityEngine;
using Invector.CharacterController;

/// <summary>
/// An NPC's gun: each shot hurts the player, as HitCheck does.
/// </summary>
public class WeaponScript : MonoBehaviour
{
    public bool hasWeapon = false;
    public int damage;
    public float fireInterval = 1f;

    public void Shoot()
    {
        vTopDownController player = GameObject.Find("GameManager").GetComponent<GameManager>().player.GetComponent<vTopDownController>();

        if (player.currentHealth > 0)
        {
            player.CustomDamage(damage);
        }
    }
}
