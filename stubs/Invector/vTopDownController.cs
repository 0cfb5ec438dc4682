// Replacement for the Invector Third Person Controller asset-store package: the player's top-down controller.
using UnityEngine;
using UnityEngine.Events;

namespace Invector.CharacterController
{
    /// <summary>
    /// Holds health, input flags and an Animator, and turns calls into Animator parameters,
    /// crossfades and PlayerScript's can-shoot switch; unlike Invector's controller, which moves
    /// the character from input, this stub moves nothing itself. Here CustomDamage only lowers
    /// currentHealth and, once it reaches zero, sets isDead, locks input, sets the animator's
    /// isDead and raises onDead; later hits are ignored.
    /// </summary>
    public class vTopDownController : vThirdPersonMotor
    {
        public Animator animator;
        public TouchJoystick joystick;
        public bool crouch;
        public bool isWalkOnly;
        public bool receiveLeftStickInput = true;
        public bool lockInput;
        public bool isDead;
        public UnityEvent onDead = new UnityEvent();

        void Awake()
        {
            if (animator == null)
            {
                animator = GetComponent<Animator>();
            }
            if (currentHealth == 0f)
            {
                currentHealth = maxHealth;
            }
        }

        public void CustomDamage(int damage)
        {
            if (isDead)
            {
                return;
            }
            currentHealth -= damage;
            if (currentHealth <= 0f)
            {
                isDead = true;
                lockInput = true;
                animator.SetBool("isDead", true);
                onDead.Invoke();
            }
        }

        // 0 pauses the input, 1 resumes it.
        public void PauseGame(int val)
        {
            lockInput = val == 0;
        }

        public void WalkRun()
        {
            isWalkOnly = !isWalkOnly;
        }

        public void SetFiringStart(int id)
        {
            animator.SetInteger("WeaponShootID", id);
            animator.SetBool("isFiring", true);
        }

        public void SetFiringStop()
        {
            animator.SetBool("isFiring", false);
        }

        // The throw state's StateMachineBehaviour (RangeThrowAttack_StateScript) drives the throw.
        public void ThrowBladesAnimationStart(int id)
        {
            animator.SetInteger("ThrowAttackID", id);
            animator.CrossFade("ThrowAttack", 0.1f);
        }

        public void ThrowBladesAnimationEnd()
        {
            animator.CrossFade("Free Movement", 0.1f);
        }

        public void SetKnockoutStart()
        {
            animator.SetBool("Knockout", true);
        }

        public void SetKnockoutEnd()
        {
            animator.SetBool("Knockout", false);
        }

        public void SetCounterKnockoutStart()
        {
            animator.SetBool("CounterKnockout", true);
        }

        public void SetCounterKnockoutEnd()
        {
            animator.SetBool("CounterKnockout", false);
        }

        public void SetCounterKnockout2Start()
        {
            animator.SetBool("CounterKnockout2", true);
        }

        public void SetCounterKnockout2End()
        {
            animator.SetBool("CounterKnockout2", false);
        }

        public void SetMeleeAttack_Start(int id)
        {
            animator.SetInteger("MeleeAttackID", id);
            animator.SetBool("isMeleeAttacking", true);
        }

        public void SetMeleeAttack_End()
        {
            animator.SetBool("isMeleeAttacking", false);
        }

        public void W_SetDeEquipWeapon()
        {
            animator.SetBool("W_Equip", false);
            GetComponent<PlayerScript>().W_PlayerCanShoot(false);
        }

        public void W_SetEquipWeapon(int animationId)
        {
            animator.SetInteger("W_AnimID", animationId);
            animator.SetBool("W_Equip", true);
            GetComponent<PlayerScript>().W_PlayerCanShoot(true);
        }

        public void W_SetUseWeapon(bool isUsing, int id)
        {
            animator.SetInteger("W_ID", id);
            animator.SetBool("W_Use", isUsing);
        }

        public void W_SetReloadWeapon(int id)
        {
            animator.SetInteger("W_ID", id);
            animator.SetBool("W_Reload", true);
            GetComponent<PlayerScript>().W_PlayerCanShoot(false);
        }

        public void W_SetReloadWeapon_End(int id)
        {
            animator.SetBool("W_Reload", false);
            GetComponent<PlayerScript>().W_PlayerCanShoot(true);
        }
    }
}
