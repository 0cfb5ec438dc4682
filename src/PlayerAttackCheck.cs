using UnityEngine;

/// <summary>
/// A melee weapon mesh of the older weapon list (PlayerScript.MeleeWeaponMeshes), under the player.
/// Its trigger collider hurts an enemy it touches while the player's swing is on.
/// </summary>
public class PlayerAttackCheck : MonoBehaviour
{
    public bool isAvailable;
    public Sprite weaponSprite;
    public int damage;

    private PlayerScript ps;

    void Awake()
    {
        ps = transform.root.GetComponent<PlayerScript>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (ps.meleeHitting && col.GetComponent<EnemyAI_Alternate>())
        {
            col.GetComponent<EnemyAI_Alternate>().GetHit(damage);
        }
    }
}
