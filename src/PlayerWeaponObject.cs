using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one weapon's settings and runtime state; ammo, UI buttons, effects and saved ammo are all
/// driven from here for whichever type W_Type selects.
/// </summary>
public class PlayerWeaponObject : MonoBehaviour {

    private GameManager GM;
    private UIController UIC;
    [HideInInspector]
    public PlayerScript PS;
    [HideInInspector]
    public PlayerWeaponButtonManager PWBM;
    public WS_InventoryItem W_MRT_InventoryButton;   //The Inventory Button of the Weapon (Melee, Ranged or Throwable).
    public int W_ID; //Gets the ID of the Weapon.

    public enum WeaponType { HandToHand, MeleeWeapon, RangedWeapon, ThrowableWeapon}
    public WeaponType W_Type;   //Gets the type of Weapon.
    public int W_DamageAmount;  //Gets the Amount of Damage the Weapon gives.
    public int W_Animation_ID;  //Gets the ID of the Character Damage Laying Animation.
    public bool W_ShowBlood;    //Gets the value for if the weapon shows blood or not.
    public bool W_IsAvailable;  //Gets the boolean value for if the Weapon can be accessed or not.
    public Sprite W_Icon;       //Gets the Sprite/Icon of the Weapon.
    public List<string> TargetTags; //Gets the list of strings of tag which the Weapon will damage when attacks.
    public AudioClip W_SFx;     //Gets the Swing SFx of the Weapon.
    public AudioClip W_Draw_SFx;        //Gets the Draw SFx of the Weapon.
    public AudioClip W_Holster_SFx;     //Gets the Holster SFx of the Weapon.
    public AudioClip W_Reload_SFx;      //Gets the Reload SFx of the Ranged Weapon.
    public AudioClip W_Looped_SFx;      //Gets the Looped SFx of the Weapon.
    public ParticleSystem W_PFx;    //Gets the PFx of the Weapon.
    public ParticleSystem W_Looped_PFx;     //Gets the Looped PFx of the Weapon.
    public Transform Looped_PFx_SpawnPoint;     //Gets the transform of the Looped PFx spawn point.
    private ParticleSystem SpawnedLoopParticle; //Holds the reference of the Spawned Looped Particle.
    public Light SP_PointLight; //Gets the point light of the Special Weapon.
    public bool SP_DimDL;       //Gets the boolean value if the Directional Light should be dimmed or not.
    public AudioSource W_AudioSource;   //Gets the audio source of the weapon.
    public Sprite W_ButtonSprite;   //Gets the sprite of the button.

    [Header("========== HAND COMBAT SETTINGS ==========")]
    public bool HasSpecialAttack;   //Gets the boolean if the weapon has a special attack.
    public WS_InventoryItem W_HH_MR_InventoryButton; //Holds the reference of the Hand to Hand MeleeRanged Inventory Button.
    public WS_InventoryItem W_HH_T_InventoryButton; //Holds the reference of the Hand to Hand Throwable Inventory Button.

    [Header("========== MELEE WEAPON SETTINGS ==========")]
    public int W_MeleeAttackID; //Gets the ID of the Melee Attack Animation.
    public bool hasHealth;      //Gets the boolean value if the weapon has health.

    [Header("========== RANGED WEAPON SETTINGS ==========")]
    public int RW_TotalAmmo;    //Gets the Total Ammo amount the Weapons has.
    public int RW_AmmoSlotsLimit;   //Gets the Ammo Slots Limit.
    public int RW_CurrentAmmo;  //Gets the Current Ammo, which are the loaded Ammo.
    public Transform ProjectileSpawnPoint;  //Gets the transform of the Projectile Spawn Point.
    public Transform ProjectileDirection;   //Gets the transform of the Projectile Direction.
    public GameObject ProjectilePrefab; //Gets the prefab of the Projectile to be thrown.

