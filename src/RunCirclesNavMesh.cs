using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// While enabled, walks the NPC's agent round a circle about where it started, point by point.
/// </summary>
public class RunCirclesNavMesh : MonoBehaviour
{
    public float radius = 5f;
    public float speed = 1f;

    NavMeshAgent nma;
    Vector3 point;
    Vector3 centre;
    float angle;

    void Awake()
    {
        nma = GetComponent<NavMeshAgent>();
        centre = transform.position;
        point = centre;
    }

    // Enabling again (EnemyAI_Alternate.IdleWatch) sets the walk going again
    void OnEnable()
    {
        nma.speed = speed;
    }

    void Update()
    {
        // Next of eight points on the circle once the agent has reached the last one
        if (nma.enabled && Vector3.Distance(transform.position, point) <= nma.stoppingDistance + 0.5f)
        {
            angle += 45f;
            point = centre + new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), 0f, Mathf.Sin(angle * Mathf.Deg2Rad)) * radius;
            nma.SetDestination(point);
        }
    }
}
