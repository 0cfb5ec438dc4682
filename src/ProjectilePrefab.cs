using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lives for DestroyTime seconds unless an enemy or obstacle destroys it sooner.
/// </summary>
public class ProjectilePrefab : MonoBehaviour {

    public float DestroyTime;   //Gets the destroy time of the projectile.

    private void Start() {
        StartCoroutine("DestroyProjectile");    //Starts the Destroy projectile coroutine.
    }

    //This function destroy the projectile object after a certain amount of time.
    IEnumerator DestroyProjectile() {
        yield return new WaitForSeconds(DestroyTime);   //We wait for the destroy time.
        Destroy(gameObject);    //We destroy the object.
    }

    //This function checks for the colliders of the projectile.
    private void OnTriggerEnter(Collider col) {
        //We check first if the projectile hits an Enemy.
        if(col.CompareTag("Enemy") && col.GetComponent<EnemyAI_Alternate>()) {
            //Get the Enemy Script.
            EnemyAI_Alternate EnemyAI = col.GetComponent<EnemyAI_Alternate>();
            //We access all variable needed to get some data.
            GameManager GM = EnemyAI.gameManager;
            PlayerScript PS = GM.player.GetComponent<PlayerScript>();
            // Damage comes from the weapon the player has equipped now, not the one that fired, so
            // switching weapons mid-flight changes the damage.
            int _AmountToRemove = PS.PlayerWeapons[PS.CurrentEquippedWeapon].W_DamageAmount;
            bool _ShowBlood = PS.PlayerWeapons[PS.CurrentEquippedWeapon].W_ShowBlood;
            //We apply the Get Hit Function and pass the variables we accessed earlier.
            EnemyAI.GetHit(_AmountToRemove, _ShowBlood);
            //We destroy the projectile.
            Destroy(gameObject);
        }

        //We check now if the collider we hit is an obstacle.
        if(col.gameObject.layer == 14) {
            //We destroy the projectile.
            Destroy(gameObject);
        }
    }
}
