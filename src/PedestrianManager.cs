using System;
using UnityEngine;

/// <summary>
/// Holds the pedestrians' pool and their path: the nodes in walking order, the last leading back
/// to the first. The player's view (enemyInSight) calls Shoot when it reaches a node.
/// </summary>
public class PedestrianManager : MonoBehaviour
{
    public GameObject[] pedestrians;
    public GameObject[] nodes;

    // Puts a free pedestrian at the node and sends it on to the next one
    public void Shoot(GameObject node)
    {
        foreach (GameObject p in pedestrians)
        {
            if (!p.activeSelf)
            {
                PedestrianBehaviour pb = p.GetComponent<PedestrianBehaviour>();
                p.transform.position = node.transform.position;
                pb.ParentNode = node;
                pb.currentTargetNode = NextNode(node);
                p.SetActive(true);
                return;
            }
        }
    }

    public GameObject NextNode(GameObject node)
    {
        return nodes[(Array.IndexOf(nodes, node) + 1) % nodes.Length];
    }
}
