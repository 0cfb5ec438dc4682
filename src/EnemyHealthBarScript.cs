/*
 * Shrinks a bar along x to match its grandparent HealthManager's health against the value read at
 * Start, and keeps it facing the main camera; once its cached health drops to zero or below, it
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthBarScript : MonoBehaviour
{
    public GameObject mainCam;
    public int maxHealth;
    public int health;
    public Transform myTransform;
    public HealthManager hm;

    public Vector3 healthBarScale;
    void Start()
    {
        myTransform = GetComponent<Transform>();
        hm = transform.parent.transform.parent.GetComponent<HealthManager>();

        maxHealth = hm.health;
        health = hm.health;

        mainCam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    void FixedUpdate()
    {
        if (health > 0)
        {
            health = hm.health;

            // The float cast prevents integer division: 30 of 120 gives an x scale of 0.25 rather
            // than 0.
            healthBarScale = new Vector3((float)health / maxHealth, 1f, 1f);
            
            myTransform.localScale = healthBarScale;
            myTransform.LookAt(mainCam.transform);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
