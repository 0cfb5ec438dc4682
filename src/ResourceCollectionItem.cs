using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each hit subtracts DamageAmount. At zero or below, the item is knocked away, fires its
/// completion events, and is switched off after ObjectDisableTime.
/// </summary>
public class ResourceCollectionItem : MonoBehaviour {

    public GameManager GM;
    public CollectionItemType ResourceType;
    [Tooltip("Health needed for CutDown/Disintegrate Items.")]
    public int ResourceHealth;
    [Tooltip("DamageAmount needed for CutDown/Disintegrate Items.")]
    public int DamageAmount;
	public AudioClip HitAudio;
	public AudioClip FinalHitAudio; 
	public ParticleSystem HitParticle;
	public ParticleSystem FinalHitParticle;
    [Tooltip("The time after which the GameObject will disappear.")]
    public float ObjectDisableTime = 5.0f;

    [System.Serializable]
    public class TriggerEvents : UnityEngine.Events.UnityEvent {};
    [SerializeField]
    public TriggerEvents OnCompletionEvents;

    private AudioSource ObjectAudioSource;

    public enum CollectionItemType
    {
        Tree,
        None
    };

    // Use this for initialization
    void Start () {
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        ObjectAudioSource = GetComponent<AudioSource>(); 
	}
	
	// Apply hit damage and effects on the resource collection items
	public void ApplyHitDamage (Transform WeaponTransform) 
	{
	    ResourceHealth -= DamageAmount;
	
        // Apply hit sound and particle effects
		if(HitAudio)
		{
			ObjectAudioSource.PlayOneShot(HitAudio);
		}
		
		if(HitParticle)
		{
			Instantiate(HitParticle, WeaponTransform.position, WeaponTransform.rotation);
    	}

    	if(ResourceHealth<=0)
    	{
            transform.tag = "Untagged";
            gameObject.layer = 24;
            Rigidbody rig = gameObject.AddComponent<Rigidbody>();

            // Get cannon - Player diff and feed into the force direction
            Vector3 playerToItem = transform.position - GM.player.transform.position;
                Vector3 forceDirection = new Vector3(playerToItem.x, transform.forward.y, playerToItem.z);

            // Apply force on the item creating a cannon effect
            rig.drag = 1.5f; 
            rig.angularDrag = 0.1f; 
            rig.mass = 100f; // Based on the weight
            
            rig.AddForce(forceDirection * 2.0f, ForceMode.VelocityChange);
            // The impulse is divided by the mass of 100 and applied along local axes, so it adds
            // only a small local nudge.
            rig.AddRelativeForce(forceDirection * 1.0f, ForceMode.Impulse);
                        
            if(FinalHitAudio)
			{
				ObjectAudioSource.PlayOneShot(FinalHitAudio);
			}
            
            if(FinalHitParticle)
			{
				Instantiate(FinalHitParticle, WeaponTransform.position, WeaponTransform.rotation);
    		}

			StartCoroutine("DisableObject");
        }
    }

    // Disable object
	IEnumerator DisableObject()
	{
		// Completion events fire at once, before the disable delay.
		OnObjectCollectedActions();
		// Scaled time, so a pause delays the disable.
		yield return new WaitForSeconds(ObjectDisableTime); 
		
		// Disable the GameObject after ObjectDisableTime seconds
		gameObject.SetActive(false);
	}
	
    // Unity Actions that run within the scene
	void OnObjectCollectedActions () 
	{
	    OnCompletionEvents.Invoke();
	}
}
