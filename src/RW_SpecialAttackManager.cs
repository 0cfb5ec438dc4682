using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the area effect of a special ranged weapon: the trigger's size, particles, sound, and the
/// enemies caught in it.
/// </summary>
public class RW_SpecialAttackManager : MonoBehaviour {

    [HideInInspector]
    public PlayerWeaponObject PWO;   
    public Transform SpecialFx_Holder;  //Gets the Special FX Holder which will hold the Special FX and determines the distance and scale of it.
    private Vector3 TempSFxHolder_Scale;    //Gets the temporary SFX Holder to store the initial scale.
    public List<ParticleSystem> SFxHolder_Particles;    //Gets the list of particles in the SFX Holder Map.
    public List<GameObject> ObjectsToEnableDisable; //Gets the list of gameobjects to enable/disable.
    
    public List<string> TriggerTags;    //Gets the list of Tags to be applied in the Special Attack Hitcheck.
    public List<EnemyAI_Alternate> EnemiesInRange;  //Gets the list of EnemyAIs that are already damage/affected by the special attack.
    public AudioSource LoopedAudioSource;   //Gets the looped audio source of the Object

    // Start is called before the first frame update
    void Start() {
        // Saves the full-size scale, which the grow and shrink lerps use as their target.
        TempSFxHolder_Scale = SpecialFx_Holder.localScale;  //Stores the initial scale of the SFX Holder.
        //Checks first if the special ranged weapon is an enemy vacuum.
        if(PWO.RW_SA_Type == PlayerWeaponObject.RW_SpecialAttack_Type.EnemyVacuum ||
            PWO.RW_SA_Type == PlayerWeaponObject.RW_SpecialAttack_Type.EnemyExplosion) {
            // Vacuum and explosion start at zero scale, so the effect shows nothing until
            // UseWeapon(true).
            SpecialFx_Holder.localScale = Vector3.zero; //Sets the SFX Holder scale to zero, making the weapon not active/used at any time.
        }

        //Checks for all the particles in the SFX Holder.
        foreach(ParticleSystem Par in SpecialFx_Holder.gameObject.GetComponentsInChildren<ParticleSystem>()) {
            // Appends to the serialized list, so entries already set in the inspector remain and
            // can repeat.
            SFxHolder_Particles.Add(Par);
        }
    }

    //This function turns the Special Ranged Weapon on and off.
    public void UseWeapon(bool isUsing) {
        //We check first if the weapon is an enemy vacuum.
        if(PWO.RW_SA_Type == PlayerWeaponObject.RW_SpecialAttack_Type.EnemyVacuum) {
            //We check if we are using the weapon or not.
            if(isUsing) {
                // This loop runs to completion within one frame, so the scale jumps; the
                // assignment after it sets the final size.
                for(float i = 0; i < 1 && isUsing; i += Time.unscaledDeltaTime) {
                    SpecialFx_Holder.localScale = Vector3.Lerp(Vector3.zero, TempSFxHolder_Scale, i / 1);
                }
                SpecialFx_Holder.localScale = TempSFxHolder_Scale;
                //Play the Particles.
                for(int i = 0; i < SFxHolder_Particles.Count; i++) {
                    SFxHolder_Particles[i].Play();
                }
                StopCoroutine("DisableObjects");
                StartCoroutine("EnableObjects");
                //Play the audio.
                LoopedAudioSource.Play();
            } else {
                for(float i = 0; i < 1 && !isUsing; i += Time.unscaledDeltaTime) {
                    SpecialFx_Holder.localScale = Vector3.Lerp(TempSFxHolder_Scale, Vector3.zero, i / 1);
                }
                SpecialFx_Holder.localScale = Vector3.zero;
                //Stop the Particles.
                for(int i = 0; i < SFxHolder_Particles.Count; i++) {
                    SFxHolder_Particles[i].Stop();
                }
                //Resets the Spawn Hit Count to zero, and reset the enemies that are affected
                for(int i = 0; i < EnemiesInRange.Count; i++) {
                    // Every affected enemy is released before the list is cleared, so none stays
                    // held by the effect.
                    EnemiesInRange[i].RW_PlayerSpecialAttackHit(false, PWO);
                }
                EnemiesInRange.Clear();
                StopCoroutine("EnableObjects");
                StartCoroutine("DisableObjects");
                //Stop the audio.
                LoopedAudioSource.Stop();
            }
        } else if(PWO.RW_SA_Type == PlayerWeaponObject.RW_SpecialAttack_Type.EnemyExplosion) {
            //We check if we are using the weapon or not.
            if(isUsing) {
                for(float i = 0; i < 1 && isUsing; i += Time.unscaledDeltaTime) {
                    SpecialFx_Holder.localScale = Vector3.Lerp(Vector3.zero, TempSFxHolder_Scale, i / 1);
                }
                SpecialFx_Holder.localScale = TempSFxHolder_Scale;
                //Play the Particles.
                for(int i = 0; i < SFxHolder_Particles.Count; i++) {
                    SFxHolder_Particles[i].Play();
                }
                StopCoroutine("DisableObjects");
                StartCoroutine("EnableObjects");
                //Play the audio.
                LoopedAudioSource.Play();
            } else {
                for(float i = 0; i < 1 && !isUsing; i += Time.unscaledDeltaTime) {
                    SpecialFx_Holder.localScale = Vector3.Lerp(TempSFxHolder_Scale, Vector3.zero, i / 1);
                }
                SpecialFx_Holder.localScale = Vector3.zero;
                //Stop the Particles.
                for(int i = 0; i < SFxHolder_Particles.Count; i++) {
                    SFxHolder_Particles[i].Stop();
                }
                //Resets the Spawn Hit Count to zero, and reset the enemies that are affected
                for(int i = 0; i < EnemiesInRange.Count; i++) {
                    EnemiesInRange[i].RW_PlayerSpecialAttackHit(false, PWO);
                }
                EnemiesInRange.Clear();
                StopCoroutine("EnableObjects");
                StartCoroutine("DisableObjects");
                //Stop the audio.
                LoopedAudioSource.Stop();
            }
        } else if(PWO.RW_SA_Type == PlayerWeaponObject.RW_SpecialAttack_Type.EnemyGetHitDamage) {
            if(isUsing) {
                // The get-hit-damage type turns on only when the clip is full.
                if(PWO.RW_CurrentAmmo >= PWO.RW_AmmoSlotsLimit) {
                    StopCoroutine("DisableObjects");
                    StartCoroutine("EnableObjects");
                }
            } else {
                StopCoroutine("EnableObjects");
                StartCoroutine("DisableObjects");
            }
        }
    }

