using UnityEngine;

/// <summary>
/// A thrown explosive: after fuseTime it hurts the enemies in the player's sight list within
/// radius. A smoke bomb hurts none.
/// </summary>
public class GenericExplosion : MonoBehaviour
{
    public enum ItemType { Grenade, SmokeBomb }
    public ItemType itemType;
    public int damage;
    public float radius = 5f;
    public float fuseTime = 2f;

    void Start()
    {
        Invoke("Explode", fuseTime);
    }

    void Explode()
    {
        if (itemType != ItemType.SmokeBomb)
        {
            PlayerScript ps = GameObject.Find("GameManager").GetComponent<GameManager>().PS;
            // A copy, as a killing hit may change the list.
            foreach (GameObject enemy in ps.enemiesInSight.ToArray())
            {
                EnemyAI_Alternate eai = enemy.GetComponent<EnemyAI_Alternate>();
                if (!eai.isDead && Vector3.Distance(enemy.transform.position, transform.position) <= radius)
                {
                    eai.GetHit(damage);
                }
            }
        }
        Destroy(gameObject);
    }
}