    [Header("== SPECIAL RANGED WEAPON SETTINGS ==")]
    public bool isSpecialRangedWeapon;  //Gets the boolean value if the weapon is a special ranged weapon.
    public enum RW_SpecialAttack_Type { EnemyVacuum, EnemyExplosion, EnemyGetHitDamage }
    public RW_SpecialAttack_Type RW_SA_Type;    //Gets the type of the special attack the Ranged Weapon can give.
    public bool PlayerCheckDistance;    //Gets the boolean value if the player checks distance or not.
    public bool EnemyHasRecoil; //Gets the boolean value if the Enemy has a Recoil animation when hit.
    public GameObject OnEnemyDeathFx;   //Gets the Enemy's Spawned Death SFX.
    public RW_SpecialAttackManager RW_SAM;  //Holds the reference of the Special Attack Manager.
    public float RW_SA_GetHitSpeed; //Gets the Player's Special Attack GetHit Speed.
    public float RW_SA_DepletionRate;   //Gets the rate of the ammo depletion per second.
    public float RW_SA_ReplenishRate;   //Gets the rate of the ammo replenish per second.

    [Header("========== THROWABLE WEAPON SETTINGS ==========")]
    public int W_ThrowAttackID;     //Gets the ID of the Throw Attack Animation.
    public int TW_TotalAmmo;        //Gets the Total Ammo amount the Weapons has.
    public int TW_AmmoSlotsLimit;   //Gets the Ammo Slots Limit.
    public int TW_CurrentAmmo;      //Gets the Current Ammo, which are the loaded Ammo.
    public Transform ThrowableDirection;    //Gets the transform of the Thrown Weapon Direction.
    public GameObject ThrowablePrefab;  //Gets the prefab of the Thrown Weapon.

    [Header("========== WEAPON PLAYERPREF SETTINGS ==========")]
    public string PlayerPref_ID;    //Gets the Player Pref ID of the Ranged Weapon.
    public bool ResetPlayerPref;    //Gets the boolean to Reset the Player Prefs.
    public bool isPlayerPrefActive; //Check if the Player Pref is active or not.

    private void Awake() {
        // Awake depends on a scene object named exactly "GameManager" with its player and UI
        // controller already assigned; any of them missing throws here.
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        UIC = GM.uicontroller;
        PS = GM.player.GetComponent<PlayerScript>();
        PWBM = UIC.PWBM;

        // The literal string "Null" is the opt-out marker, so a weapon with that ID never reads or
        // writes saved ammo here.
        if(PlayerPref_ID != "Null") {
            if(ResetPlayerPref) {
                // A reset writes 50 total ammo and a full clip but leaves the fields unchanged for
                // this run, and clears the flag so the reset happens only once.
                PlayerPrefs.SetInt("TotalAmmo_" + PlayerPref_ID, 50);
                PlayerPrefs.SetInt("CurrentAmmo_" + PlayerPref_ID, RW_AmmoSlotsLimit);
                ResetPlayerPref = false;
            } else if(isPlayerPrefActive) {
                // When nothing is saved yet, the fallbacks match the reset values: 50 total and a
                // full clip of RW_AmmoSlotsLimit.
                RW_TotalAmmo = PlayerPrefs.GetInt("TotalAmmo_" + PlayerPref_ID, 50);
                RW_CurrentAmmo = PlayerPrefs.GetInt("CurrentAmmo_" + PlayerPref_ID, RW_AmmoSlotsLimit);
            }
        }

        // Only a hand-to-hand weapon sets the special attack button at start; other types leave it
        // as it is.
        if(W_Type == WeaponType.HandToHand) {
            if(HasSpecialAttack) {
                PWBM.HH_SpecialAttack.SetActive(true);
            } else {
                PWBM.HH_SpecialAttack.SetActive(false);
            }
        }

        // Gives the special attack manager its back reference before its Start reads PWO; a
        // manager left without one throws there.
        if(isSpecialRangedWeapon) {
            if(RW_SAM) {
                RW_SAM.PWO = this;
            }
        }
    }