    //This function enables the special weapon trigger and other needed game objects.
    IEnumerator EnableObjects() {
        // Fires half a second after the request; the opposite coroutine is stopped first so a
        // quick toggle doesn't leave the objects in the wrong state.
        yield return new WaitForSeconds(0.5f);
        //Check first if the Special weapon is enemy vacuum or enemy explosion;
        if(PWO.RW_SA_Type == PlayerWeaponObject.RW_SpecialAttack_Type.EnemyVacuum ||
           PWO.RW_SA_Type == PlayerWeaponObject.RW_SpecialAttack_Type.EnemyExplosion) {
            // Only vacuum and explosion use this object's own trigger collider.
            GetComponent<Collider>().enabled = true;
        }
        //Setting the Game Objects.
        if(ObjectsToEnableDisable.Count > 0) {
            for(int i = 0; i < ObjectsToEnableDisable.Count; i++) {
                ObjectsToEnableDisable[i].SetActive(true);
            }
        }
    }

    //This function disables the special weapon trigger and other needed game objects.
    IEnumerator DisableObjects() {
        yield return new WaitForSeconds(0.5f);
        //Check first if the Special weapon is enemy vacuum or enemy explosion;
        if(PWO.RW_SA_Type == PlayerWeaponObject.RW_SpecialAttack_Type.EnemyVacuum ||
           PWO.RW_SA_Type == PlayerWeaponObject.RW_SpecialAttack_Type.EnemyExplosion) {
            GetComponent<Collider>().enabled = false;
        }
        //Setting the Game Objects.
        if(ObjectsToEnableDisable.Count > 0) {
            for(int i = 0; i < ObjectsToEnableDisable.Count; i++) {
                ObjectsToEnableDisable[i].SetActive(false);
            }
        }
    }

    //This function checks for gameobjects that enters the trigger.
    private void OnTriggerEnter(Collider col) {
        if(TriggerTags.Contains(col.gameObject.tag)) {    //Checks if the collided object is a trigger for the special attack.
            if(col.gameObject.GetComponent<EnemyAI_Alternate>()) {  //Checks first if the collided object is an enemy.
                if(!col.gameObject.GetComponent<EnemyAI_Alternate>().isDead) {  //Checks if the Enemy is dead or not.
                    // Each living enemy is hit only once while it stays in range; dead enemies are
                    // skipped.
                    if(!EnemiesInRange.Contains(col.gameObject.GetComponent<EnemyAI_Alternate>())) {    //Checks if the enemy is not yet damaged/affected.
                        EnemiesInRange.Add(col.gameObject.GetComponent<EnemyAI_Alternate>());   //Adds the enemy to the Damage List.
                        col.gameObject.GetComponent<EnemyAI_Alternate>().RW_PlayerSpecialAttackHit(true, PWO);   //Damage the Enemy.
                    }
                }
            }
        }
    }


    //This function checks for gameobjects that exit the trigger.
    private void OnTriggerExit(Collider col) {
        if(TriggerTags.Contains(col.gameObject.tag)) {    //Checks if the collided object is a trigger for the special attack.
            if(col.gameObject.GetComponent<EnemyAI_Alternate>()) {  //Checks first if the collided object is an enemy.
                if(EnemiesInRange.Contains(col.gameObject.GetComponent<EnemyAI_Alternate>())) {    //Checks if the enemy is already damaged/affected.
                    // Releases enemies leaving the area, so each one can be hit again when it
                    // comes back in.
                    EnemiesInRange.Remove(col.gameObject.GetComponent<EnemyAI_Alternate>());   //Remves the enemy to the Damage List.
                    col.gameObject.GetComponent<EnemyAI_Alternate>().RW_PlayerSpecialAttackHit(false, PWO);   //Releases the Enemy from the special attack.
                }
            }
        }
    }
}
