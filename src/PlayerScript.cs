using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Invector.CharacterController;

public class PlayerScript : MonoBehaviour
{

    public vTopDownController vtdc;

    public PlayerAttackCheck currentMeleeWeapon;

    public PlayerWeaponScript currentRangedWeapon;

    public PlayerWeaponScript currentThrowWeapon;

    public SpecialAttackZoneScript saz;

    public bool isGunEquipped;

    public bool isFiring;

    public bool meleeHitting;

    public bool isAttacking;

    public GameObject Attack_Button;

    public GameObject SpecialAttack_Button;

    public GameObject CrouchButton;

    public GameObject switchMelee;

    public GameObject FireGun_Butt;

    public GameObject MeleeAttack_Butt;

    public GameObject ThrowAttack_Butt;

    public PlayerAttackCheck[] MeleeWeaponMeshes;

    public PlayerWeaponScript[] RangedWeaponMeshes;

    public PlayerWeaponScript[] ThrowWeaponPrefabs;

    public int currentMeleeIndex;

    public int currentRangedWeaponsIndex;

    public int currentThrowWeaponIndex;

    public List<GameObject> enemiesInSight;

    public GameObject currentFireTarget;

    public float closestDistance = 100f;

    private AudioSource audioSource;

    private Animator animator;

    public bool inDynamicAction;

    public GameObject swim_lineRenderer;

    private UIController uicontroller;

    private GameManager gm;

    private PlayerWeaponButtonManager PWBM;

    private Transform _transform;

    [HeaderAttribute("========== NEW WEAPON SYSTEM ==========")]
    //WEAPON SYSTEM
    public List<PlayerWeaponObject> PlayerWeapons;
    public int CurrentEquippedWeapon;
    public int CurrentEquippedThrowableWeapon;
    public bool CanShoot;

    private float swimAnimatorValue;

    private void OnEnable()
    {
        // The reset is delayed by 0.5 s, likely so other components have started first. Only a
        // weapon at index above 0 is re-equipped, so a slot-0 weapon is never switched on here.
        Invoke("ResetPlayerWeaponSystem", 0.5f);
    }

    private void ResetPlayerWeaponSystem()
    {
        if (CurrentEquippedWeapon>0)
        {
            // The HandToHand type is None, so a Fists entry passed here starts no switch coroutine
            // in WS_SwitchInventoryWeapon.
            WS_SwitchInventoryWeapon(CurrentEquippedWeapon, PlayerWeapons[CurrentEquippedWeapon].W_Type, WS_InventoryItem.HandToHandType.None);
        }
    }

    // Use this for initialization
    void Start()
    {
        vtdc = GetComponent<vTopDownController>();
        audioSource = GetComponent<AudioSource>();
        animator = GetComponent<Animator>();
        uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        _transform = transform;
        Cursor.visible = true;

        PWBM = uicontroller.PWBM;
    }

    private void FixedUpdate()
    {

        // If the player is dead while a live special-attack target exists, the target plays
        // "Alert" again on every physics step.
        if (saz.currentTarget && vtdc.currentHealth <= 0f && saz.currentTarget.GetComponent<HealthManager>().health > 0)
        {
            saz.currentTarget.GetComponent<Animator>().CrossFade("Alert", 0.07f);
        }

        // While firing, the target is picked again every FixedUpdate, so aim follows the nearest
        // enemy as enemies move.
        if (isFiring == true)
        {
            CheckDistance();
        }
    }

    //Display next available weapon on the list when more than one weapon is available.
    public void NextRangedWeapon()
    {
        //if weapon inventory is not full..
        if (currentRangedWeaponsIndex < RangedWeaponMeshes.Length)
        {
            //Index of weapon inventory is +1.
            currentRangedWeaponsIndex += 1;
            //if a weapon is available at the want inventory slot then go ahead.
            if (RangedWeaponMeshes[currentRangedWeaponsIndex - 1].isAvailable)
            {
                //Check if the currently equipped weapon is same as the weapon to be equipped, if not then ready to equip new weapon.
                if (currentRangedWeapon != RangedWeaponMeshes[currentRangedWeaponsIndex - 1] || currentRangedWeapon == null)
                {
                    ////Deactivate all weapons in the list.
                    foreach (PlayerWeaponScript RW in RangedWeaponMeshes)
                    {
                        RW.gameObject.SetActive(false);
                    }
                    //check if the player is currently carrying a melee weapon.
                    if (currentMeleeWeapon)
                    {
                        //switch from melee to gun mode. (melee weapon is deactivated)
                        currentMeleeWeapon.gameObject.SetActive(false);
                        MeleeAttack_Butt.SetActive(false);
                        Attack_Button.SetActive(true);
                        //Resetting indexes.
                        currentMeleeIndex = 0;
                        currentMeleeWeapon = null;
                        //Setting UI details for melee weapon section to null.
                        uicontroller.Detail_Section[0].sprite = uicontroller.noWeaponImage;
                    }
                    //Activate weapon at the available index of weapon inventory.
                    RangedWeaponMeshes[currentRangedWeaponsIndex - 1].gameObject.SetActive(true);
                    //Resetting or updating the current weapon to the next in inventory.
                    currentRangedWeapon = RangedWeaponMeshes[currentRangedWeaponsIndex - 1];
                    //Enable firing button.
                    FireGun_Butt.GetComponent<Button>().interactable = true;
                    //Setting ammo count and weapon icon UI details.
                    uicontroller.gunAmmo_Count_UI.text = RangedWeaponMeshes[currentRangedWeaponsIndex - 1].roundLeft.ToString();
                    uicontroller.Detail_Section[1].sprite = currentRangedWeapon.weaponSprite;
                }
                //Repeat the weapon loop if there is no weapon found els go to the else part of IF-ELSE loop.
            }
            else { NextRangedWeapon(); }
        }
        else
        {
            //deactivate all the available weapon models.
            foreach (PlayerWeaponScript RW in RangedWeaponMeshes)
            {
                RW.gameObject.SetActive(false);
            }
            //Activate Melee Attack button if no melee weapon is equipped.
            if (!currentMeleeWeapon)
            {
                Attack_Button.SetActive(true);
            }
            //Changing ranged button interactebility to false.
            FireGun_Butt.GetComponent<Button>().interactable = false;
            currentRangedWeapon = null;
            currentRangedWeaponsIndex = 0;
            //Setting UI details for ranged weapon section.
            uicontroller.gunAmmo_Count_UI.text = "0";
            uicontroller.Detail_Section[1].sprite = uicontroller.noWeaponImage;
        }
    }

