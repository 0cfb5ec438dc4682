/*
 * Holds a level's running state (cash, lockpicks, enemy and health counts) and checks it against
 * the level goal, ending the level through the LevelComplete and LevelFailed coroutines. UseItem
 * turns the item currently in range into a purchase, charging through RemoveCash and updating the
 * player's health or weapon data. Many public methods are thin relays that look up a component on
 * player at each call and forward to it. Skipping a cutscene relies on a CutSceneManager_New on
 * this same GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Invector;
using Invector.CharacterController;

public class GameManager : MonoBehaviour
{
	public GameObject minimapCam;
	public GameObject player;
	[HideInInspector]
	public PlayerScript PS;
	public GameObject player_Cam;
	public GameObject car_Cam;
	public GameObject currentCar;
	public GameObject[] carControllers;
	/// <summary>
	/// Trigger area that ConversationComplete and ConversationUpdate forward to; it must be set
	/// before either is called.
	/// </summary>
	public TriggerActionScript_Old currentAreaOfBreak;
	public UIController uicontroller;
	public AudioSource[] audioManager;

	[Header( "==================== Inventory / Level Data ====================" )]
	[Tooltip( "Current Interactable Item in your Range" )]
	public vHealthItem currentItem;
	public int enemiesDefeated,levelEnemies ;
	public float cashRequired, cashEarned;
	public int HealthConsumed, healthRequired;
	public int lockpickCount, lockPickRequired;
	[Tooltip( "Level will complete if all enemies are killed" )]
	public bool allKilledComplete;
	/// <summary>
	/// The original intensity is captured in Start so DimDL can fade back to exactly that value.
	/// </summary>
	public Light MainDirectionalLight;float MDL_OriginalIntensity;
	int graphicsQuality;
	public bool GameVideoMode;
	public bool LevelCompleteIfPlayerKilled;
	[Tooltip("If allow then level will not failed if gun is fired on streets")]
	public bool allowPublic_Firing = true;
	// Use this for initialization
	void Start()
	{
    Screen.SetResolution(1024, 576, true);
		graphicsQuality = PlayerPrefs.GetInt( "Graphics" , 1 );
		MDL_OriginalIntensity = MainDirectionalLight.intensity;
		// The saved cash is read and then replaced by 500, so the counter always starts the level
		// at 500.
		cashEarned = PlayerPrefs.GetFloat( "CashEarned" , 100  );
		cashEarned = 500;
		uicontroller.cash_text_UI.GetComponent<Text>().text = cashEarned.ToString() + "$";
		PS = player.GetComponent<PlayerScript>();
	}
	IEnumerator Thunder()
	{
		// Realtime waits keep the flashes running while Time.timeScale is 0; the coroutine
		// restarts itself by name, flashing roughly every 5.3 s until stopped.
		yield return new WaitForSecondsRealtime( 5f );
		RenderSettings.ambientLight = Color.white;
		yield return new WaitForSecondsRealtime( 0.1f );
		RenderSettings.ambientLight = Color.grey;
		yield return new WaitForSecondsRealtime( 0.1f );
		RenderSettings.ambientLight = Color.white;
		yield return new WaitForSecondsRealtime( 0.1f );
		RenderSettings.ambientLight = Color.grey;
		StartCoroutine( "Thunder" );
	}
	public void AddCash( float amount )
	{
		// The limit is tested before adding, so it can be passed: 990 plus 50 gives 1040, after
		// which AddCash does nothing.
		if ( cashEarned <= 999 )
		{
			audioManager[0].Play();
			cashEarned += amount;
			uicontroller.cash_text_UI.GetComponent<Text>().text =  cashEarned.ToString() + "$";
			PlayerPrefs.SetFloat( "CashEarned" , cashEarned );
			// Cash gains also recheck objectives, so with allKilledComplete set and every enemy
			// down, each pickup starts another LevelComplete.
			CheckObjectives();
		}
	}
	public void RemoveCash( float amount )
	{
		// Only the balance is checked, not the amount, so 30 minus 50 leaves -20; further removals
		// are then ignored until cash is added.
		if ( cashEarned > 0 )
		{
			cashEarned -= amount;
			uicontroller.cash_text_UI.GetComponent<Text>().text = cashEarned.ToString() + "$";
			PlayerPrefs.SetFloat( "CashEarned" , cashEarned );
		}
	}
	public void AddLockPick( int amount )
	{
		if ( lockpickCount < 100 )
		{
			lockpickCount += amount;
			uicontroller.lockPick_Count_UI.GetComponent<Text>().text = lockpickCount.ToString();
		}
	}
	public void RemoveLockPick( int amount )
	{
		if ( lockpickCount > 0 )
		{
			lockpickCount -= amount;
			uicontroller.lockPick_Count_UI.GetComponent<Text>().text = lockpickCount.ToString();
		}
	}
	public void EnemyKilled()
	{
		enemiesDefeated++;
		uicontroller.people_text_UI.GetComponent<Text>().text = enemiesDefeated + " / " + levelEnemies;
		CheckObjectives();

	}
	public void CheckObjectives()
	{
		if ( allKilledComplete )
		{
			// Exact equality, so LevelComplete is started on every call made while the two counts
			// match.
			if ( enemiesDefeated == levelEnemies )
			{
				StartCoroutine( "LevelComplete", 1 );
			}
		}
	}
	/// <summary>
	/// Every item type disables the item's collider and buy button, clears its text and calls its
	/// ActivateItemUse after 1 s.
	/// </summary>
	public void UseItem()
	{
		if ( currentItem )
		{
			if ( currentItem.Item_Type == vHealthItem.ItemType.Health )
			{
				Invector.vCharacter vc = player.GetComponent<Invector.vCharacter>();
				// Health is sold only below maxHealth; at full health nothing happens and nothing
				// is charged.
				if ( vc.currentHealth < vc.maxHealth )
				{
					HealthConsumed++;
					vc.currentHealth += currentItem.value;
					currentItem.hud.GetComponent<vHUDController>().GetHealth( vc.currentHealth );
					RemoveCash( currentItem.item_cost );
					currentItem.GetComponent<AudioSource>().Play();
					currentItem.GetComponent<Collider>().enabled = false;
					currentItem.buyButton.SetActive( false );
					currentItem.buyText.text = string.Empty;
					currentItem.Invoke( "ActivateItemUse" , 1 );
					// HealthConsumed counts health purchases over the level; NoOfBought fires when
					// it equals the item's noOfBought, and ThisBought fires on every purchase.
					if ( HealthConsumed == currentItem.noOfBought )
					{
						currentItem.NoOfBought.Invoke();
					}
					currentItem.ThisBought.Invoke();
				}
				else
				{
				}
			}
			if ( currentItem.Item_Type == vHealthItem.ItemType.LockPick )
			{
				// The value is truncated to an int, so 2.9 gives 2 lockpicks.
				AddLockPick( ( int ) currentItem.value );
				RemoveCash( currentItem.item_cost );
				currentItem.GetComponent<AudioSource>().Play();
				currentItem.GetComponent<Collider>().enabled = false;
				currentItem.buyButton.SetActive( false );
				currentItem.buyText.text = string.Empty;
				currentItem.Invoke( "ActivateItemUse" , 1 );
			}
			if ( currentItem.Item_Type == vHealthItem.ItemType.MeleeWeapon )
			{
				currentItem.GetComponent<AudioSource>().Play();
				currentItem.GetComponent<Collider>().enabled = false;
				currentItem.buyButton.SetActive( false );
				currentItem.buyText.text = string.Empty;
				currentItem.Invoke( "ActivateItemUse" , 1 );
				// The unlock and charge only happen when the item's GameObject name contains
				// "melee"; otherwise only the sound and the hiding steps run.
				if ( currentItem.name.Contains( "melee" ) )
				{
					player.GetComponent<PlayerScript>().MeleeWeaponMeshes[currentItem.buyid].isAvailable = true;
					RemoveCash( currentItem.item_cost );
				}
			}
			if ( currentItem.Item_Type == vHealthItem.ItemType.ThrowWeapon )
			{
				currentItem.GetComponent<AudioSource>().Play();
				currentItem.GetComponent<Collider>().enabled = false;
				currentItem.buyButton.SetActive( false );
				currentItem.buyText.text = string.Empty;
				currentItem.Invoke( "ActivateItemUse" , 1 );
				if ( currentItem.name.Contains( "throwable" ) )
				{
					// The first purchase charges full cost, unlocks the weapon and fills roundLeft
					// to maxRounds; later purchases only refill at half cost, e.g. 200 then 100.
					// Ranged weapons below follow the same rule.
					if ( player.GetComponent<PlayerScript>().ThrowWeaponPrefabs[currentItem.buyid].isAvailable == false )
					{
						RemoveCash( currentItem.item_cost );
						player.GetComponent<PlayerScript>().ThrowWeaponPrefabs[currentItem.buyid].isAvailable = true;
						player.GetComponent<PlayerScript>().ThrowWeaponPrefabs[currentItem.buyid].roundLeft = player.GetComponent<PlayerScript>().ThrowWeaponPrefabs[currentItem.buyid].maxRounds;
					}
					else
					{
						RemoveCash( currentItem.item_cost / 2 );
						player.GetComponent<PlayerScript>().ThrowWeaponPrefabs[currentItem.buyid].roundLeft = player.GetComponent<PlayerScript>().ThrowWeaponPrefabs[currentItem.buyid].maxRounds;
					}
				}
			}
			if ( currentItem.Item_Type == vHealthItem.ItemType.RangedWeapon )
			{
				currentItem.GetComponent<AudioSource>().Play();
				currentItem.GetComponent<Collider>().enabled = false;
				currentItem.buyButton.SetActive( false );
				currentItem.buyText.text = string.Empty;
				currentItem.Invoke( "ActivateItemUse" , 1 );
				if ( currentItem.name.Contains( "ranged" ) )
				{
					if ( player.GetComponent<PlayerScript>().RangedWeaponMeshes[currentItem.buyid].isAvailable == false )
					{
						RemoveCash( currentItem.item_cost );
						player.GetComponent<PlayerScript>().RangedWeaponMeshes[currentItem.buyid].isAvailable = true;
						player.GetComponent<PlayerScript>().RangedWeaponMeshes[currentItem.buyid].roundLeft = player.GetComponent<PlayerScript>().RangedWeaponMeshes[currentItem.buyid].maxRounds;
					}
					else
					{
						RemoveCash( currentItem.item_cost / 2);
						player.GetComponent<PlayerScript>().RangedWeaponMeshes[currentItem.buyid].roundLeft = player.GetComponent<PlayerScript>().RangedWeaponMeshes[currentItem.buyid].maxRounds;
					}
				}
			}
		}
	}
	public IEnumerator LevelComplete( int delay )
	{
		// WaitForSeconds uses scaled time, so the delay does not count down while Time.timeScale
		// is 0.
		yield return new WaitForSeconds( delay );
		player.GetComponent<vThirdPersonMotor>().timeScale = 0f;
		uicontroller.LevelComplete();
	}
	public IEnumerator LevelFailed( int delay )
	{
		
		// With LevelCompleteIfPlayerKilled set, a failure becomes a completion after the same
		// delay, with the summary panel hidden first.
		if ( !LevelCompleteIfPlayerKilled )
		{
			yield return new WaitForSeconds( delay );
			// If the player object is gone, the global Time.timeScale is frozen instead of the
			// motor's timeScale field.
			if ( player )
			{
				player.GetComponent<vThirdPersonMotor>().timeScale = 0f;
			}
			else
			{
				Time.timeScale = 0f;
			}
			uicontroller.LevelFailed();
		}
		else
		{
			uicontroller.SummaryPointUI.SetActive( false );
			StartCoroutine( "LevelComplete" , delay );
		}
	}
	/// <summary>
	/// Start the coroutines by name, passing the delay in seconds.
	/// </summary>
	public void LevelComplete_Direct( int delay )
	{
		StartCoroutine( "LevelComplete" , delay );
	}
	public void LevelFailed_Direct( int delay )
	{
		StartCoroutine( "LevelFailed" , delay );
	}
	public void PauseGame( int val )
	{
		player.GetComponent<vTopDownController>().PauseGame( val );
	}
	public void ConversationComplete()
	{
		currentAreaOfBreak.ConversationCompleted_OK();
	}
	public void ConversationUpdate()
	{
		currentAreaOfBreak.UpdatePointText();
	}
	public void SummaryPointUpdate( string SummaryText )
	{
		uicontroller.SummaryPointText.text = SummaryText;
		// The text is assigned first; null hides the panel, while any other text, including an
		// empty one, shows it unless GameVideoMode is set.
		if ( SummaryText != null )
		{
			if ( !GameVideoMode )
			{
				uicontroller.SummaryPointUI.SetActive( true );
			}
		}
		else
		{
			uicontroller.SummaryPointUI.SetActive( false );
		}
	}
	public void LockUnlockPlayerMovement( bool val )
	{
		player.GetComponent<vThirdPersonMotor>().LockMovement = val;
	}
	public void Player_SwitchMeleeWeapon()
	{
		player.GetComponent<PlayerScript>().NextMeleeWeapon();
	}
	public void Player_SwitchRangedWeapon()
	{
		player.GetComponent<PlayerScript>().NextRangedWeapon();
	}
	public void Player_SwitchThrowableWeapon()
	{
		player.GetComponent<PlayerScript>().NextThrowableWeapon();
	}
	public void Player_SpecialAttack()
	{
		player.GetComponent<PlayerScript>().SpecialAttack();
	}
	public void Player_WalkRun()
	{
		player.GetComponent<vTopDownController>().WalkRun();
	}
	public void Player_PauseInvector( int val )
	{
		player.GetComponent<vTopDownController>().PauseGame( val );
	}
	public void Player_Firing( bool val )
	{
		if ( val )
		{
			player.GetComponent<PlayerScript>().Firing();
		}
		else
		{
			player.GetComponent<PlayerScript>().StopFiring();
		}
	}
	public void Player_MeleeAttackStart()
	{
		player.GetComponent<PlayerScript>().MeleeAttack_Start();
	}
	public void Player_ThrowWeaponAttackStart()
	{
		player.GetComponent<PlayerScript>().ThrowWeaponAttack_Start();
	}
	public void W_SwitchWeapon()
	{

	}
	public void W_UseRangedWeapon( bool isUsing )
	{
		player.GetComponent<PlayerScript>().W_UseRangedWeapon( isUsing );
	}
	public void W_ReloadWeapon()
	{
		player.GetComponent<PlayerScript>().W_Reload();
	}
	public void DimDirectionalLight()
	{
		StartCoroutine( "DimDL" );
	}
	IEnumerator DimDL()
	{
		// Works as a toggle: at the original intensity it fades to 0, below it fades back up, by
		// 0.05 every 0.05 s, so from 1.0 that is 20 steps, about 1 s. Overshoot is clamped after
		// each loop, and above the original nothing happens.
		if ( MainDirectionalLight.intensity == MDL_OriginalIntensity )
		{
			while ( MainDirectionalLight.intensity > 0 )
			{
				yield return new WaitForSeconds( 0.05f );
				MainDirectionalLight.intensity -= 0.05f;
			}
			if ( MainDirectionalLight.intensity < 0 )
			{
				MainDirectionalLight.intensity = 0;
			}
		}
		else if ( MainDirectionalLight.intensity < MDL_OriginalIntensity )
		{
			while ( MainDirectionalLight.intensity < MDL_OriginalIntensity )
			{
				yield return new WaitForSeconds( 0.05f );
				MainDirectionalLight.intensity += 0.05f;
			}
			if ( MainDirectionalLight.intensity > MDL_OriginalIntensity )
			{
				MainDirectionalLight.intensity = MDL_OriginalIntensity;
			}
		}
	}
	public void SkipCutScene()
	{
		GetComponent<CutSceneManager_New>().SkipCutScene();
	}
}