    //This function is used by the Player Scripts to Switch Weapons.
    public void Switch(WS_InventoryItem.HandToHandType _HHType) {
        //Stops the Looped Particle, if any.
        if(SpawnedLoopParticle) {
            // The spawned loop particle is stopped and kept rather than destroyed, so switching
            // back to this weapon replays the same instance.
            SpawnedLoopParticle.Stop();
            if(SP_PointLight) {
                SP_PointLight.enabled = false;
            }
        }

        //CHECK WEAPON TYPE
        if(W_Type == WeaponType.HandToHand) {
            //TURN ON HAND TO HAND UI COMPONENTS
            if(_HHType == WS_InventoryItem.HandToHandType.HH_Throwable) {
                // A hand-to-hand throwable only hides the throwable holder and does not call
                // DisableAllButtons, so the current melee or ranged buttons stay visible.
                PWBM.TW_ButtonHolder.SetActive(false);
            } else {
                PWBM.DisableAllButtons();   //Disable all buttons first.
                PWBM.HH_Button.GetComponent<Image>().sprite = W_ButtonSprite;   //Assign the Button Sprite.
                PWBM.HH_Button.SetActive(true);    //Turn Hand to Hand Button to True.
                //Turns On SpecialAttack Button if the Weapon has a Special Attack, otherwise turn it Off.
                if(HasSpecialAttack) {
                    PWBM.HH_SpecialAttack.SetActive(true);     //Turns On Hand to Hand Special Attack Button.
                } else {
                    PWBM.HH_SpecialAttack.SetActive(false);    //Turns Off Hand to Hand Special Attack Button.
                }
            }
            //Play the holster sfx.
            if(W_Holster_SFx) {
                W_AudioSource.PlayOneShot(W_Holster_SFx);
            }
        } else if(W_Type == WeaponType.MeleeWeapon) {
            //TURN ON MELEE WEAPON UI COMPONENTS
            PWBM.DisableAllButtons();   //Disable all buttons first.
            // Every branch except throwable calls DisableAllButtons first, so only the chosen
            // weapon's buttons show afterwards.
            PWBM.MW_UseButton.GetComponent<Image>().sprite = W_ButtonSprite;   //Assign the Button Sprite.
            PWBM.MW_ButtonHolder.SetActive(true);  //Turn Melee Weapon Button to True.
            //Plays the draw sfx.
            if(W_Draw_SFx) {
                W_AudioSource.PlayOneShot(W_Draw_SFx);
            }
            //Plays the weapon's looped particle.
            if(W_Looped_PFx) {
                if(!SpawnedLoopParticle) {
                    // Spawned at most once and parented to the weapon, so it moves with the weapon
                    // and later switches reuse it.
                    SpawnedLoopParticle = Instantiate(W_Looped_PFx, Looped_PFx_SpawnPoint.position, Looped_PFx_SpawnPoint.rotation, transform);
                }

                SpawnedLoopParticle.Play();
                //Turns on the particle's point light if any.
                if(SP_PointLight) {
                    SP_PointLight.enabled = true;
                }
            }
            //Plays the weapon's looped audio.
            if(W_Looped_SFx) {
                // Sets the clip, loop and play-on-awake, so the looping sound keeps going after
                // later PlayOneShot calls on the same source.
                W_AudioSource.clip = W_Looped_SFx;  //Assign the weapon's looped audio to the audio source.
                W_AudioSource.loop = true;  //Enable the looped audio loop.
                W_AudioSource.playOnAwake = true;   //Enable the play on awake.
                W_AudioSource.Play();   //Plays the weapon's looped audio.
            }
        } else if(W_Type == WeaponType.RangedWeapon) {
            //TURN ON RANGED WEAPON UI COMPONENTS
            PWBM.DisableAllButtons();   //Disable all buttons first.
            PWBM.RW_UseButton.GetComponent<Image>().sprite = W_ButtonSprite;   //Assign the Button Sprite.
            PWBM.RW_ButtonHolder.SetActive(true);  //Turn Ranged Weapon Button to True.
            // Rebuilds the clip UI from the current ammo, so a partly used clip shows as partly
            // empty.
            PWBM.Instantiate_RWAmmoSlots(RW_AmmoSlotsLimit, RW_CurrentAmmo);    //Spawns the amount of RW Ammo Slot in UI
            UpdateTotalAmmoCount(); //Updates the Total Ammo Count.
            //Checks if the weapon is a special weapon.
            if(!isSpecialRangedWeapon) {
                // Special ranged weapons refill themselves over time, so they get neither a reload
                // button nor a reserve counter.
                PWBM.RW_ReloadButton.gameObject.SetActive(true);   //Activate the Reload Button.
                PWBM.RW_AmmoCount.transform.parent.gameObject.SetActive(true);  //Activates the RW Ammo Count Background.
            } else {
                PWBM.RW_ReloadButton.gameObject.SetActive(false);   //Turn off the Reload Button.
                PWBM.RW_AmmoCount.transform.parent.gameObject.SetActive(false);  //Turn off the RW Ammo Count Background.
            }
            //Plays the SFx Draw of the Weapon.
            if(W_Draw_SFx) {
                W_AudioSource.PlayOneShot(W_Draw_SFx);    //Plays the SFx
            }
        } else if(W_Type == WeaponType.ThrowableWeapon) {
            //TURN ON THROWABLE WEAPON UI COMPONENTS
            PWBM.TW_UseButton.GetComponent<Image>().sprite = W_ButtonSprite;   //Assign the Button Sprite.
            PWBM.TW_ButtonHolder.SetActive(true);  //Turn Throwable Weapon Button to True.
            PWBM.Instantiate_TWAmmoSlots(TW_AmmoSlotsLimit, TW_CurrentAmmo);    //Spawns the amount of TW Ammo Slot in UI
        }
    }