    //Display next available weapon on the list when more than one weapon is available.
    public void NextMeleeWeapon()
    {
        //if weapon inventory is not full..
        if (currentMeleeIndex < MeleeWeaponMeshes.Length)
        {
            //Index of weapon inventory is +1.
            currentMeleeIndex += 1;
            //if a weapon is available at the want inventory slot then go ahead.
            if (MeleeWeaponMeshes[currentMeleeIndex - 1].isAvailable)
            {
                //Check if the currently equipped weapon is same as the weapon to be equipped, if not then ready to equip new weapon.
                if (currentMeleeWeapon != MeleeWeaponMeshes[currentMeleeIndex - 1] || currentMeleeWeapon == null)
                {
                    ////Deactivate all weapons in the list.
                    foreach (PlayerAttackCheck MW in MeleeWeaponMeshes)
                    {
                        MW.gameObject.SetActive(false);
                    }
                    //Deactivate attack button'
                    Attack_Button.SetActive(false);
                    //check if the player is currently carrying a ranged weapon.
                    if (currentRangedWeapon)
                    {
                        //switch from gun to melee mode. (ranged weapon is deactivated)
                        currentRangedWeapon.gameObject.SetActive(false);
                        FireGun_Butt.GetComponent<Button>().interactable = false;
                        //Resetting indexes
                        currentRangedWeapon = null;
                        currentRangedWeaponsIndex = 0;
                        //Setting UI details for gun weapon section to null.
                        uicontroller.gunAmmo_Count_UI.text = "0";
                        uicontroller.Detail_Section[1].sprite = uicontroller.noWeaponImage;
                    }
                    //Activate weapon at the available index of weapon inventory.
                    MeleeWeaponMeshes[currentMeleeIndex - 1].gameObject.SetActive(true);
                    MeleeAttack_Butt.SetActive(true);
                    //Resetting or updating the current weapon to the next in inventory.
                    currentMeleeWeapon = MeleeWeaponMeshes[currentMeleeIndex - 1];
                    //Setting UI details for melee weapon section. 
                    uicontroller.Detail_Section[0].sprite = currentMeleeWeapon.weaponSprite;
                }
                //Repeat the weapon loop if there is no weapon found els go to the else part of IF-ELSE loop.
            }
            else { NextMeleeWeapon(); }
        }
        else
        {
            //deactivate all the available weapon models then reset to fist.
            foreach (PlayerAttackCheck MW in MeleeWeaponMeshes)
            {
                MW.gameObject.SetActive(false);
            }
            Attack_Button.SetActive(true);
            MeleeAttack_Butt.SetActive(false);
            currentMeleeWeapon = null;
            currentMeleeIndex = 0;
            //Setting UI details for melee weapon section.
            uicontroller.Detail_Section[0].sprite = uicontroller.noWeaponImage;
        }
    }

    //Display next available weapon on the list when more than one weapon is available.
    public void NextThrowableWeapon()
    {
        //if weapon inventory is not full..
        if (currentThrowWeaponIndex < ThrowWeaponPrefabs.Length)
        {
            //Index of weapon inventory is +1.
            currentThrowWeaponIndex += 1;
            //if a weapon is available at the want inventory slot then go ahead.
            if (ThrowWeaponPrefabs[currentThrowWeaponIndex - 1].isAvailable)
            {
                //Check if the currently equipped weapon is same as the weapon to be equipped, if not then ready to equip new weapon.
                if (currentThrowWeapon != ThrowWeaponPrefabs[currentThrowWeaponIndex - 1] || currentThrowWeapon == null)
                {
                    ////Deactivate all weapons in the list.
                    foreach (PlayerWeaponScript TW in ThrowWeaponPrefabs)
                    {
                        TW.gameObject.SetActive(false);
                    }
                    //Activate weapon at the available index of weapon inventory.
                    ThrowWeaponPrefabs[currentThrowWeaponIndex - 1].gameObject.SetActive(true);
                    //Resetting or updating the current weapon to the next in inventory.
                    currentThrowWeapon = ThrowWeaponPrefabs[currentThrowWeaponIndex - 1];
                    //Enable throwing button.
                    ThrowAttack_Butt.GetComponent<Button>().interactable = true;
                    //Set throw count and weapon details UI.
                    uicontroller.Detail_Section[2].sprite = currentThrowWeapon.weaponSprite;
                    uicontroller.throw_Count_UI.text = ThrowWeaponPrefabs[currentThrowWeaponIndex - 1].roundLeft.ToString();
                }
                //Repeat the weapon loop if there is no weapon found els go to the else part of IF-ELSE loop.
            }
            else { NextThrowableWeapon(); }
        }
        else
        {
            //deactivate all the available weapon models then reset to fist.
            foreach (PlayerWeaponScript TW in ThrowWeaponPrefabs)
            {
                TW.gameObject.SetActive(false);
            }
            //Change throwing button's interactability to false.
            ThrowAttack_Butt.GetComponent<Button>().interactable = false;
            //Setting count UI to empty.
            uicontroller.throw_Count_UI.text = "0";
            currentThrowWeapon = null;
            currentThrowWeaponIndex = 0;
            uicontroller.Detail_Section[2].sprite = uicontroller.noWeaponImage;
        }
    }

