/*
 * Drives one NPC through its whole lifecycle. Start caches sibling components, optionally freezes
 * the NPC as optimized AI, collects weapons under the right forearm and equips the chosen attack
 * type. Detection can come from the NPC's preset state, a hit or a partner's alert, and it sets
 * AICharacterControl and the NavMeshAgent chasing the player. FixedUpdate then attacks whenever
 * the agent is within stopping distance. GetHit is the single damage path, and a hit that takes
 * health to zero runs the one-time death bookkeeping, disables movement and physics, and later
 * calls Disable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.Events;

/// <summary>
/// This is the most important script for the Enemy AI
/// You use this script to control behaviour of enemy like:
/// Do they attack the player or are they Friendly NPC,
/// Do the want to get killed after a certain time,
/// Does the level fail if they are killed,
/// What should happen when they are killed,
/// etc.
/// </summary>

public class EnemyAI_Alternate : MonoBehaviour
{
    #region Classes 
    /// <summary>
    /// A parameterless UnityEvent made serializable so listeners for ThisKilled, AllKilled and
    /// NoOfKilled can be wired in the Inspector.
    /// </summary>
    [Serializable]
    public class TriggerEvents : UnityEvent
    {
    }
    #endregion

    #region Enums
    public enum NpcType
    {
        Enemy,
        Friendly
    }

    /// <summary>
    /// Start checks for YES to make the rigidbody kinematic and turn off AI control, the agent and
    /// the animator; PlayerDetected later makes the rigidbody non-kinematic again.
    /// </summary>
    public enum OPTIMIZED_AI
    {
        YES,
        NO
    }

    public enum ATTACK_TYPE
    {
        HandToHand,
        MeleeWeapon,
        RangedWeapon
    }

    public enum NPC_STATE
    {
        Idle_Watch,
        Player_Detected,
        Patrolling
    }
    public enum DisableAfter
    {
        AllEnemiesKilledDisableAfter = -1,
        ThisEnemyKilledDisableAfter = 0,
        NumberOfEnemiesDisableAfter = 1
    }

    /// <summary>
    /// The values pick the spawn rule that GetHit applies to each instantiateObject entry; the code
    /// compares them by name, not by their numbers.
    /// </summary>
    public enum EnableAfter
    {
        AllEnemiesKilled = -1,
        ThisEnemyKilled = 0,
        NumberOfEnemies = 1
    }

    /// <summary>
    /// Read only by AlertPartners; with None, this NPC never wakes its partners.
    /// </summary>
    public enum AlertPartnersAfter
    {
        Killed,
        PlayerDetected,
        Both,
        None
    }
    #endregion

    #region Public Variables
    // Assign the GameManager to following variable
    // This can be accessed by selection "GameManagerObject" in your Hirerachy
    public GameManager gameManager;

    [Header("==================== AI Settings ====================")]
    // Following Variable defines the State of Enemy,
    // Is he Roaming around or is he waiting for the player to come near
    public NPC_STATE NPCState;
    // If the AI is Optimized, the Rigidbody is made kinematic and the
    // AI control, NavMeshAgent and Animator are disabled at start
    public OPTIMIZED_AI Optimized_AI;
    // Following Variable manages wether the Particular NPC has detected the player or not
    public bool playerDetected;
    // Assign the audio clips played when the NPC gets hit
    public AudioClip[] getHitAudio;
    /// <summary>
    /// On this NPC's first death, GameManager's LevelFailed coroutine is started with argument 1.
    /// </summary>
    public bool levelFailIfKilled = false;
    /// <summary>
    /// Cleared by SetCanBeHit and set again 0.4 seconds later by CanBeHit; GetHit does not read it.
    /// </summary>
    [HideInInspector]
    public bool canBeHit = true;
    /// <summary>
    /// Set once in the death branch of GetHit; PlayerDetected, IdleWatch, ChaseAgain and both
    /// attack loops do nothing once it is true.
    /// </summary>
    public bool isDead = false;
    /// <summary>
    /// GetHit then skips subtracting damage, so health that starts above zero stays there and the
    /// death branch is never reached.
    /// </summary>
    public bool isUnKillable = false;
    // Setting the following variable to true keeps the NPC alive even if his 
    // DisableTime is over
    public bool DontDisableOnDeath = false;
    /// <summary>
    /// Set by RW_PlayerSpecialAttackHit. While it is non-null, its EnemyHasRecoil decides when a
    /// hit staggers the NPC, and its type picks the death tween.
    /// </summary>
    public PlayerWeaponObject RW_CurrentPlayerSpecialAttack;

    /// <summary>
    /// A collision with any object carrying one of these tags deals maxHealth damage with no blood.
    /// </summary>
    public string[] OnCollsionHit_Tags;

    [Header("==================== AI Attack Behaviour ====================")]
    public ATTACK_TYPE Current_Attack_Type = ATTACK_TYPE.HandToHand;

    // Assign the particle which should be instantiated when NPC is hit
    public GameObject bloodParticle;
    // Assign the particle which should be instantiated when NPCs hit the ground
    public GameObject bloodSplash_Ground;
    // Assign Right Forearm of NPC
    public GameObject rightforearm, leftforearm;
    // Manage the State (Punching or Idle) of NPCs RightForeArm 
    public bool hitting = false;
    // Holds the vision of the NPC
    public GameObject EnemyVision;
    // Holds the Enemy Health Bar With the small body icon
    public GameObject HealthBarRoot;

    /// <summary>
    /// The hips transform whose scale is tweened on vacuum and explosion deaths.
    /// </summary>
    public Transform ModelRigHips;

    /// <summary>
    /// Saved in Start so Disable can undo the reparenting to the player done on a vacuum death.
    /// </summary>
    Transform InitialParent;

    /// <summary>
    /// Disable detaches and activates it, so it stays visible after the NPC is deactivated.
    /// </summary>
    public GameObject OnDeathParticle;
    /// <summary>
    /// Activated on every enable, including the first one before Start.
    /// </summary>
    public GameObject OnEnableParticle;
    #endregion

    #region InstantiateSettings
    [Header("==================== Instantiate Settings ====================")]
    public GameObject[] instantiateObject;
    public EnableAfter[] instantiateAfter;
    public int[] InstantiateAfter_NoKilled;
    #endregion

    #region DoAfterKilledSettings
    [Header("==================== Do After Killed Settings ====================")]
    [SerializeField]
    public TriggerEvents ThisKilled;
    [SerializeField]
    public TriggerEvents AllKilled;
    [SerializeField]
    public TriggerEvents NoOfKilled;
    /// <summary>
    /// NoOfKilled fires when gameManager.enemiesDefeated equals this number right after this NPC
    /// dies.
    /// </summary>
    public int NoKilled;
    /// <summary>
    /// When false, this death skips gameManager.EnemyKilled.
    /// </summary>
    public bool incrementEnemiesKilled = true;
    #endregion

    #region Arrow Update Settings
    [Header("==================== Arrow Update Settings ====================")]
    public bool updateArrow;
    public EnableAfter updateAfter;
    public int numberOfEnemies3;
    #endregion

    #region private Variables
    [HideInInspector]
    public NavMeshAgent nma;
    Animator animator;

    HandToHandCombat hand2handCombat;
    RangedWeapons rangedWeapons;
    MeleeWeapons meleeWeapons;

    HealthManager hm;
    /// <summary>
    /// Keeps FixedUpdate from restarting the punch or melee coroutine on every physics step while
    /// the NPC stays in range.
    /// </summary>
    public bool inFightingStance = false;

    [Header("===== AI Partners Settings =====")]
    public GameObject[] partners;
    /// <summary>
    /// Once true, PlayerDetected and GetHit stop calling AlertPartners.
    /// </summary>
    public bool partnersAlerted = false;
    /// <summary>
    /// When non-empty, Start plays this animator state with StartAnim on; detection, hits and
    /// RunToPoint turn StartAnim off.
    /// </summary>
    public string startAnim = string.Empty;
    /// <summary>
    /// Seconds from death to Disable, unless DontDisableOnDeath is set; for example, 5 hides the
    /// NPC five seconds after it dies.
    /// </summary>
    public float DisableTime = 5f;
    public AlertPartnersAfter alertPartnersAfter = AlertPartnersAfter.None;

    SpriteRenderer[] spriteRenderers;
    Transform _transform;
    Rigidbody cacheRigibody;
    AICharacterControl aicc;
    #endregion

    #region Unity Start/Update Functions
    /// <summary>
    /// Runs on each enable, so a reactivated NPC shows its enable particle again.
    /// </summary>
    void OnEnable()
    {
        if (OnEnableParticle)
        {
            OnEnableParticle.SetActive(true);
        }
    }

    void Start()
    {
        // Overwrites any Inspector value, so the scene needs an object named "GameManager" with a
        // GameManager component.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        rangedWeapons = GetComponent<RangedWeapons>();
        meleeWeapons = GetComponent<MeleeWeapons>();
        hand2handCombat = GetComponent<HandToHandCombat>();

        nma = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        hm = GetComponent<HealthManager>();  // Health Manager
        aicc = GetComponent<AICharacterControl>();
        _transform = transform;

        cacheRigibody = GetComponent<Rigidbody>();

        // This runs before the optimized block. An NPC preset to Player_Detected with Optimized
        // YES therefore ends up kinematic, with its AI, agent and animator disabled.
        if (NPCState == NPC_STATE.Player_Detected)
        {
            PlayerDetected();
        }

        if (startAnim != string.Empty)
        {
            animator.SetBool("StartAnim", true);
            animator.Play(startAnim);
        }

        if (Optimized_AI == OPTIMIZED_AI.YES)
        {
            cacheRigibody.isKinematic = true;
            aicc.enabled = false;
            nma.enabled = false;
            animator.enabled = false;
        }

        if (isUnKillable)
        {
            HealthBarRoot.SetActive(false);
        }

        InitialParent = transform.parent;

        // Fills AvailableMeleeWeapon and AvailableRangedWeapons before either equip call below
        // runs.
        InitializeWeapons();

        if (Current_Attack_Type == ATTACK_TYPE.MeleeWeapon)
        {
            meleeWeapons.EquipMeleeWeapon();
        }
        else if (Current_Attack_Type == ATTACK_TYPE.RangedWeapon)
        {
            rangedWeapons.EquipRangedWeapon();
        }
        else
        {
            // The default reach for hand-to-hand NPCs, which PlayerDetected replaces with
            // Hand2Hand_AttackRange.
            nma.stoppingDistance = 0.7f;
        }
    }

    /// <summary>
    /// Walks the right forearm and all its descendants, including inactive ones. A HitCheck of type
    /// MeleeWeapon with hasWeapon goes into the melee list, and a WeaponScript with hasWeapon goes
    /// into the ranged list. The lists are not cleared, so a second call adds the same weapons
    /// again.
    /// </summary>
    public void InitializeWeapons()
    {
        Transform[] rf = rightforearm.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in rf)
        {
            if (t.GetComponent<HitCheck>())
            {
                if (t.GetComponent<HitCheck>().Attack_Type == HitCheck.AttackType.MeleeWeapon)
                {
                    if (t.GetComponent<HitCheck>().hasWeapon)
                    {
                        meleeWeapons.AvailableMeleeWeapon.Add(t.GetComponent<HitCheck>());
                    }
                }
            }

            if (t.GetComponent<WeaponScript>())
            {
                if (t.GetComponent<WeaponScript>().hasWeapon)
                {
                    rangedWeapons.AvailableRangedWeapons.Add(t.GetComponent<WeaponScript>());
                }
            }
        }

        Transform[] lf = leftforearm.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in lf)
        {
        }
    }

    // Use this function to manage wether to fail the game,
    // if the NPC is killed
    public void SetLevelFailIfKilled(bool val)
    {
        levelFailIfKilled = val;
    }

    /// <summary>
    /// Acts only while the agent is enabled and the player is detected. For example, with stopping
    /// distance 1.5, a remaining distance of 1.2 starts the attack once, and a later 2.0 drops the
    /// stance so the next approach starts it again.
    /// </summary>
    void FixedUpdate()
    {
        if (nma.enabled)
        {
            // From Here, The NPC will begin to attack the player
            if (nma.remainingDistance <= nma.stoppingDistance && playerDetected)
            {
                if (Current_Attack_Type == ATTACK_TYPE.HandToHand)
                {
                    if (!inFightingStance)
                    {
                        animator.SetBool("FightStance", true);
                        // Stopping the other loop by name keeps one attack loop per type change;
                        // this works only because both loops are started by string name.
                        StopCoroutine("StartMeleeAttack");
                        StartCoroutine("StartPunching");
                        inFightingStance = true;
                    }
                }
                else if (Current_Attack_Type == ATTACK_TYPE.MeleeWeapon)
                {
                    if (!inFightingStance)
                    {
                        animator.SetBool("FightStance", true);
                        StopCoroutine("StartPunching");
                        StartCoroutine("StartMeleeAttack");
                        inFightingStance = true;
                    }
                }
                else if (Current_Attack_Type == ATTACK_TYPE.RangedWeapon)
                {
                    // Ranged NPCs use no stance flag. They aim on every step, and LookAt keeps
                    // their own height, so they turn only around the vertical axis.
                    animator.SetBool("Aim", true);
                    
                    _transform.LookAt(new Vector3(gameManager.player.transform.position.x,
                        _transform.position.y, gameManager.player.transform.position.z));

                    // isFiring makes FireButton fire once per stay in range; leaving range clears
                    // it.
                    if (!rangedWeapons.isFiring)
                    {
                        rangedWeapons.isFiring = true;
                        rangedWeapons.FireButton();
                    }
                }
            }
            else if (nma.remainingDistance > nma.stoppingDistance && playerDetected)
            {
                if (inFightingStance)
                {
                    animator.SetBool("FightStance", false);
                    inFightingStance = false;
                }

                if (Current_Attack_Type == ATTACK_TYPE.RangedWeapon)
                {
                    animator.SetBool("Aim", false);
                    rangedWeapons.isFiring = false;
                }
            }
        }
    }
    #endregion

    public void SetCanBeHit()
    {
        canBeHit = false;
        StartCoroutine("CanBeHit");
    }

    public IEnumerator CanBeHit()
    {
        yield return new WaitForSeconds(0.4f);
        canBeHit = true;
    }

    #region HandToHand Combat Functions
    /// <summary>
    /// Each round waits Hand2Hand_Attack_Speed seconds, triggers PunchA, waits again, triggers
    /// PunchB, then starts a fresh copy of itself; with a speed of 3, the NPC punches every 3
    /// seconds. The chain ends when a new round finds isDead, or when it is stopped by name.
    /// </summary>
    public IEnumerator StartPunching()
    {
        if (!isDead)
        {
            // When the type has switched to melee, this round waits one more frame before its
            // punches.
            if (Current_Attack_Type == ATTACK_TYPE.MeleeWeapon)
            {
                yield return null;
            }

            yield return new WaitForSeconds(hand2handCombat.Hand2Hand_Attack_Speed);
            animator.SetTrigger("PunchA");

            yield return new WaitForSeconds(hand2handCombat.Hand2Hand_Attack_Speed);
            animator.SetTrigger("PunchB");

            StartCoroutine("StartPunching");
        }
    }
    #endregion

    #region MeleeWeapon Combat Functions
    // Controls Attack Animation
    public IEnumerator StartMeleeAttack()
    {
        // Follows the same self-restarting pattern as StartPunching, using Weapon_ReHit_Time and
        // the first two MeleeWeapon_Animation triggers, so the equipped weapon needs at least two
        // entries. Before each swing the NPC turns flat toward the player.
        if (!isDead)
        {
            if (Current_Attack_Type == ATTACK_TYPE.HandToHand)
            {
                yield return null;
            }

            yield return new WaitForSeconds(meleeWeapons.Current_Equipped_Weapon.Weapon_ReHit_Time);

            _transform.LookAt(new Vector3(gameManager.player.transform.position.x,
                _transform.position.y, gameManager.player.transform.position.z));

            animator.SetTrigger(meleeWeapons.Current_Equipped_Weapon.MeleeWeapon_Animation[0]);

            yield return new WaitForSeconds(meleeWeapons.Current_Equipped_Weapon.Weapon_ReHit_Time);

            _transform.LookAt(new Vector3(gameManager.player.transform.position.x,
                _transform.position.y, gameManager.player.transform.position.z));

            animator.SetTrigger(meleeWeapons.Current_Equipped_Weapon.MeleeWeapon_Animation[1]);

            StartCoroutine("StartMeleeAttack");
        }
    }

    /// <summary>
    /// Every 4 seconds it triggers GetHit and removes 50 health while health is positive, then
    /// restarts itself. For example, 120 becomes 70, then 20, then -30, which sets Dead.
    /// </summary>
    public IEnumerator StartGettingHit()
    {
        yield return new WaitForSeconds(4f);

        animator.SetTrigger("GetHit");

        if (hm.health > 0)
        {
            hm.health -= 50;
        }


        if (hm.health <= 0)
        {

            animator.SetBool("Dead", true);
        }

        StartCoroutine("StartGettingHit");
    }

    /// <summary>
    /// Opens the hit window for both forearm colliders. HitCheck damages only while hitting is true
    /// and clears it after a hit, so one window lands at most one hit.
    /// </summary>
    public void SetMeleeHittingTrue()
    {
        hitting = true;
        rightforearm.GetComponent<Collider>().enabled = true;
        leftforearm.GetComponent<Collider>().enabled = true;
    }

    public void SetMeleeHittingFalse()
    {
        hitting = false;
        rightforearm.GetComponent<Collider>().enabled = false;
        leftforearm.GetComponent<Collider>().enabled = false;
    }
    #endregion

    #region Alert Partners & Player Detected
    /// <summary>
    /// Acts for PlayerDetected or Both, and for Killed once this NPC is dead. Each partner needs an
    /// EnemyAI_Alternate, and only partners that are alive and have not yet detected the player
    /// are woken. A null entry in partners throws.
    /// </summary>
    public void AlertPartners()
    {
        if (alertPartnersAfter == AlertPartnersAfter.Both || 
            alertPartnersAfter == AlertPartnersAfter.PlayerDetected ||
            (alertPartnersAfter == AlertPartnersAfter.Killed && isDead))
        {
            for (int i = 0; i < partners.Length; i++)
            {
                if (partners[i].GetComponent<EnemyAI_Alternate>() != null)
                {
                    if (!partners[i].GetComponent<EnemyAI_Alternate>().isDead &&
                        !partners[i].GetComponent<EnemyAI_Alternate>().playerDetected)
                    {
                        // The partner's PlayerDetected sets its own playerDetected before alerting
                        // its partners, so alerts spread through chains without bouncing back to
                        // an NPC that is already alerted.
                        partners[i].GetComponent<EnemyAI_Alternate>().PlayerDetected();
                    }
                }
            }

            // Set even when partners is empty. In Killed mode with a live NPC this block is
            // skipped and the flag stays false, so GetHit's call after death still sends the
            // alert.
            partnersAlerted = true;
        }
    }

    // This is one of the most important function.
    // It controls the NPC behaviour once it has found the player,
    // like what weapons he is going to equip, who should he alert?
    // how the NPC is going to chase the player,
    // etc.
    public void PlayerDetected()
    {
        // Runs once per detection; ResetDetection clears playerDetected, which allows it to run
        // again.
        if (!isDead && !playerDetected)
        {
            NPCState = NPC_STATE.Player_Detected;
            playerDetected = true;

            // OnCollisionEnter's car kill needs this tag, and death changes it back to Untagged.
            gameObject.tag = "Enemy";

            if (animator)
            {
                animator.SetBool("StartAnim",false);
            }

            if (cacheRigibody)
            {
                cacheRigibody.isKinematic = false;
            }
        
            // Just incase I am using these naughty scripts
            if (GetComponent<RunCirclesNavMesh>() && GetComponent<RunCirclesNavMesh>().enabled)
            {
                GetComponent<RunCirclesNavMesh>().enabled = false;
            }

            if (GetComponent<PedestrianBehaviour>())
            {
                GetComponent<PedestrianBehaviour>().enabled = false;
            }

            if (aicc)
            {
                aicc.enabled = true;
                aicc.target = gameManager.player.transform;
            }

            // The chase speed is left unchanged only when the current special attack has recoil.
            // This path needs a HandToHandCombat component even on melee and ranged NPCs.
            if (RW_CurrentPlayerSpecialAttack)
            {
                if (!RW_CurrentPlayerSpecialAttack.EnemyHasRecoil)
                {
                    if (nma)
                    {
                        nma.speed = hand2handCombat.Hand2Hand_Attack_Speed;
                    }
                }
            }
            else
            {
                if (nma)
                {
                    nma.speed = hand2handCombat.Hand2Hand_Attack_Speed;
                }
            }

            if (!partnersAlerted)
            {
                AlertPartners();
            }

            if (Current_Attack_Type == ATTACK_TYPE.MeleeWeapon)
            {
                meleeWeapons.EquipMeleeWeapon();
            }
            else if (Current_Attack_Type == ATTACK_TYPE.RangedWeapon)
            {
                rangedWeapons.EquipRangedWeapon();
            }
            else
            {
                nma.stoppingDistance = hand2handCombat.Hand2Hand_AttackRange;
            }
        }
    }
    #endregion

    #region NPC Custom Functions
    // Defines the Idle State of NPC
    public void IdleWatch()
    {
        // Stops the NPC where it stands, with no target and zero speed, and turns
        // RunCirclesNavMesh back on if it is present.
        if (!isDead)
        {
            NPCState = NPC_STATE.Idle_Watch;
            animator.SetBool("StartAnim", true);

            aicc.target = null;

            nma.speed = 0f;

            if (GetComponent<RunCirclesNavMesh>() && 
                !GetComponent<RunCirclesNavMesh>().enabled)
            {
                GetComponent<RunCirclesNavMesh>().enabled = true;
            }

        }
    }

    /// <summary>
    /// A coroutine that does nothing for a dead or undetecting NPC. Otherwise it drops the target,
    /// stops both attack loops, clears the stance and aim flags and stops the agent, then turns
    /// vision back on after 7 seconds.
    /// </summary>
    public IEnumerator ResetDetection()
    {
        if (!isDead && playerDetected)
        {
            NPCState = NPC_STATE.Idle_Watch;

            aicc.target = null;

            EnemyVision.SetActive(false);
            foreach (PlayerDetected pd in EnemyVision.GetComponentsInChildren<PlayerDetected>())
            {
                pd.castLine = false;
            }
            playerDetected = false;

            hitting = false;

            StopCoroutine("StartMeleeAttack");
            StopCoroutine("StartPunching");

            animator.SetBool("FightStance", false);
            animator.SetBool("Aim", false);

            nma.speed = 0f;

            inFightingStance = false;

            yield return new WaitForSeconds(7f);

            EnemyVision.SetActive(true);
        }

        yield break;
    }

    // This is for Patrolling AI
    public void RunToPoint(Transform target)
    {
        // Points the NPC at a patrol target and moves it at speed 1.
        animator.SetBool("StartAnim", false);
        aicc.target = target;
        nma.speed = 1f;
    }

    /// <summary>
    /// _pwo must be non-null. Vacuum and explosion attacks slow the NPC to 0.2 and start
    /// ContinuousAttack while active, and release it with ChaseAgain when they end.
    /// EnemyGetHitDamage only records the weapon.
    /// </summary>
    public void RW_PlayerSpecialAttackHit(bool isActive, PlayerWeaponObject _pwo)
    {
        RW_CurrentPlayerSpecialAttack = _pwo;

        if (_pwo.RW_SA_Type == PlayerWeaponObject.RW_SpecialAttack_Type.EnemyVacuum)        // ----- EnemyVacuum
        {
            if (isActive)
            {
                nma.speed = 0.2f;
                StartCoroutine("ContinuousAttack");
            }
            else
            {
                ChaseAgain();
                StopCoroutine("ContinuousAttack");
            }
        }
        else if (_pwo.RW_SA_Type == PlayerWeaponObject.RW_SpecialAttack_Type.EnemyExplosion)  // ----- EnemyExplosion
        {
            if (isActive)
            {
                nma.speed = 0.2f;
                StartCoroutine("ContinuousAttack");
            }
            else
            {
                ChaseAgain();
                StopCoroutine("ContinuousAttack");
            }
        }
        else if (_pwo.RW_SA_Type == PlayerWeaponObject.RW_SpecialAttack_Type.EnemyGetHitDamage) // ----- EnemyGetHitDamage
        {

        }
    }

    /// <summary>
    /// Damages the NPC at once, then again every RW_SA_GetHitSpeed seconds until it is stopped. For
    /// example, damage 10 every 0.5 seconds is 20 health per second.
    /// </summary>
    IEnumerator ContinuousAttack()
    {
        GetHit(RW_CurrentPlayerSpecialAttack.W_DamageAmount, RW_CurrentPlayerSpecialAttack.W_ShowBlood);

        yield return new WaitForSeconds(RW_CurrentPlayerSpecialAttack.RW_SA_GetHitSpeed);

        StartCoroutine("ContinuousAttack");
    }

    /// <summary>
    /// Scheduled 1 second after a staggering hit, it restores the chase speed for a living NPC.
    /// </summary>
    public void ChaseAgain()
    {
        if (!isDead)
        {
            nma.speed = hand2handCombat.Hand2Hand_Attack_Speed;
        }
    }
    #endregion

    #region GetHIT
    // One of the most important function.
    // This function controls what happens when the Enemy gets hit,
    // like Special Attack of the player, Gun, knife, rpg, ev_strike, etc.
    public void GetHit(int damage, bool showBlood = true)
    {
        if (animator)
        {
            animator.SetBool("StartAnim", false);
        }

        hitting = false;

        // Without a special attack, or with one that has no recoil, every hit stops the agent for
        // 1 second and retriggers GetHit; a recoil attack staggers the NPC only on its killing
        // hit.
        if (RW_CurrentPlayerSpecialAttack)
        {
            if (!RW_CurrentPlayerSpecialAttack.EnemyHasRecoil)
            {
                nma.speed = 0f;
                Invoke("ChaseAgain", 1f);
                animator.ResetTrigger("GetHit");
                animator.SetTrigger("GetHit");
            }
        }
        else
        {
            nma.speed = 0f;
            Invoke("ChaseAgain", 1f);
            animator.ResetTrigger("GetHit");
            animator.SetTrigger("GetHit");
        }

        // For example, 100 health and 30 damage leaves 70 and the NPC lives; 1000 damage gives
        // -900, which takes the death branch and is clamped to 0 below.
        if (!isUnKillable && hm.health > 0)
        {
            hm.health -= damage; 
        }

        // If the NPC is not dead
        if (hm.health > 0)
        {
            if (showBlood)
            {
                // The offsets are added in world space and do not follow the NPC's facing.
                Instantiate(bloodParticle,
               new Vector3(_transform.position.x + 0.007f, _transform.position.y + 1.37f,
               _transform.position.z - 0.13f), Quaternion.identity);

                Instantiate(bloodSplash_Ground,
                    new Vector3(_transform.position.x, _transform.position.y + 0.1f,
                    _transform.position.z), Quaternion.identity);
            }
         
            // Play Random GetHit_Sound
            GetComponent<AudioSource>().PlayOneShot(getHitAudio[UnityEngine.Random.Range(0, getHitAudio.Length)]);

            // If the player is not currently detected by the NPC and the NPC gets hit by Player
            // then DETECT the player
            if (!playerDetected)
            {
                // Hitting an unaware NPC makes it detect the player.
                PlayerDetected();
            }

        } // End of If hm.health.. > 0
        else    // Now NPC is forced to Die
        {
            // NPC Dies here 
            if (RW_CurrentPlayerSpecialAttack)
            {
                if (RW_CurrentPlayerSpecialAttack.EnemyHasRecoil)
                {
                    nma.speed = 0f;
                    Invoke("ChaseAgain", 1f);
                    animator.ResetTrigger("GetHit");
                    animator.SetTrigger("GetHit");
                }

                // This plays custom animation when we call a function from RW_PlayerSpecialAttack
                if (RW_CurrentPlayerSpecialAttack.RW_SA_Type == PlayerWeaponObject.RW_SpecialAttack_Type.EnemyVacuum)	// ------ EnemyVacuum
                {
                    // The NPC is parented to the player and its local position is tweened over 1.5
                    // seconds to the equipped weapon's spawn point, or to weapon 0. Meanwhile its
                    // hips shrink to zero over 1 second, and Disable runs at 1.5 seconds instead
                    // of after DisableTime.
                    TweenPosition T_TweenPosition = gameObject.AddComponent<TweenPosition>();
                    TweenScale T_TweenScale = ModelRigHips.gameObject.AddComponent<TweenScale>();

                    // SetParent keeps the world position, so the localPosition read next is
                    // relative to the player.
                    _transform.SetParent(gameManager.player.transform);

                    T_TweenPosition.ignoreTimeScale = false;
                    T_TweenPosition.from = _transform.localPosition;

                    if (gameManager.PS.PlayerWeapons[gameManager.PS.CurrentEquippedWeapon].ProjectileSpawnPoint)
                    {
                        T_TweenPosition.to = gameManager.PS.PlayerWeapons[gameManager.PS.CurrentEquippedWeapon].ProjectileSpawnPoint.localPosition;
                    }
                    else
                    {
                        T_TweenPosition.to = gameManager.PS.PlayerWeapons[0].transform.localPosition;
                    }

                    T_TweenPosition.duration = 1.5f;

                    T_TweenScale.ignoreTimeScale = false;
                    T_TweenScale.from = ModelRigHips.transform.localScale;
                    T_TweenScale.to = Vector3.zero;
                    T_TweenScale.duration = 1f;
                    DontDisableOnDeath = true;
                    Invoke("Disable", 1.5f);
                }
                else if (RW_CurrentPlayerSpecialAttack.RW_SA_Type == PlayerWeaponObject.RW_SpecialAttack_Type.EnemyExplosion) 	// ------ EnemyExplosion
                {
                    // Spawns the optional effect as a child, scales the hips up fivefold over 0.6
                    // seconds, and disables the NPC when the tween ends.
                    if (RW_CurrentPlayerSpecialAttack.OnEnemyDeathFx)
                    {
                        Instantiate(RW_CurrentPlayerSpecialAttack.OnEnemyDeathFx, _transform);
                    }

                    TweenScale T_TweenScale = ModelRigHips.gameObject.AddComponent<TweenScale>();
                    T_TweenScale.ignoreTimeScale = false;
                    T_TweenScale.from = ModelRigHips.transform.localScale;
                    T_TweenScale.to = ModelRigHips.transform.localScale * 5f;
                    T_TweenScale.duration = 0.6f;
                    DontDisableOnDeath = true;
                    Invoke("Disable", 0.6f);
                }

            } // End of RW_CurrentPlayerSpecialAttack

            // Stop Punching, if the NPC is killed while Punching
            StopCoroutine("StartPunching");

            hitting = false;
            // Clamps negative health to 0 so health readers see zero.
            hm.health = 0;

            // Later hits on a corpse re-enter this death branch, and this guard keeps the kill
            // bookkeeping to one run; the component shutdown below repeats on each such hit.
            if (!isDead)
            {
                isDead = true;
                // Untagging the NPC keeps the car check in OnCollisionEnter from firing on the
                // corpse.
                gameObject.tag = "Untagged";
                // Killing a levelFailIfKilled NPC starts LevelFailed.
                if (levelFailIfKilled)
                {
                    gameManager.StartCoroutine("LevelFailed", 1);
                }
                // Runs before the comparisons below, so they read enemiesDefeated as EnemyKilled
                // left it.
                if (incrementEnemiesKilled)
                {
                    gameManager.EnemyKilled();
                }

                // Cool FeatureS: Instantiate objects *
                for (int i = 0; i < instantiateObject.Length; i++)
                {
                    // Each matching entry is cloned 0.1 above the NPC and activated.
                    // ThisEnemyKilled always spawns, AllEnemiesKilled spawns when enemiesDefeated
                    // equals levelEnemies, and NumberOfEnemies with a count of 3 spawns only on
                    // the death that makes enemiesDefeated exactly 3.
                    if (instantiateAfter[i] == EnableAfter.AllEnemiesKilled)
                    {
                        if (gameManager.enemiesDefeated == gameManager.levelEnemies)
                        {
                            GameObject go = Instantiate(instantiateObject[i].gameObject);
                            go.transform.position = new Vector3(_transform.position.x,
                                _transform.position.y + 0.1f, _transform.position.z);
                            go.SetActive(true);
                        }
                    }
                    else if (instantiateAfter[i] == EnableAfter.NumberOfEnemies)
                    {
                        if (gameManager.enemiesDefeated == InstantiateAfter_NoKilled[i])
                        {
                            GameObject go = Instantiate(instantiateObject[i].gameObject);
                            go.transform.position = new Vector3(_transform.position.x,
                                _transform.position.y + 0.1f, _transform.position.z);
                            go.SetActive(true);
                        }
                    }
                    else if (instantiateAfter[i] == EnableAfter.ThisEnemyKilled)
                    {
                        GameObject go = Instantiate(instantiateObject[i].gameObject);
                        go.transform.position = new Vector3(_transform.position.x,
                            _transform.position.y + 0.1f, _transform.position.z);
                        go.SetActive(true);
                    }
                }

                if (gameManager.enemiesDefeated == gameManager.levelEnemies)
                {
                    AllKilled.Invoke();
                }

                if (gameManager.enemiesDefeated == NoKilled)
                {
                    NoOfKilled.Invoke();
                }

                // Fires after the AllKilled and NoOfKilled checks.
                ThisKilled.Invoke();
            }

            // The right forearm must have a Collider and a HitCheck.
            rightforearm.GetComponent<Collider>().enabled = false;
            rightforearm.GetComponent<HitCheck>().enabled = false;

            animator.SetBool("Dead", true);

            // Just in case I am using these naughty scripts
            if (GetComponent<RunCirclesNavMesh>())
            {
                GetComponent<RunCirclesNavMesh>().enabled = false;
            }

            if (aicc)
            {
                aicc.enabled = false;
            }

            if (nma)
            {
                nma.speed = 0f;
            }

            if (GetComponent<CapsuleCollider>())
            {
                GetComponent<CapsuleCollider>().enabled = false;
            }

            // Disabling this component stops FixedUpdate from driving attacks on the corpse.
            if (GetComponent<EnemyAI_Alternate>())
            {
                GetComponent<EnemyAI_Alternate>().enabled = false;
            }

            if (cacheRigibody)
            {
                cacheRigibody.isKinematic = true;
            }

            if (nma)
            {
                nma.enabled = false;
            }

            // Disable the Enemy Icon/Sprite on the minimap
            spriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>();

            for (int i = 0; i < spriteRenderers.Length; i++)
            {
                // Only active child sprites named "radarSprite" are found and hidden.
                if (spriteRenderers[i].transform.name == "radarSprite")
                {
                    spriteRenderers[i].transform.gameObject.SetActive(false);
                }
            }

            if (!DontDisableOnDeath)
            {
                Invoke("Disable", DisableTime);
            }
        }

        // Runs after any death above, so Killed mode sees isDead and alerts the partners.
        if (!partnersAlerted)
        {
            AlertPartners();
        }
    } // End of GetHit

    // Kills the NPC without blood, called from an animation event
    public void CallGetHitFromAnimator()
    {
        // 1000 damage kills any killable NPC whose health is 1000 or less.
        GetHit(1000, false);
    }

    /// <summary>
    /// Detaches the death particle so it outlives the NPC, and restores the original parent before
    /// deactivating, which undoes a vacuum death's reparenting.
    /// </summary>
    public void Disable()
    {
        if (OnDeathParticle)
        {
            OnDeathParticle.transform.parent = null;
            OnDeathParticle.SetActive(true);
        }

        _transform.SetParent(InitialParent);
        gameObject.SetActive(false);
    }
    #endregion

    private void OnMouseDown()
    {
        // Turns the player to face the clicked NPC; this needs a collider on the NPC.
        gameManager.player.transform.LookAt(_transform);
    }

    void OnCollisionEnter(Collision col)
    {
        // Enemy Killed by Collision 
        for (int i = 0; i < OnCollsionHit_Tags.Length; i++)
        {
            // maxHealth damage kills an NPC at full health; a tag listed twice applies the hit
            // twice.
            if (col.gameObject.CompareTag(OnCollsionHit_Tags[i]))
            {
                GetHit(GetComponent<HealthManager>().maxHealth, false);
            }
        }

        // Only a detected, living NPC (tagged Enemy) hit by an enabled vehicle controller is
        // killed, with blood.
        if (col.gameObject.CompareTag("PlayerCar") &&
            gameObject.CompareTag("Enemy")
            && col.gameObject.GetComponent<EVP.VehicleController>() &&
            col.gameObject.GetComponent<EVP.VehicleController>().enabled)
        {
            // Enemy gets killed when hit by the Player Car
            GetHit(hm.maxHealth, true);
        }
    }

    /// <summary>
    /// true shows vision, and shows the health bar only outside video mode and only for killable
    /// NPCs; false hides both.
    /// </summary>
    public void ActivateEnemyMode(bool isEnemy)
    {
        if (isEnemy)
        {
            EnemyVision.SetActive(true);

            if (!gameManager.GameVideoMode)
            {
                if (!isUnKillable)
                {
                    HealthBarRoot.SetActive(true);
                }
            }
            else
            {
                HealthBarRoot.SetActive(false);
            }
        }
        else
        {
            EnemyVision.SetActive(false);
            HealthBarRoot.SetActive(false);
        }
    }
}