    //This function spawns the projectile and apply physics for it to be thrown.
    public void ShootProjectile() {
        // With an empty clip, pressing fire asks the player to reload instead of firing.
        if(RW_CurrentAmmo > 0) {
            GameObject Projectile = Instantiate(ProjectilePrefab, ProjectileSpawnPoint.position, ProjectileDirection.rotation);
            // Fixed launch speed of 20 units per second along the spawn direction; the prefab
            // needs a Rigidbody.
            Projectile.GetComponent<Rigidbody>().velocity = Projectile.transform.forward * 20;

            RW_CurrentAmmo -= 1;    //Subtracts the current ammo.
            PWBM.Deplete_RWAmmoSlot(RW_AmmoSlotsLimit, RW_CurrentAmmo); //Calls the function to update the Ammo Slot UI.

            //Check if the weapon has an SFx to play for throwing.
            if(W_SFx) {
                W_AudioSource.PlayOneShot(W_SFx);
            }
            //Checks if the weapon has a particle to show/spawn.
            if(W_PFx) {
                Instantiate(W_PFx, ProjectileSpawnPoint.position, ProjectileSpawnPoint.rotation);
            }
            //Check if the Player Pref is active or not.
            if(isPlayerPrefActive) {
                // Saves the clip after each shot so ammo spent is kept across sessions.
                PlayerPrefs.SetInt("CurrentAmmo_" + PlayerPref_ID, RW_CurrentAmmo);
            }
        } else {
            PS.W_Reload();
        }
    }

