using UnityEngine;
using Invector.CharacterController;

/// <summary>
/// Drives throw timing from the state's normalized time; only the Player type acts.
/// </summary>
public class RangeThrowAttack_StateScript : StateMachineBehaviour 
{
    public float startFire;
    public float endFire;
    public float allowMovementAt;
    public CharacterType characterType;

    public enum CharacterType
    { Player, EnemyAlternate_AI };

    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Plays the equipped throwable's sound once per state entry, if it has an AudioSource.
        if(characterType == CharacterType.Player && animator.GetComponent<PlayerScript>().PlayerWeapons[
            animator.GetComponent<PlayerScript>().CurrentEquippedThrowableWeapon].W_AudioSource)
        {
            animator.GetComponent<PlayerScript>().PlayerWeapons[
               animator.GetComponent<PlayerScript>().CurrentEquippedThrowableWeapon].W_AudioSource.Play();
        }
    }

     // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
     override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
     {
        // ThrowBladesFire is called on every frame inside the window, not once.
        if (stateInfo.normalizedTime >= startFire && stateInfo.normalizedTime <= endFire)
        {
            if (characterType == CharacterType.Player)
            {
                animator.GetComponent<PlayerScript>().ThrowBladesFire();
            }
        }
        else if (stateInfo.normalizedTime > endFire)
        {
            if (characterType == CharacterType.Player)
            {
                animator.GetComponent<PlayerScript>().ThrowWeaponAttack_End();
            }
        }

        // Checked separately from the window, so if allowMovementAt is below endFire, the attack
        // can end while the fire window is still open; it repeats every frame.
        if (stateInfo.normalizedTime > allowMovementAt)
        {
            if (characterType == CharacterType.Player)
            {
                animator.GetComponent<PlayerScript>().ThrowWeaponAttack_End();
            }
        }
     }

    // OnStateExit is called before OnStateExit is called on any state inside this state machine
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {       }
}
