/*
 * Destroys an object named exactly Van when it enters this trigger, then disables its own collider
 * so later entries do nothing.
 */
using UnityEngine;

public class DestroyObjectCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
    // Collision condition
	void OnTriggerEnter (Collider col) 
    {
        if(col.gameObject.name == "Van")
        {
            Destroy(col.gameObject);
            gameObject.GetComponent<Collider>().enabled = false;
        }
    }
}