    //This function spawns the projectile and apply physics for it to be thrown. -- With a desired target
    public void ShootProjectile(Transform Target) {
        if(RW_CurrentAmmo > 0) {
            GameObject Projectile = Instantiate(ProjectilePrefab, ProjectileSpawnPoint.position, ProjectileDirection.rotation);
            // Aims 0.5 units above the target's pivot, so the shot heads toward the body instead
            // of the feet.
            Projectile.transform.LookAt(new Vector3(Target.position.x, Target.position.y + 0.5f, Target.position.z));
            Projectile.GetComponent<Rigidbody>().velocity = Projectile.transform.forward * 20;

            RW_CurrentAmmo -= 1;    //Subtracts the current ammo.
            PWBM.Deplete_RWAmmoSlot(RW_AmmoSlotsLimit, RW_CurrentAmmo); //Calls the function to update the Ammo Slot UI.

            //Check if the weapon has an SFx to play for throwing.
            if(W_SFx) {
                W_AudioSource.PlayOneShot(W_SFx);
            }
            //Checks if the weapon has a particle to show/spawn.
            if(W_PFx) {
                Instantiate(W_PFx, ProjectileSpawnPoint.position, ProjectileSpawnPoint.rotation);
            }
            //Check if the Player Pref is active or not.
            if(isPlayerPrefActive) {
                PlayerPrefs.SetInt("CurrentAmmo_" + PlayerPref_ID, RW_CurrentAmmo);
            }
        } else {
            PS.W_Reload();
        }
    }

    //This function is used for reload the weapon.
    public void ReloadWeapon() {
        // Started by name, so StopCoroutine("ReloadWeapon_Delay") can cancel it.
        StartCoroutine("ReloadWeapon_Delay");   //Start the Reload Delay Coroutine.
    }

    //This function starts the reload and waits until the reload animation is done.
    IEnumerator ReloadWeapon_Delay() {
        // Ammo changes only after this delay, which lines up with the reload animation.
        yield return new WaitForSeconds(0.5f);  //Waits until the Reload Animation is Done.

        //Checks if the total ammo is more than 0 and if the current ammo is less than the limit.
        if(RW_TotalAmmo > 0 && RW_CurrentAmmo < RW_AmmoSlotsLimit) {
            //Checks if the total ammo has enough amount of ammo to fill the slots.
            if(RW_TotalAmmo >= RW_AmmoSlotsLimit - RW_CurrentAmmo) {
                //If it does, then we store the rest of the current ammo temporarily.
                int LoadedAmmo = RW_CurrentAmmo;
                RW_CurrentAmmo = RW_AmmoSlotsLimit;
                //We substract the Total Ammo with the current ammo.
                RW_TotalAmmo -= Mathf.Abs(LoadedAmmo - RW_AmmoSlotsLimit);
                UpdateTotalAmmoCount(); //Updates the Total Ammo Count.
            } else {
                //If it doesn't, then we add the total ammo to the current ammo.
                RW_CurrentAmmo += RW_TotalAmmo;
                //We make the total ammo to zero since we already used it to fill the slots.
                RW_TotalAmmo = 0;
                UpdateTotalAmmoCount(); //Updates the Total Ammo Count.
            }

            //Enables the UI Amount Slots according to the Player's Current Ammo.
            PWBM.Instantiate_RWAmmoSlots(RW_AmmoSlotsLimit, RW_CurrentAmmo);
            //Plays the Reload Weapon SFx.
            if(W_Reload_SFx) {
                W_AudioSource.PlayOneShot(W_Reload_SFx);
            }
        }
    }

    //This function updates the Total Ammo Count.
    public void UpdateTotalAmmoCount() {
        //This checks if we have a Player Weapon Button Manager, this is to avoid error when this function is called at the start, since PWBM is invoking it's function.
        if(PWBM) {
            // Shows the reserve in brackets, for example "(16)".
            PWBM.RW_AmmoCount.text = "(" + RW_TotalAmmo + ")";
            //Check if the Player Pref is active or not.
            if(isPlayerPrefActive) {
                // Saves the reserve and the clip together, so the two saved values stay in step.
                PlayerPrefs.SetInt("TotalAmmo_" + PlayerPref_ID, RW_TotalAmmo);
                PlayerPrefs.SetInt("CurrentAmmo_" + PlayerPref_ID, RW_CurrentAmmo);
            }
        }
    }

