using UnityEngine;

/// <summary>
/// A thrown blade; its thrower sets the Rigidbody's velocity. Its trigger collider hurts the first
/// enemy it meets, then the blade is gone; a blade that meets none is gone after lifeTime.
/// </summary>
public class NinjaBlades : MonoBehaviour
{
    public int damage;
    public float lifeTime = 3f;

    void Start()
    {
        Invoke("Remove", lifeTime);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.GetComponent<EnemyAI_Alternate>())
        {
            col.GetComponent<EnemyAI_Alternate>().GetHit(damage);
            Remove();
        }
    }

    void Remove()
    {
        Destroy(gameObject);
    }
}
