/*
 * Runs one player weapon. Fire casts a hitscan ray and damages colliders tagged Enemy whose tag is
 * also listed in enemyTags. ThrowBladeAttack spawns a projectile and launches it. Both spend
 * roundLeft and write the new count to a UI text reached through the GameManager that Start finds
 * by name, so neither method can work before Start has run.
 */
using System.Collections.Generic;
using UnityEngine;
using Invector.CharacterController;

public class PlayerWeaponScript : MonoBehaviour
{
    public List<string> enemyTags;
    public int damage;
    public AudioClip fireSound;
    public int maxRounds;
    public int roundLeft;
    public GameObject muzzleFlash;
    public GameObject hitMark;
    public GameObject projectileWeapon_prefab;
    public Transform fireRaycastOrigin;
    public int ThrowAnim_ID;
    public int WeaponShootAnim_ID;
    public Sprite weaponSprite;

    [HideInInspector]
    public bool isAvailable;

    private GameManager gm;
    private AudioSource audiosource;
    private RaycastHit hit;

    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        audiosource = GetComponent<AudioSource>();
    }

    public void Fire()
    {
        if (roundLeft > 0)
        {
            audiosource.PlayOneShot(fireSound);
            muzzleFlash.SetActive(true);

            // No distance or layer mask is given, so whichever collider is nearest along forward
            // at any range is the one tested.
            if (Physics.Raycast(fireRaycastOrigin.position, fireRaycastOrigin.forward, out hit))
            {
                // Compares tag against enemyTag
                if (enemyTags.Contains(hit.collider.tag))
                {
                    // If we are hitting an enemy
                    if (hit.collider.CompareTag("Enemy"))
                    {
                        // GetComponent looks on the hit collider's own object, so
                        // EnemyAI_Alternate must sit there and not on a parent.
                        EnemyAI_Alternate e = hit.collider.gameObject.GetComponent<EnemyAI_Alternate>();
                        e.GetHit(damage, true);
                    }
					else if (hit.collider.CompareTag("Pedestrian"))
					{
					}
					else if(hit.collider.CompareTag("NPC"))
                	{
					}
                }

                else if (hit.collider.isTrigger == false)
                {
                }
            }
            roundLeft--;
        }
        else
        {
            // Firing with no rounds only clamps the count; no sound plays and no ray is cast.
            roundLeft = 0;
        }
        // The ammo text is refreshed on every call, whether a shot happened or not.
        gm.uicontroller.gunAmmo_Count_UI.text = roundLeft.ToString();
    }
    public void ThrowBladeAttack(float distance)
    {
        GameObject instantiatedProjectile = Instantiate(projectileWeapon_prefab, fireRaycastOrigin.transform.position, fireRaycastOrigin.transform.rotation);

        // Blades get a fixed 20 units per second along the spawn forward instead of a ballistic
        // arc.
        if (instantiatedProjectile.GetComponent<NinjaBlades>())
            instantiatedProjectile.GetComponent<Rigidbody>().velocity = instantiatedProjectile.transform.forward * 20;

        // use this to cast trajectory rotation along spawned Explosions
        if (instantiatedProjectile.GetComponent<GenericExplosion>() && instantiatedProjectile.GetComponent<GenericExplosion>().itemType != GenericExplosion.ItemType.SmokeBomb)
        {
            // v = sqrt(9.8·(distance−1.5)) is the speed that covers distance−1.5 on flat ground at
            // 45°; for example, distance 11.5 gives sqrt(98) ≈ 9.9. As an impulse it yields that
            // speed only for a body of mass 1. A distance below 1.5 makes the root NaN.
            float v = Mathf.Sqrt(9.8f * (distance-1.5f) / 1);
            // The origin is tilted 45° up only to borrow its forward vector, then reset below so
            // Fire's ray still aims straight ahead.
            fireRaycastOrigin.localRotation = Quaternion.Euler(-45, 0, 0);
            instantiatedProjectile.GetComponent<Rigidbody>().AddForce(fireRaycastOrigin.forward * v, ForceMode.Impulse);
            fireRaycastOrigin.localRotation = Quaternion.Euler(0, 0, 0);
        }
        // Throws draw from the same roundLeft as Fire, but they report to the throw counter in the
        // UI.
        roundLeft--;
        gm.uicontroller.throw_Count_UI.text = roundLeft.ToString();
    }
}