    //This function increments the ammo amount of a specific weapon.
    public void AmmoIncrement(int WA_ID, int IncrementAmount) {
        //We check first if the selected ID is similar to the weapon's ID and if the weapon is available to use.
        if(WA_ID == W_ID && W_IsAvailable) {
            RW_TotalAmmo += IncrementAmount;    //We increment the weapon's ammo.
            UpdateTotalAmmoCount(); //Updates the Total Ammo Count.
        }
    }

    //This function sets the availability of the weapon.
    public void SetWeaponAvailability(bool isAvailable) {
        //Checks first if the GM is being called.
        if(!PS) {
            GM = GameObject.Find("GameManager").GetComponent<GameManager>();
            PS = GM.player.GetComponent<PlayerScript>();
        }
        W_IsAvailable = isAvailable;    //Pass the New Value.
        // The inventory is rebuilt each time, even when the value doesn't change.
        PS.ReInitializeWeaponsInventory();  //Calls the Player's Inventory Re-Initialize Function.
    }

    //This function is used for special ranged weapons.
    public void SpecialRangedAttack(bool isActive) {
        // With an empty clip neither start nor stop does anything; refilling then depends on the
        // depletion coroutine having started it.
        if(RW_CurrentAmmo > 0) {
            if(isActive) {
                RW_SAM.UseWeapon(true); //Calls the function with a boolean value indicating of we are using it.
                // Stops refilling first so draining and refilling never run together.
                StopCoroutine("SRA_AmmoReplenish"); //We stop the Replenish Coroutine.
                StartCoroutine("SRA_AmmoDepletion"); //We start the Depletion Coroutine.
                //Check if the player should check for distance.
                if(PlayerCheckDistance) {
                    PS.CheckDistance();
                }
            } else {
                RW_SAM.UseWeapon(false); //Calls the function with a boolean value indicating of we're not using it.
                StopCoroutine("SRA_AmmoDepletion"); //We stop the Depletion Coroutine.
                StartCoroutine("SRA_AmmoReplenish"); //We start the Replenish Coroutine.
            }
        }
    }

    //This function depletes the ammo.
    IEnumerator SRA_AmmoDepletion() {
        // One round is used every RW_SA_DepletionRate seconds; 0.25 empties a 10-round clip in 2.5
        // seconds.
        yield return new WaitForSeconds(RW_SA_DepletionRate);
        RW_CurrentAmmo -= 1;    //Subtracts the current ammo.
        PWBM.Deplete_RWAmmoSlot(RW_AmmoSlotsLimit, RW_CurrentAmmo); //Calls the function to update the Ammo Slot UI.

        // Restarts itself by name to keep draining; at zero it turns the effect off and switches
        // to refilling.
        if(RW_CurrentAmmo > 0) {
            StopCoroutine("SRA_AmmoReplenish"); //We stop the Replenish Coroutine.
            StartCoroutine("SRA_AmmoDepletion"); //We start the Depletion Coroutine.
        } else {
            RW_SAM.UseWeapon(false); //Calls the function with a boolean value indicating of we're not using it.
            StopCoroutine("SRA_AmmoDepletion"); //We stop the Depletion Coroutine.
            StartCoroutine("SRA_AmmoReplenish"); //We start the Replenish Coroutine.            
        }
    }

    //This function replenish the ammo.
    IEnumerator SRA_AmmoReplenish() {
        //Checks first if you still need to replenish.
        if(RW_CurrentAmmo < RW_AmmoSlotsLimit) {
            yield return new WaitForSeconds(RW_SA_ReplenishRate);
            RW_CurrentAmmo += 1;    //Add ammo to current ammo.
            // Passes the number of slots still empty, not the number loaded.
            PWBM.Replenish_RWAmmoSlot(RW_AmmoSlotsLimit - RW_CurrentAmmo); //Calls the function to update the Ammo Slot UI.
            StartCoroutine("SRA_AmmoReplenish");    //Looping the Current Coroutine.
        }
        yield return null;
    }

