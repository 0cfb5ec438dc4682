using UnityEngine;

/// <summary>
/// The NPC's vision, on its trigger child "EnemyVision": while the player is inside, it casts a
/// line from the NPC's eyes to the player and, when the line reaches him, the NPC detects him.
/// </summary>
public class PlayerDetected : MonoBehaviour
{
    public bool castLine;

    EnemyAI_Alternate eai;
    Transform player;
    RaycastHit hit;

    void Awake()
    {
        eai = transform.parent.GetComponent<EnemyAI_Alternate>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            player = col.transform;
            castLine = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            castLine = false;
        }
    }

    void FixedUpdate()
    {
        if (castLine)
        {
            Vector3 eyes = eai.transform.position + Vector3.up * 1.6f;

            if (Physics.Raycast(eyes, player.position + Vector3.up - eyes, out hit) && hit.collider.CompareTag("Player"))
            {
                eai.PlayerDetected();
            }
        }
    }
}