    /// <summary>
    /// Toggles gun mode. It always shows RangedWeaponMeshes[0], whatever currentRangedWeapon is,
    /// and turns off crouch because the crouch button is hidden.
    /// </summary>
    public void Equip_Unequip_Gun()
    {
        if (isGunEquipped == false)
        {
            isGunEquipped = true;
            SpecialAttack_Button.SetActive(false);
            Attack_Button.SetActive(false);
            switchMelee.SetActive(false);
            //Deactivate all melee weapon models.
            for (int MW = 0; MW < MeleeWeaponMeshes.Length; MW++)
            {
                MeleeWeaponMeshes[MW].gameObject.SetActive(false);
            }
            MeleeAttack_Butt.SetActive(false);
            FireGun_Butt.SetActive(true);
            CrouchButton.SetActive(false);
            
            RangedWeaponMeshes[0].gameObject.SetActive(true);
            vtdc.crouch = false;
        }
        else if (isGunEquipped == true)
        {
            isGunEquipped = false;
            SpecialAttack_Button.SetActive(true);
            Attack_Button.SetActive(true);
            CrouchButton.SetActive(true);
            switchMelee.SetActive(true);
            currentMeleeIndex = 0;
            FireGun_Butt.SetActive(false);

            RangedWeaponMeshes[0].gameObject.SetActive(false);

        }

    }
    /// <summary>
    /// Aims at the nearest living enemy in enemiesInSight. Dead enemies found there are removed
    /// from the list, and the current target is cleared when it is one of them. The scan works
    /// over a copy of the list (ToArray), so RemoveAt inside the loop does not break the
    /// enumeration.
    /// </summary>
    public void CheckDistance()
    {//Check for the enemies if in the range of attack.
        foreach (GameObject enemiesInVision in enemiesInSight.ToArray())
        {
            //Check If the Enemy is dead or not
            if (!enemiesInVision.GetComponent<EnemyAI_Alternate>().isDead)
            {
                // This is a full 3D distance, so height differences count. Only enemies closer
                // than closestDistance can become the target.
                float distance = Vector3.Distance(enemiesInVision.transform.position, _transform.position);

                //Set the closest target in the range for attack at the give moment.

                if (distance < closestDistance)
                {

                    closestDistance = distance;

                    currentFireTarget = enemiesInVision;

                }
            }
            else
            {
                // Removing a dead enemy clears currentFireTarget only when it was that enemy, so a
                // living target already chosen in the same scan is kept.
                enemiesInSight.RemoveAt(enemiesInSight.IndexOf(enemiesInVision));
                if (currentFireTarget == enemiesInVision)
                {
                    currentFireTarget = null;
                }
            }


        }
        //Let the player look at the target when attacking.
        if (currentFireTarget)
        {
            // The look point uses the player's own height, so the player turns only around the
            // vertical axis and never tilts up or down toward the target.
            _transform.LookAt(new Vector3(currentFireTarget.transform.position.x, _transform.position.y, currentFireTarget.transform.position.z));
        }
        //Reset the distance for next fire.
        closestDistance = 100f;
    }

    public void Firing()
    {
        if (!inDynamicAction)
        {
            if (currentRangedWeapon)
            {
                isFiring = true;
                vtdc.SetFiringStart(currentRangedWeapon.WeaponShootAnim_ID);
            }
        }
    }

    public void StopFiring()
    {
        isFiring = false;
        closestDistance = 100f;
        currentFireTarget = null;
        vtdc.SetFiringStop();
        animator.SetInteger("WeaponShootID", 0);

    }



    public void WeaponFire()
    {
        if (currentRangedWeapon)
        {
            currentRangedWeapon.Fire();
        }
    }

    public void ThrowBladesFire()
    {
        if (!isAttacking)
        {
            isAttacking = true;
            //if not null.
            if (currentFireTarget)
            {
                // Projectile strength depends on the distance to the target. With no target, it
                // falls back to 10.
                PlayerWeapons[CurrentEquippedThrowableWeapon].ThrowProjectile(Vector3.Distance(currentFireTarget.transform.position, _transform.position));
            }
            else
            {
                PlayerWeapons[CurrentEquippedThrowableWeapon].ThrowProjectile(10f);
            }
        }
    }