    //This function checks for triggers of other Game Objects.
    private void OnTriggerEnter(Collider col) {
        //Check if it is tagged with what we want.
        if(TargetTags.Contains(col.gameObject.tag)) {
            //Checks if the collider has the Enemy AI component to check if it is an Enemy.
            if(col.gameObject.GetComponent<EnemyAI_Alternate>()) {
                // Touches only count while the player's melee swing is active, so merely brushing
                // an enemy does no damage.
                if(PS.meleeHitting) {
                    ApplyMeleeWeaponDamage(col); //Apply damage to the other Game Object.
                }
            }
            if(col.gameObject.GetComponent<ResourceCollectionItem>()) {
                if(PS.meleeHitting) {
                    col.gameObject.GetComponent<ResourceCollectionItem>().ApplyHitDamage(transform);
                }
            }
        }
    }    

    //This function applies damage to the Enemy when hit by melee weapon.
    private void ApplyMeleeWeaponDamage(Collider col) {
        if(col.gameObject.GetComponent<EnemyAI_Alternate>()) {
            col.gameObject.GetComponent<EnemyAI_Alternate>().SetCanBeHit();
            //Checks if the Game uses the Video Game Mode.
            if(GM.GameVideoMode) {
                // Turning blood off here writes to the field, so blood stays off for this weapon
                // from then on.
                W_ShowBlood = false;    //If it is enabled, then we don't show blood.
            }
            col.gameObject.GetComponent<EnemyAI_Alternate>().GetHit(W_DamageAmount, W_ShowBlood);
            //Play the SFx Damage Hit.
            W_AudioSource.PlayOneShot(W_SFx);
        }
    }

    //This function is called on the PlayerController for the Melee Weapon Swing SFx
    public void MeleeWeaponSwingSFx() {
        W_AudioSource.PlayOneShot(W_SFx);
    }

    //This function throws the the weapon when using a throwable weapon.
    public void ThrowProjectile(float _Distance) {
        //Instantiates the Object first.
        GameObject ThrownWeapon = Instantiate(ThrowablePrefab, ThrowableDirection.position, ThrowableDirection.rotation);

        TW_CurrentAmmo -= 1;    //Subtract one to the Throwable Weapon Current Ammo.
        PWBM.Deplete_TWAmmoSlot(TW_AmmoSlotsLimit, TW_CurrentAmmo); //Update the Throwable Weapon Ammo Slots.

        //Checks if the Weapon is the Thrown Blade.
        if(ThrownWeapon.GetComponent<NinjaBlades>()) {
            ThrownWeapon.GetComponent<Rigidbody>().velocity = ThrownWeapon.transform.forward * 20;
        }

        //Checks if the weapon has an Generic Explosion.
        if(ThrownWeapon.GetComponent<GenericExplosion>()) {
            //We check first if the weapon is not a smoke bomb.
            if(ThrownWeapon.GetComponent<GenericExplosion>().itemType != GenericExplosion.ItemType.SmokeBomb) {
                float ThrowForce;
                // Takes 1.5 units off any distance beyond 1.5 before working out the force; the
                // formula inside sqrt is distance times 9.8 divided by mass 1.
                if(_Distance > 1.5f) {
                    //We get the Projectile Force using the Vt ^2 = v0 ^2 + 2g(x - x0)
                    ThrowForce = Mathf.Sqrt(9.8f * (_Distance - 1.5f) / 1);
                } else {
                    //We get the Projectile Force using the Vt ^ 2 = v0 ^ 2 + 2g(x - x0)
                    ThrowForce = Mathf.Sqrt(9.8f * _Distance / 1);
                }
                // The spawn point is tilted 45 degrees upward only for the impulse and then set
                // back, because it also sets the spawn pose of later throws.
                ThrowableDirection.localRotation = Quaternion.Euler(-45, 0, 0);
                ThrownWeapon.GetComponent<Rigidbody>().AddForce(ThrowableDirection.forward * ThrowForce, ForceMode.Impulse);
                ThrowableDirection.localRotation = Quaternion.Euler(0, 0, 0);
            }
        }
    }
}
