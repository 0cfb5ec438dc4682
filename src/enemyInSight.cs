/*
 * A sight trigger that wakes enemies, keeps playerscript.enemiesInSight up to date and recycles
 * pedestrians. Enemy colliders that enter get their animation, navigation, AI and physics
 * components switched on; if alive and not yet listed, they are added to the list. On exit they
 * are removed from the list and put back to sleep unless they have detected the player. Enemies
 * carrying RunCirclesNavMesh are never toggled. PedestrianNode entries go to the
 * PedestrianManager, and Pedestrians that leave are deactivated and unlinked from their nodes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.ThirdPerson;

public class enemyInSight : MonoBehaviour
{
    public PlayerScript playerscript;
    private PedestrianManager pm;

	void Start ()
    {
        pm = GameObject.Find("PedestrianManager").GetComponent<PedestrianManager>();
    }
	
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Enemy"))
        {
            if (!col.GetComponent<RunCirclesNavMesh>())
            {
                col.GetComponent<Animator>().enabled = true;
                col.GetComponent<NavMeshAgent>().enabled = true;
                col.GetComponent<ThirdPersonCharacter>().enabled = true;
                col.GetComponent<AICharacterControl>().enabled = true;
                col.GetComponent<EnemyAI_Alternate>().enabled = true;
                // Turning kinematic off hands the body back to physics; on exit it is made
                // kinematic again so idle enemies are not moved by physics.
                col.GetComponent<Rigidbody>().isKinematic = false;
            }

            // The Contains check keeps each enemy in the list only once, and dead enemies are
            // woken but never listed.
            if (!playerscript.enemiesInSight.Contains(col.gameObject) && 
                !col.gameObject.GetComponent<EnemyAI_Alternate>().isDead)
            { 
                playerscript.enemiesInSight.Add(col.gameObject);
            }
        }

        if (col.CompareTag("PedestrianNode"))
        {
            // shoot into new target node
            pm.Shoot(col.gameObject);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Enemy"))
        {
            if (!col.GetComponent<EnemyAI_Alternate>().playerDetected && !col.GetComponent<RunCirclesNavMesh>())
            {
                col.GetComponent<Animator>().enabled = false;
                col.GetComponent<NavMeshAgent>().enabled = false;
                col.GetComponent<ThirdPersonCharacter>().enabled = false;
                col.GetComponent<AICharacterControl>().enabled = false;
                col.GetComponent<EnemyAI_Alternate>().enabled = false;
                col.GetComponent<Rigidbody>().isKinematic = true;
            }

            if (playerscript.enemiesInSight.Contains(col.gameObject))
                playerscript.enemiesInSight.Remove(col.gameObject);
        }

        if (col.gameObject.CompareTag("Pedestrian"))
        {
            // The pedestrian is deactivated before its node links are cleared; GetComponent still
            // finds components on an inactive object.
            col.gameObject.SetActive(false);
            col.gameObject.GetComponent<PedestrianBehaviour>().ParentNode = null;
            col.gameObject.GetComponent<PedestrianBehaviour>().currentTargetNode = null;
        }
    }
}