    public void ThrowWeaponAttack_Start()
    {
        // A throw starts only with ammo left, and only from the free movement or crouch states.
        // ThrowWeaponAttack_End is the safety net that ends it after 2 s.
        if (!isAttacking && PlayerWeapons[CurrentEquippedThrowableWeapon].TW_CurrentAmmo > 0)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Movement") || animator.GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
            {
                vtdc.receiveLeftStickInput = false;
                vtdc.ThrowBladesAnimationStart(PlayerWeapons[CurrentEquippedThrowableWeapon].W_ThrowAttackID);
                CheckDistance();
                Invoke("ThrowWeaponAttack_End", 2f);
            }
        }
    }

    public void ThrowWeaponAttack_End()
    {
        // This method is called by the timer or earlier by the animation. It cancels the pending
        // call so the end does not run twice.
        CancelInvoke("ThrowWeaponAttack_End");
        isAttacking = false;
        vtdc.ThrowBladesAnimationEnd();//stop Animation 1.
        vtdc.receiveLeftStickInput = true;
    }

    public void SpecialAttack()//Start when any one of the 4 key is pressed.
    {
        if (vtdc.currentHealth > 0f && saz.currentTarget)
        {
            _transform.LookAt(saz.currentTarget.transform);


            // This compares the target's local Y angle with the player's, within ±90 degrees. It
            // wraps at 360. For example, 350 against 10 is 20 apart and goes to the knockout.
            if (Mathf.Abs(Mathf.DeltaAngle(saz.currentTarget.transform.localEulerAngles.y, _transform.localEulerAngles.y)) <= 90f)
            {

                KnockOutAttackStart();
            }
            else
            {
                CounterKnockOutAttack();
            }
        }
    }

    public void KnockOutAttackStart()//Attack Style 1 -- PlaceID for this in Animtor is 1.//This is working as Start.
    {
        if (saz.currentTarget && saz.currentTarget.GetComponent<HealthManager>().health > 0)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Movement") || animator.GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
            {
                vtdc.receiveLeftStickInput = false;
                _transform.LookAt(saz.currentTarget.transform);
                saz.currentTarget.transform.LookAt(_transform);
                // LookAt makes the target face the player. Taking off 180 degrees turns it away
                // again, so the player ends up behind it for the knockout animation.
                saz.currentTarget.transform.localEulerAngles = new Vector3(saz.currentTarget.transform.localEulerAngles.x, saz.currentTarget.transform.localEulerAngles.y - 180f, saz.currentTarget.transform.localEulerAngles.z);

                if (saz.currentTarget.transform.Find("EnemyVision"))
                {
                    saz.currentTarget.transform.Find("EnemyVision").gameObject.SetActive(false);
                }

                if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Movement"))
                {
                    // The player moves forward by the flat (XZ) distance to the target minus 0.6,
                    // so it stops 0.6 units short. Example: a target 2.0 away means a step of 1.4.
                    // Both branches use the same offset. Local positions are used, so this matches
                    // world space only when both objects share a parent frame.
                    _transform.Translate(0f, 0f, Vector3.Distance(new Vector3(_transform.localPosition.x, 0f, _transform.localPosition.z), new Vector3(saz.currentTarget.transform.localPosition.x, 0f, saz.currentTarget.transform.localPosition.z)) - 0.6f);
                }
                else if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
                {
                    _transform.Translate(0f, 0f, Vector3.Distance(new Vector3(_transform.localPosition.x, 0f, _transform.localPosition.z), new Vector3(saz.currentTarget.transform.localPosition.x, 0f, saz.currentTarget.transform.localPosition.z)) - 0.6f);
                }

                // The AI, movement, collider and physics are removed for good, so a knocked-out
                // enemy cannot move or collide again. Root motion is turned off so the knockout
                // clip cannot drift the enemy out of place.
                saz.currentTarget.GetComponent<NavMeshAgent>().speed = 0f;
                Destroy(saz.currentTarget.GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>());
                Destroy(saz.currentTarget.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>());
                Destroy(saz.currentTarget.GetComponent<CapsuleCollider>());
                Destroy(saz.currentTarget.GetComponent<Rigidbody>());
                saz.currentTarget.GetComponent<Animator>().applyRootMotion = false;
                saz.currentTarget.GetComponent<Animator>().Play("GetKnockOutAnim1");
                vtdc.SetKnockoutStart();

                // The player stays locked (receiveLeftStickInput off) for 5 seconds. After that,
                // KnockOutAttackEnd gives control back and clears the target.
                Invoke("KnockOutAttackEnd", 5f);
            }
        }
    }

    public void KnockOutAttackEnd()
    {
        vtdc.SetKnockoutEnd();
        vtdc.receiveLeftStickInput = true;

        if (saz.currentTarget)
        {
            saz.currentTarget = null;
        }
    }

    public void CounterKnockOutAttack()//Attack Style 3 -- PlaceID for this in Animtor is 3.//This is working as Start.
    {
        CounterKnockOutAttack1Start();
    }

    public void CounterKnockOutAttack1Start()
    {
        if (saz.currentTarget && saz.currentTarget.GetComponent<HealthManager>().health > 0)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Movement") || animator.GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
            {
                vtdc.receiveLeftStickInput = false;
                _transform.LookAt(saz.currentTarget.transform);
                saz.currentTarget.transform.LookAt(_transform);
                // The target faces the player, then turns 30 degrees away. The counter clip
                // expects this angle, unlike the 180-degree turn in the knockout attack.
                saz.currentTarget.transform.localEulerAngles = new Vector3(saz.currentTarget.transform.localEulerAngles.x, saz.currentTarget.transform.localEulerAngles.y - 30f, saz.currentTarget.transform.localEulerAngles.z);

                if (saz.currentTarget.transform.Find("EnemyVision"))
                {
                    saz.currentTarget.transform.Find("EnemyVision").gameObject.SetActive(false);
                }

                if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Movement"))
                {
                    // The step uses full 3D distance here, with a different stop gap for standing
                    // (about 0.59) and crouching (0.3).
                    _transform.Translate(0f, 0f, Vector3.Distance(_transform.localPosition, saz.currentTarget.transform.localPosition) - 0.5932034f);
                }
                else if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
                {
                    _transform.Translate(0f, 0f, Vector3.Distance(_transform.localPosition, saz.currentTarget.transform.localPosition) - 0.3f);
                }

                saz.currentTarget.GetComponent<NavMeshAgent>().speed = 0f;
                Destroy(saz.currentTarget.GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>());
                Destroy(saz.currentTarget.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>());
                Destroy(saz.currentTarget.GetComponent<CapsuleCollider>());
                Destroy(saz.currentTarget.GetComponent<Rigidbody>());
                saz.currentTarget.GetComponent<Animator>().applyRootMotion = false;
                saz.currentTarget.GetComponent<Animator>().CrossFade("GetCounterKnockOutAnim1", 0.3f);
                vtdc.SetCounterKnockoutStart();
                Invoke("CounterKnockOutAttack1End", 3f);
            }
        }
    }

    public void CounterKnockOutAttack1End()
    {
        vtdc.SetCounterKnockoutEnd();
        vtdc.receiveLeftStickInput = true;
        if (saz.currentTarget)
        {
            saz.currentTarget = null;
        }

    }

    public void CounterKnockOutAttack2Start()
    {
        if (saz.currentTarget && saz.currentTarget.GetComponent<HealthManager>().health > 0)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Movement") || animator.GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
            {
                vtdc.receiveLeftStickInput = false;
                _transform.LookAt(saz.currentTarget.transform);
                saz.currentTarget.transform.LookAt(_transform);

                if (saz.currentTarget.transform.Find("EnemyVisionFront"))
                {
                    saz.currentTarget.transform.Find("EnemyVisionFront").gameObject.SetActive(false);
                }

                if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Movement"))
                {
                    // This attack hides "EnemyVisionFront" instead of "EnemyVision". It stops 1.0
                    // units short when standing and 0.8 when crouching.
                    _transform.Translate(0f, 0f, Vector3.Distance(_transform.localPosition, saz.currentTarget.transform.localPosition) - 1f);
                }
                else if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
                {
                    _transform.Translate(0f, 0f, Vector3.Distance(_transform.localPosition, saz.currentTarget.transform.localPosition) - 0.8f);
                }

                saz.currentTarget.GetComponent<NavMeshAgent>().speed = 0f;
                Destroy(saz.currentTarget.GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>());
                Destroy(saz.currentTarget.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>());
                Destroy(saz.currentTarget.GetComponent<CapsuleCollider>());
                Destroy(saz.currentTarget.GetComponent<Rigidbody>());
                saz.currentTarget.GetComponent<Animator>().applyRootMotion = false;
                saz.currentTarget.GetComponent<Animator>().CrossFade("GetCounterKnockOut2Anim1", 0f);
                vtdc.SetCounterKnockout2Start();

                Invoke("CounterKnockOutAttack2End", 2f);
            }
        }
    }

    public void CounterKnockOutAttack2End()
    {
        vtdc.SetCounterKnockout2End();
        vtdc.receiveLeftStickInput = true;
        if (saz.currentTarget)
        {
            saz.currentTarget = null;
        }
    }

    public void SpecialMeleeAttack()//called by button.
    {
        if (vtdc.currentHealth > 0f && !isAttacking)
        {
            MeleeAttack_Start();
        }
    }

    public void MeleeAttack_Start()//called by function above.
    {
        // No melee attack while any swim blend is active, including part-way blends.
        if (swimAnimatorValue == 0f)
        {
            if (!inDynamicAction)
            {
                CheckDistance();
                // "AttackB" is allowed, so a new attack can chain from an attack already playing.
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("Free Movement") || animator.GetCurrentAnimatorStateInfo(0).IsName("Free Crouch") || animator.GetCurrentAnimatorStateInfo(0).IsName("AttackB"))
                {
                    vtdc.receiveLeftStickInput = false;
                    vtdc.SetMeleeAttack_Start(PlayerWeapons[CurrentEquippedWeapon].W_MeleeAttackID);
                    // A chained attack replaces the pending end of the one before it.
                    CancelInvoke("MeleeAttack_End");
                    Invoke("MeleeAttack_End", 2f);
                }
            }
        }
    }

    public void MeleeAttack_End()
    {
        CancelInvoke("MeleeAttack_End");
        meleeHitting = false;
        vtdc.SetMeleeAttack_End();
        vtdc.receiveLeftStickInput = true;
    }

    public void SetMeleeHittingTrue()//called by animator.
    {
        if (meleeHitting == false)
        {
            meleeHitting = true;
        }
    }

    public void SetMeleeHittingFalse()//called by animator.
    {
        if (meleeHitting == true)
        {
            meleeHitting = false;
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("blockedArea"))
        {
            uicontroller.blockedAreaText.SetActive(true);
            uicontroller.blockedAreaText.transform.Find("Text").GetComponent<Text>().text = col.gameObject.name;
        }

        if (col.gameObject.CompareTag("Water"))
        {
            vtdc.crouch = false;
            // Both swim coroutines are stopped before one starts, so the two ramps never fight
            // over the "Swim" float.
            StopCoroutine("SetSwimTo0");
            StopCoroutine("SetSwimTo1");
            StartCoroutine("SetSwimTo1");
            if (PWBM) PWBM.SetButtonInteractibility(false);
        }
    }

    private void OnCollisionExit(Collision col)
    {
        if (col.gameObject.CompareTag("blockedArea"))
        {
            uicontroller.blockedAreaText.SetActive(false);
            uicontroller.blockedAreaText.transform.Find("Text").GetComponent<Text>().text = string.Empty;
        }

        if (col.gameObject.CompareTag("Water"))
        {
            vtdc.crouch = false;
            StopCoroutine("SetSwimTo0");
            StopCoroutine("SetSwimTo1");
            StartCoroutine("SetSwimTo0");
            if (PWBM) PWBM.SetButtonInteractibility(true);
        }
    }

    /// <summary>
    /// Ramps "Swim" up by 0.1 about every 0.01 s, from its current value. The last step can go past
    /// 1, for example 0.95 becomes 1.05, and is then clamped back to 1.
    /// </summary>
    IEnumerator SetSwimTo1()
    {
        swimAnimatorValue = animator.GetFloat("Swim");
        while (swimAnimatorValue < 1f)
        {
            yield return new WaitForSeconds(0.01f);
            swimAnimatorValue = swimAnimatorValue + 0.1f;
            animator.SetFloat("Swim", swimAnimatorValue);
            vtdc.isWalkOnly = false;
        }

        if (swimAnimatorValue > 1f)
        {
            swimAnimatorValue = 1f;
            animator.SetFloat("Swim", swimAnimatorValue);
        }
    }

    /// <summary>
    /// The mirror image of SetSwimTo1. It ramps down and clamps overshoot below 0 back to 0.
    /// </summary>
    IEnumerator SetSwimTo0()
    {
        swimAnimatorValue = animator.GetFloat("Swim");
        while (swimAnimatorValue > 0f)
        {
            yield return new WaitForSeconds(0.01f);
            swimAnimatorValue = swimAnimatorValue - 0.1f;
            animator.SetFloat("Swim", swimAnimatorValue);
        }

        if (swimAnimatorValue < 0f)
        {
            swimAnimatorValue = 0f;
            animator.SetFloat("Swim", swimAnimatorValue);
        }
    }

    public void DynamicActionButton()
    {
        // Picking a crate is not allowed while crouching. Dropping is allowed in any state while a
        // crate is carried.
        if (!inDynamicAction && !vtdc.crouch)
        {
            switch (saz.interactionType)
            {
                //Put case only for those type existing in prefab instance.
                case SpecialAttackZoneScript.InteractionType.allowPick:
                    CratePickDrop(true);
                    break;
                default:
                    break;
            }
        }
        else if (inDynamicAction)
        {
            switch (saz.interactionType)
            {
                //Put case only for those type existing in prefab instance.
                case SpecialAttackZoneScript.InteractionType.allowPick:
                    CratePickDrop(false);
                    break;
                default:
                    break;
            }
        }
    }

    void CratePickDrop(bool isPicked)
    {
        if (isPicked)
        {
            // The crate becomes kinematic and its collider is turned off before it is parented, so
            // it cannot push the player or fall while held. It is placed 1.5 above and 0.2 in
            // front of the player, tilted -12 degrees.
            saz.currentTarget_Dynamic.GetComponent<Rigidbody>().isKinematic = true;
            saz.currentTarget_Dynamic.GetComponent<Collider>().enabled = false;
            saz.currentTarget_Dynamic.transform.parent = _transform;
            saz.currentTarget_Dynamic.transform.localPosition = new Vector3(0f, 1.5f, 0.2f);
            saz.currentTarget_Dynamic.transform.localRotation = Quaternion.Euler(-12f, 0f, 0f);
            inDynamicAction = true;
            animator.SetBool("InDynamicAction", true);
            animator.SetFloat("PickCrate", 1.0f);
            vtdc.isWalkOnly = true;
        }
        else
        {
            saz.currentTarget_Dynamic.GetComponent<Rigidbody>().isKinematic = false;
            saz.currentTarget_Dynamic.GetComponent<Collider>().enabled = true;
            // Unparenting keeps the crate's current world position, so it drops where it is being
            // carried.
            saz.currentTarget_Dynamic.transform.parent = null;
            inDynamicAction = false;
            animator.SetBool("InDynamicAction", false);
            animator.SetFloat("PickCrate", 0.0f);
            vtdc.isWalkOnly = false;
        }

    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.GetComponent<TriggerActionScript_Old>())
        {
            if (col.GetComponent<TriggerActionScript_Old>().PointUI)
            {
                gm.currentAreaOfBreak = col.GetComponent<TriggerActionScript_Old>();
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.GetComponent<TriggerActionScript_Old>())
        {
            if (col.GetComponent<TriggerActionScript_Old>().PointUI)
            {
                gm.currentAreaOfBreak = null;
            }
        }
    }

    /// <summary>
    /// Fists are added to both inventories, as the melee/ranged hand-to-hand entry and the
    /// throwable one. Other weapons go into only the list that fits their type. Each call adds
    /// buttons again, so calling it twice makes duplicates.
    /// </summary>
    public void InitializeWeaponsInventory()
    {
        PWBM = PlayerWeaponButtonManager.PWBM_Instance;
        for (int i = 0; i < PlayerWeapons.Count; i++)
        {
            if (PlayerWeapons[i].W_Type == PlayerWeaponObject.WeaponType.HandToHand)
            {
                PWBM.WS_MR_IC.AddItemButton(PlayerWeapons[i].W_ID, PlayerWeapons[i].W_Icon, PlayerWeapons[i].W_Type,  PWBM.WS_ItemButtonPrefab,WS_InventoryItem.HandToHandType.HH_MeleeRanged, PlayerWeapons[i]);
                PWBM.WS_T_IC.AddItemButton(PlayerWeapons[i].W_ID, PlayerWeapons[i].W_Icon, PlayerWeapons[i].W_Type,  PWBM.WS_ItemButtonPrefab, WS_InventoryItem.HandToHandType.HH_Throwable, PlayerWeapons[i]);
            }
            else if (PlayerWeapons[i].W_Type == PlayerWeaponObject.WeaponType.MeleeWeapon || PlayerWeapons[i].W_Type == PlayerWeaponObject.WeaponType.RangedWeapon)
            {
                PWBM.WS_MR_IC.AddItemButton(PlayerWeapons[i].W_ID, PlayerWeapons[i].W_Icon, PlayerWeapons[i].W_Type,  PWBM.WS_ItemButtonPrefab, WS_InventoryItem.HandToHandType.None, PlayerWeapons[i]);
            }
            else if (PlayerWeapons[i].W_Type == PlayerWeaponObject.WeaponType.ThrowableWeapon )
            {
                PWBM.WS_T_IC.AddItemButton(PlayerWeapons[i].W_ID, PlayerWeapons[i].W_Icon, PlayerWeapons[i].W_Type, PWBM.WS_ItemButtonPrefab, WS_InventoryItem.HandToHandType.None, PlayerWeapons[i]);
            }
        }

        // Button visibility and the selection marker are set 0.5 s later, likely after the new
        // buttons have been set up.
        Invoke("ReInitializeWeaponsInventory", 0.5f);
    }

    public void ReInitializeWeaponsInventory()
    {
        StartCoroutine(ReInitializeWS());
    }

    IEnumerator ReInitializeWS()
    {
        //Melee Ranged
        for (int i = 0; i < (PWBM.WS_MR_IC.ItemButtons.Count); i++)
        {
            if (PWBM.WS_MR_IC.ItemButtons[i].PWO.W_IsAvailable) PWBM.WS_MR_IC.ItemButtons[i].gameObject.SetActive(true);
            else PWBM.WS_MR_IC.ItemButtons[i].gameObject.SetActive(false);
        }
        //Throwable
        for (int i = 0; i < (PWBM.WS_T_IC.ItemButtons.Count); i++)
        {
            if (PWBM.WS_T_IC.ItemButtons[i].PWO.W_IsAvailable) PWBM.WS_T_IC.ItemButtons[i].gameObject.SetActive(true);
            else PWBM.WS_T_IC.ItemButtons[i].gameObject.SetActive(false);
        }

        // This waits 0.2 s so the buttons just turned on have their layout before the selection
        // marker reads their RectTransform.
        yield return new WaitForSeconds(0.2f);

        // Fists use their own hand-to-hand button references. Other weapons use the shared
        // W_MRT_InventoryButton.
        if (PlayerWeapons[CurrentEquippedWeapon].W_Type == PlayerWeaponObject.WeaponType.HandToHand)
        {
            PWBM.SetSelectionUI(PlayerWeapons[CurrentEquippedWeapon].W_Type, PlayerWeapons[CurrentEquippedWeapon].W_HH_MR_InventoryButton.HH_Type, PlayerWeapons[CurrentEquippedWeapon].W_HH_MR_InventoryButton.gameObject.GetComponent<RectTransform>());
        }
        else
        {
            PWBM.SetSelectionUI(PlayerWeapons[CurrentEquippedWeapon].W_Type, PlayerWeapons[CurrentEquippedWeapon].W_MRT_InventoryButton.HH_Type, PlayerWeapons[CurrentEquippedWeapon].W_MRT_InventoryButton.gameObject.GetComponent<RectTransform>());
        }

        if (PlayerWeapons[CurrentEquippedThrowableWeapon].W_Type == PlayerWeaponObject.WeaponType.HandToHand)
        {
            PWBM.SetSelectionUI(PlayerWeapons[CurrentEquippedThrowableWeapon].W_Type, PlayerWeapons[CurrentEquippedThrowableWeapon].W_HH_T_InventoryButton.HH_Type, PlayerWeapons[CurrentEquippedThrowableWeapon].W_HH_T_InventoryButton.gameObject.GetComponent<RectTransform>());
        }
        else
        {
            PWBM.SetSelectionUI(PlayerWeapons[CurrentEquippedThrowableWeapon].W_Type, PlayerWeapons[CurrentEquippedThrowableWeapon].W_MRT_InventoryButton.HH_Type, PlayerWeapons[CurrentEquippedThrowableWeapon].W_MRT_InventoryButton.gameObject.GetComponent<RectTransform>());
        }
    }

    public void WS_SwitchInventoryWeapon(int _ID, PlayerWeaponObject.WeaponType _WType, WS_InventoryItem.HandToHandType _HHType)
    {
        if (_WType == PlayerWeaponObject.WeaponType.HandToHand)
        {
            if (_HHType == WS_InventoryItem.HandToHandType.HH_MeleeRanged)
            {
                StartCoroutine(WS_Switch_MeleeRanged(_ID));
            }
            else if (_HHType == WS_InventoryItem.HandToHandType.HH_Throwable)
            {
                StartCoroutine(WS_Switch_Throwable(_ID));
            }
        }
        else if (_WType == PlayerWeaponObject.WeaponType.MeleeWeapon || _WType == PlayerWeaponObject.WeaponType.RangedWeapon)
        {
            StartCoroutine(WS_Switch_MeleeRanged(_ID));
            
        }
        else if (_WType == PlayerWeaponObject.WeaponType.ThrowableWeapon)
        {
            StartCoroutine(WS_Switch_Throwable(_ID));
        }
    }


    IEnumerator WS_Switch_MeleeRanged(int _ID)
    {
        //*Animation = Unequip Weapon

        vtdc.W_SetDeEquipWeapon();
        uicontroller.PWBM.SetButtonInteractibility(false);

        // The old weapon is hidden about 30% into the unequip clip, and the new one appears 60%
        // into the equip clip. Each length is read just after the trigger, so it may still be the
        // length of the previous state.
        yield return new WaitForSeconds(vtdc.animator.GetCurrentAnimatorStateInfo(0).length * 0.3f);

        //Deactivate Previous Every Time
        PlayerWeapons[CurrentEquippedWeapon].gameObject.SetActive(false);

        //If 'Dim Directional Light' was enabled then lighten it again before switching.
        if (PlayerWeapons[CurrentEquippedWeapon].SP_DimDL)
        {
            // DimDirectionalLight is called both before and after a switch with SP_DimDL set,
            // going by the comments around it, to undo and then redo the dimming.
            gm.DimDirectionalLight();
        }

        //Activate Current
        CurrentEquippedWeapon = _ID;

        //Start Animation for Going Idle to Weapon Stance
        vtdc.W_SetEquipWeapon(PlayerWeapons[CurrentEquippedWeapon].W_Animation_ID);

        yield return new WaitForSeconds(vtdc.animator.GetCurrentAnimatorStateInfo(0).length * 0.6f);

        //Activate Current Weapon
        PlayerWeapons[CurrentEquippedWeapon].gameObject.SetActive(true);

        //If 'Dim Directional Light' was enabled then dim it again after switching.
        if (PlayerWeapons[CurrentEquippedWeapon].SP_DimDL)
        {
            gm.DimDirectionalLight();
        }

        PlayerWeapons[CurrentEquippedWeapon].Switch(WS_InventoryItem.HandToHandType.None);

        // Weapon buttons stay turned off for the whole switch, so a second switch cannot start
        // halfway through.
        uicontroller.PWBM.SetButtonInteractibility(true);
    }

    /// <summary>
    /// Fists have no throwable object to show or hide. Only Switch is called, with HH_Throwable.
    /// </summary>
    IEnumerator WS_Switch_Throwable(int _ID)
    {
        if (PlayerWeapons[CurrentEquippedThrowableWeapon].W_Type != PlayerWeaponObject.WeaponType.HandToHand)
        {
            //Deactivate Previous Every Time
            PlayerWeapons[CurrentEquippedThrowableWeapon].gameObject.SetActive(false);
            PlayerWeapons[CurrentEquippedThrowableWeapon].Switch(WS_InventoryItem.HandToHandType.None);
        }


        //If Throwing Weapon Switch
        //Activate Current
        CurrentEquippedThrowableWeapon = _ID;

        if (PlayerWeapons[CurrentEquippedThrowableWeapon].W_Type != PlayerWeaponObject.WeaponType.HandToHand)
        {
            //Activate Current Weapon
            PlayerWeapons[CurrentEquippedThrowableWeapon].gameObject.SetActive(true);
            PlayerWeapons[CurrentEquippedThrowableWeapon].Switch(WS_InventoryItem.HandToHandType.None);

        }
        else
        {
            PlayerWeapons[CurrentEquippedThrowableWeapon].Switch(WS_InventoryItem.HandToHandType.HH_Throwable);
        }
        yield return null;

    }


    public void W_UseRangedWeapon(bool isUsing)
    {
        //No AnimationRequired/ One Animation/ Two Animation (Start and End Animation).

        if (!PlayerWeapons[CurrentEquippedWeapon].isSpecialRangedWeapon)
        {

            if (CanShoot)
            {
                if (isUsing)
                {
                    if (!inDynamicAction)
                    {
                        isFiring = true;
                        vtdc.W_SetUseWeapon(isUsing, CurrentEquippedWeapon);
                    }
                }
                else
                {
                    isFiring = false;
                    closestDistance = 100f;
                    currentFireTarget = null;
                    vtdc.W_SetUseWeapon(isUsing, 0);
                }
            }
        }
        else
        {
            // Special ranged weapons handle their own use on every press and release, even when
            // CanShoot is false. Only the animation depends on CanShoot.
            PlayerWeapons[CurrentEquippedWeapon].SpecialRangedAttack(isUsing);
            if (CanShoot)
            {
                if (isUsing)
                {
                    if (!inDynamicAction)
                    {
                        vtdc.W_SetUseWeapon(isUsing, CurrentEquippedWeapon);
                    }
                }
                else
                {
                    vtdc.W_SetUseWeapon(isUsing, 0);
                }
            }
        }
        

    }

    public void W_ShootProjectile()
    {
        if (!PlayerWeapons[CurrentEquippedWeapon].isSpecialRangedWeapon)
        {
            //Shoots Projectile at Position
            if (currentFireTarget)
            {
                PlayerWeapons[CurrentEquippedWeapon].ShootProjectile(currentFireTarget.transform);
            }
            else
            {
                PlayerWeapons[CurrentEquippedWeapon].ShootProjectile();
            }
        }
    }

    #region Weapon Reload

    public void W_Reload()
    {
        vtdc.W_SetReloadWeapon(CurrentEquippedWeapon);
        PlayerWeapons[CurrentEquippedWeapon].ReloadWeapon();
        uicontroller.PWBM.SetButtonInteractibility(false);
        // The reload end is timed to the current state length, read right after the reload
        // trigger. Buttons stay turned off until then.
        Invoke("W_Reload_End", vtdc.animator.GetCurrentAnimatorStateInfo(0).length);
    }

    public void W_Reload_End()
    {
        vtdc.W_SetReloadWeapon_End(CurrentEquippedWeapon);
        uicontroller.PWBM.SetButtonInteractibility(true);
    }

    #endregion
    public void W_PlayerCanShoot(bool val)//called by userController script.
    {
        CanShoot = val;
    }

    public void W_MeleeWeaponSwing_SFx()
    {
        PlayerWeapons[CurrentEquippedWeapon].MeleeWeaponSwingSFx();
    }
}
