/*
 * A trigger zone that tracks two targets. Colliders whose tag is in targetTags make Special_button
 * interactable. Objects whose name contains D_ show Action_button as a pickup, but only when no
 * pickup is offered yet and the player's PlayerScript reports neither a dynamic action nor
 * crouching. Each target is cleared only when that same object leaves the zone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;

public class SpecialAttackZoneScript : MonoBehaviour 
{
    public List<string> targetTags;
    public Button Special_button;
    public Button Action_button;
    public GameObject currentTarget;
    public GameObject currentTarget_Dynamic;
    public GameObject Player_parent;

    public InteractionType interactionType;
    public enum InteractionType
    {
        None, allowPick
    }

	// Use this for initialization
	void Start () 
    {
		
	}
	
    void OnTriggerEnter(Collider col)
    {
        // A tag match wins, so a tagged object whose name also contains D_ is never offered as a
        // pickup.
        if (targetTags.Contains(col.gameObject.tag))
        {
            // A newer tagged object replaces the previous target, and the earlier object's exit
            // then no longer disables the button.
            currentTarget = col.gameObject;
            Special_button.interactable = true;
        }

        else if (col.gameObject.name.Contains("D_"))
        {
            if (interactionType != InteractionType.allowPick && !Player_parent.GetComponent<PlayerScript>().inDynamicAction && !Player_parent.GetComponent<PlayerScript>().vtdc.crouch)
            {
                interactionType = InteractionType.allowPick;
                Action_button.gameObject.SetActive(true);
                currentTarget_Dynamic = col.gameObject;
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject == currentTarget)
        {
            currentTarget = null;
            Special_button.interactable = false;
        }

        if (col.gameObject == currentTarget_Dynamic)
        {
            // Only the offered "D_" object leaving clears it. During a dynamic action, leaving
            // keeps the pickup offered.
            if (interactionType == InteractionType.allowPick && !Player_parent.GetComponent<PlayerScript>().inDynamicAction)
            {
                Action_button.gameObject.SetActive(false);
                interactionType = InteractionType.None;
                currentTarget_Dynamic = null;
            }
        }
    }
}
