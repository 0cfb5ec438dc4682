using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A pedestrian walking from node to node along the PedestrianManager's path.
/// </summary>
public class PedestrianBehaviour : MonoBehaviour
{
    public GameObject ParentNode;
    public GameObject currentTargetNode;

    NavMeshAgent nma;
    PedestrianManager pm;

    void Start()
    {
        nma = GetComponent<NavMeshAgent>();
        pm = GameObject.Find("PedestrianManager").GetComponent<PedestrianManager>();
    }

    void Update()
    {
        // On reaching its target node it heads for the next one
        if (Vector3.Distance(transform.position, currentTargetNode.transform.position) < 1f)
        {
            ParentNode = currentTargetNode;
            currentTargetNode = pm.NextNode(currentTargetNode);
        }

        nma.SetDestination(currentTargetNode.transform.position);
    }
}
