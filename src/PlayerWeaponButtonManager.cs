/*
 * Runs the player's on-screen weapon controls as a singleton. Awake numbers the player's weapons
 * and starts inventory setup, and other methods toggle or disable the hand-to-hand, melee, ranged
 * and throwable buttons and pass ammo-slot changes to the two AmmoSlotHolder objects. Most of the
 * code drives the weapon-switcher inventory: two stacked panels (melee/ranged and throwable) that
 * coroutines slide open or shut by lerping RectTransform offsets and turning an arrow icon. Two
 * bool flags track which panel is open. Asking for one panel while the other is open closes the
 * other first, then opens the requested one LerpTime seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerWeaponButtonManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in every Awake, so if more than one instance exists the last one to wake is the one
    /// reachable here.
    /// </summary>
    public static PlayerWeaponButtonManager PWBM_Instance = null;

    /// <summary>
    /// Both references are filled in Awake by a scene lookup; every other method assumes they are
    /// set.
    /// </summary>
    GameManager GM = null;
    PlayerScript PS = null;

    public GameObject AmmoSlotObject_Prefab = null;
    public Button WeaponSwitcherButton = null;

    [Header("========== WEAPON SWITCHER INVENTORY ==========")]
    public RectTransform WS_MeleeRanged = null;
    public Button WS_MR_OC_Button = null;
    public RectTransform WS_MR_ArrowIcon = null;
    public WS_InventoryContent WS_MR_IC = null;
    public RectTransform WS_MR_SelectionUI = null;
    public RectTransform WS_Throwable = null;
    public Button WS_T_OC_Button = null;
    public RectTransform WS_T_ArrowIcon = null;
    public WS_InventoryContent WS_T_IC = null;
    public RectTransform WS_T_SelectionUI = null;
    /// <summary>
    /// Changed only at the end of a slide, so during an animation they still report the state from
    /// before it began.
    /// </summary>
    bool WS_MR_isActive = false;
    bool WS_T_isActive = false;
    public GameObject WS_ItemButtonPrefab = null;

    [Header("========== HAND TO HAND ==========")]
    public GameObject HH_Button = null;
    public GameObject HH_SpecialAttack = null;

    [Header("========== MELEE WEAPON ==========")]
    public GameObject MW_ButtonHolder = null;
    public Button MW_UseButton = null;

    [Header("========== RANGED WEAPON ==========")]
    public GameObject RW_ButtonHolder = null;
    public AmmoSlotHolder RW_AmmoSlotHolder = null;
    public Button RW_UseButton = null;
    public Button RW_ReloadButton = null;
    public Text RW_AmmoCount = null;

    [Header("========== THROWABLE WEAPON ==========")]
    public GameObject TW_ButtonHolder = null;
    public AmmoSlotHolder TW_AmmoSlotHolder = null;
    public Button TW_UseButton = null;

    void Awake()
    {
        //SET UP SINGLETON
        PWBM_Instance = this;

        //SET UP REFERENCES
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        // Requires a GameObject named GameManager whose GameManager has a player with a
        // PlayerScript, or Awake throws here.
        PS = GM.player.GetComponent<PlayerScript>();

        //SET UP IDS
        for(int i = 0; i < PS.PlayerWeapons.Count; i++)
        {
            // Each weapon's W_ID becomes its list index, so the third weapon gets 2. The IDs are
            // assigned before InitializeWeaponsInventory is called.
            PS.PlayerWeapons[i].W_ID = i;
        }

        //INITIALIZE WEAPON INVENTORY
        PS.InitializeWeaponsInventory();
    }

    //CALLED IN PLAYERSCRIPT'S WEAPON SWITCHER BUTTON ASSIGNMENT
    public void DisableAllButtons()
    {
        // Hides the hand-to-hand button, its special attack and the melee and ranged holders
        // together.
        HH_Button.SetActive(false);
        HH_SpecialAttack.SetActive(false);
        MW_ButtonHolder.SetActive(false);
        RW_ButtonHolder.SetActive(false);
    }

    //CALLED IN GM SO PLAYERWEAPONSCRIPT BUTTONS CAN BE SET TO ACTIVE/INACTIVE AS GM CLOSES/OPENS TABLET UI
    public void SetButtonInteractibility(bool isInteractable)
    {
        //SETS ALL BUTTONS TO BE INTERACTIBLE/NON INTERACTIBLE
        WeaponSwitcherButton.interactable = isInteractable;
        HH_Button.GetComponent<Button>().interactable = isInteractable;
        HH_SpecialAttack.GetComponent<Button>().interactable = isInteractable;
        MW_UseButton.interactable = isInteractable;
        // Use buttons also turn off raycastTarget on their Image, so a non-interactable button
        // stops catching pointer input as well. The reload button only has interactable changed.
        MW_UseButton.GetComponent<Image>().raycastTarget = isInteractable;
        RW_UseButton.interactable = isInteractable;
        RW_UseButton.GetComponent<Image>().raycastTarget = isInteractable;
        RW_ReloadButton.interactable = isInteractable;
        TW_UseButton.interactable = isInteractable;
        TW_UseButton.GetComponent<Image>().raycastTarget = isInteractable;

        // Inventory item buttons in both panels follow the same flag, using whatever ItemButtons
        // each content currently holds.
        for (int i = 0; i < WS_MR_IC.ItemButtons.Count; i++)
        {
            WS_MR_IC.ItemButtons[i].GetComponent<Button>().interactable = isInteractable;
        }

        for (int i = 0; i < WS_T_IC.ItemButtons.Count; i++)
        {
            WS_T_IC.ItemButtons[i].GetComponent<Button>().interactable = isInteractable;
        }
    }

    #region AMMO SLOTS FOR RANGED/THROWABLE WEAPONS
    /// <summary>
    /// Ranged slots are built, emptied and refilled through RW_AmmoSlotHolder, with the shared
    /// AmmoSlotObject_Prefab used for each slot.
    /// </summary>
    public void Instantiate_RWAmmoSlots(int MaxAmmoSlots, int CurrentAmmo)
    {
        RW_AmmoSlotHolder.AddAmmoSlots(AmmoSlotObject_Prefab, MaxAmmoSlots, CurrentAmmo);
    }
    public void Deplete_RWAmmoSlot(int MaxAmmoSlots, int CurrentAmmo)
    {
        RW_AmmoSlotHolder.DepleteAmmoSlot(MaxAmmoSlots, CurrentAmmo);
    }
    public void Replenish_RWAmmoSlot(int _SlotID)
    {
        RW_AmmoSlotHolder.ReplenishAmmoSlot(_SlotID);
    }

    /// <summary>
    /// Throwable slots reuse the same prefab but have only add and deplete, with no per-slot
    /// replenish.
    /// </summary>
    public void Instantiate_TWAmmoSlots(int MaxAmmoSlots, int CurrentAmmo)
    {
        TW_AmmoSlotHolder.AddAmmoSlots(AmmoSlotObject_Prefab, MaxAmmoSlots, CurrentAmmo);
    }
    public void Deplete_TWAmmoSlot(int MaxAmmoSlots, int CurrentAmmo)
    {
        TW_AmmoSlotHolder.DepleteAmmoSlot(MaxAmmoSlots, CurrentAmmo);
    }
    #endregion

    #region WEAPONS INVENTORY API
    /// <summary>
    /// Returns at once; the slide runs as a coroutine over the next frames.
    /// </summary>
    public void WS_OpenClose_MeleeRanged(float LerpTime)
    {
        StartCoroutine(WS_OC_MR(LerpTime));
    }
    IEnumerator WS_OC_MR(float LerpTime)
    {
        // The flags pick one of three cases: open melee/ranged, close it, or hand off when the
        // throwable panel is open. If both flags are true, nothing happens.
        if (WS_MR_isActive == false && WS_T_isActive == false)
        {
            float ElapsedTime = 0.0f;
            // Both toggles are locked for the slide so a second press cannot start a competing
            // coroutine on the same RectTransforms.
            WS_MR_OC_Button.interactable = false;
            WS_T_OC_Button.interactable = false;

            while (ElapsedTime < LerpTime)
            {
                // With t = ElapsedTime / LerpTime, the melee/ranged panel moves 350 left while its
                // bottom offset drops from 50 to 0, and the throwable panel shifts 50 down. For
                // LerpTime 0.2 and ElapsedTime 0.1 (t = 0.5), offsetMin is (-175, 25), offsetMax
                // is (-175, 0), the throwable offsets are (0, -25) and (0, -75), and the arrow
                // sits at 90 degrees.
                WS_MeleeRanged.offsetMin = new Vector2(Mathf.Lerp(0, -350, ElapsedTime / LerpTime), Mathf.Lerp(50, 0, ElapsedTime / LerpTime));
                WS_MeleeRanged.offsetMax = new Vector2(Mathf.Lerp(0, -350, ElapsedTime / LerpTime), 0);

                WS_Throwable.offsetMin = new Vector2(0, Mathf.Lerp(0, -50, ElapsedTime / LerpTime));
                WS_Throwable.offsetMax = new Vector2(0, Mathf.Lerp(-50, -100, ElapsedTime / LerpTime));

                Vector3 TempRotation = WS_MR_ArrowIcon.localEulerAngles;
                TempRotation.z = Mathf.Lerp(0, 180, ElapsedTime / LerpTime);
                WS_MR_ArrowIcon.localEulerAngles = TempRotation;

                // Advancing by Time.deltaTime makes LerpTime a duration in seconds. The loop exits
                // before t reaches 1, which is why the end values are written after it.
                ElapsedTime += Time.deltaTime;
                yield return null;
            }

            WS_MR_OC_Button.interactable = true;
            WS_T_OC_Button.interactable = true;

            // Snaps to the exact open layout. If LerpTime is zero or less, the loop is skipped and
            // only this snap runs.
            WS_MeleeRanged.offsetMin = new Vector2(-350, 0);
            WS_MeleeRanged.offsetMax = new Vector2(-350, 0);

            WS_Throwable.offsetMin = new Vector2(0, -50);
            WS_Throwable.offsetMax = new Vector2(0, -100);

            WS_MR_ArrowIcon.localRotation = Quaternion.Euler(0, 0, 180);

            // Marked open only after the slide finishes, once the buttons are unlocked again.
            WS_MR_isActive = true;
        }
        else if (WS_MR_isActive == true && WS_T_isActive == false)
        {
            // Same slide run backwards: the panel returns to x = 0 with bottom offset 50, and the
            // throwable panel rises back to (0, 0) and (0, -50).
            float ElapsedTime = 0.0f;
            WS_MR_OC_Button.interactable = false;
            WS_T_OC_Button.interactable = false;

            while (ElapsedTime < LerpTime)
            {
                WS_MeleeRanged.offsetMin = new Vector2(Mathf.Lerp(-350, 0, ElapsedTime / LerpTime), Mathf.Lerp(0, 50, ElapsedTime / LerpTime));
                WS_MeleeRanged.offsetMax = new Vector2(Mathf.Lerp(-350, 0, ElapsedTime / LerpTime), 0);

                WS_Throwable.offsetMin = new Vector2(0, Mathf.Lerp(-50, 0, ElapsedTime / LerpTime));
                WS_Throwable.offsetMax = new Vector2(0, Mathf.Lerp(-100, -50, ElapsedTime / LerpTime));

                Vector3 TempRotation = WS_MR_ArrowIcon.localEulerAngles;
                TempRotation.z = Mathf.Lerp(180, 0, ElapsedTime / LerpTime);
                WS_MR_ArrowIcon.localEulerAngles = TempRotation;

                ElapsedTime += Time.deltaTime;
                yield return null;
            }

            WS_MR_OC_Button.interactable = true;
            WS_T_OC_Button.interactable = true;

            WS_MeleeRanged.offsetMin = new Vector2(0, 50);
            WS_MeleeRanged.offsetMax = new Vector2(0, 0);

            WS_Throwable.offsetMin = new Vector2(0, 0);
            WS_Throwable.offsetMax = new Vector2(0, -50);

            WS_MR_ArrowIcon.localRotation = Quaternion.Euler(0, 0, 0);

            WS_MR_isActive = false;
        }
        else if (WS_MR_isActive == false && WS_T_isActive == true)
        {
            //CLOSE THROWABLE
            WS_OpenClose_Throwable(LerpTime);

            //OPEN MELEERANGED
            StartCoroutine(WS_OC_MR_R(LerpTime));
        }
    }
    /// <summary>
    /// Waits exactly the length of the throwable's close slide. By then WS_T_isActive is false, so
    /// the repeated call takes the opening branch.
    /// </summary>
    IEnumerator WS_OC_MR_R(float LerpTime)
    {
        yield return new WaitForSeconds(LerpTime);
        WS_OpenClose_MeleeRanged(LerpTime);
    }

    public void WS_OpenClose_Throwable(float LerpTime)
    {
        StartCoroutine(WS_OC_T(LerpTime));
    }
    /// <summary>
    /// Same state machine as WS_OC_MR, applied to the throwable panel, with the toggle buttons
    /// locked while the panel slides.
    /// </summary>
    IEnumerator WS_OC_T(float LerpTime)
    {
        if (WS_T_isActive == false && WS_MR_isActive == false)
        {
            float ElapsedTime = 0.0f;
            WS_MR_OC_Button.interactable = false;
            WS_T_OC_Button.interactable = false;

            while (ElapsedTime < LerpTime)
            {
                // Throwable panel moves 350 left while its top offset rises from -50 to 0, and the
                // melee/ranged panel moves 50 up (bottom 50 to 100, top 0 to 50). This reverses
                // the vertical shuffle of the melee/ranged open.
                WS_Throwable.offsetMin = new Vector2(Mathf.Lerp(0, -350, ElapsedTime / LerpTime), 0);
                WS_Throwable.offsetMax = new Vector2(Mathf.Lerp(0, -350, ElapsedTime / LerpTime), Mathf.Lerp(-50, 0, ElapsedTime / LerpTime));

                WS_MeleeRanged.offsetMin = new Vector2(0, Mathf.Lerp(50, 100, ElapsedTime / LerpTime));
                WS_MeleeRanged.offsetMax = new Vector2(0, Mathf.Lerp(0, 50, ElapsedTime / LerpTime));

                Vector3 TempRotation = WS_T_ArrowIcon.localEulerAngles;
                TempRotation.z = Mathf.Lerp(0, 180, ElapsedTime / LerpTime);
                WS_T_ArrowIcon.localEulerAngles = TempRotation;

                ElapsedTime += Time.deltaTime;
                yield return null;
            }

            WS_MR_OC_Button.interactable = true;
            WS_T_OC_Button.interactable = true;

            // Snap to the final open layout, because the last frame of the loop stops short of t =
            // 1.
            WS_Throwable.offsetMin = new Vector2(-350, 0);
            WS_Throwable.offsetMax = new Vector2(-350, 0);

            WS_MeleeRanged.offsetMin = new Vector2(0, 100);
            WS_MeleeRanged.offsetMax = new Vector2(0, 50);

            WS_T_ArrowIcon.localRotation = Quaternion.Euler(0, 0, 180);

            // Set only at the end, like WS_MR_isActive, so a press during the slide still sees the
            // old state.
            WS_T_isActive = true;
        }
        else if (WS_T_isActive == true && WS_MR_isActive == false)
        {
            float ElapsedTime = 0.0f;
            WS_MR_OC_Button.interactable = false;
            WS_T_OC_Button.interactable = false;

            while (ElapsedTime < LerpTime)
            {
                // Closing restores the shared resting layout: melee/ranged at (0, 50)/(0, 0) and
                // throwable at (0, 0)/(0, -50).
                WS_Throwable.offsetMin = new Vector2(Mathf.Lerp(-350, 0, ElapsedTime / LerpTime), 0);
                WS_Throwable.offsetMax = new Vector2(Mathf.Lerp(-350, 0, ElapsedTime / LerpTime), Mathf.Lerp(0, -50, ElapsedTime / LerpTime));

                WS_MeleeRanged.offsetMin = new Vector2(0, Mathf.Lerp(100, 50, ElapsedTime / LerpTime));
                WS_MeleeRanged.offsetMax = new Vector2(0, Mathf.Lerp(50, 0, ElapsedTime / LerpTime));

                Vector3 TempRotation = WS_T_ArrowIcon.localEulerAngles;
                TempRotation.z = Mathf.Lerp(180, 0, ElapsedTime / LerpTime);
                WS_T_ArrowIcon.localEulerAngles = TempRotation;

                ElapsedTime += Time.deltaTime;
                yield return null;
            }

            WS_MR_OC_Button.interactable = true;
            WS_T_OC_Button.interactable = true;

            WS_Throwable.offsetMin = new Vector2(0, 0);
            WS_Throwable.offsetMax = new Vector2(0, -50);

            WS_MeleeRanged.offsetMin = new Vector2(0, 50);
            WS_MeleeRanged.offsetMax = new Vector2(0, 0);

            WS_T_ArrowIcon.localRotation = Quaternion.Euler(0, 0, 0);

            WS_T_isActive = false;
        }
        else if (WS_T_isActive == false && WS_MR_isActive == true)
        {
            //CLOSE MELEERANGED
            WS_OpenClose_MeleeRanged(LerpTime);

            //OPEN THROWABLE
            StartCoroutine(WS_OC_T_R(LerpTime));
        }
    }
    /// <summary>
    /// The delay matches the melee/ranged close slide, so WS_MR_isActive is already false when the
    /// throwable toggle runs again.
    /// </summary>
    IEnumerator WS_OC_T_R(float LerpTime)
    {
        yield return new WaitForSeconds(LerpTime);
        WS_OpenClose_Throwable(LerpTime);
    }

    /// <summary>
    /// Forwards the pressed item to PlayerScript, which does the actual weapon switch.
    /// </summary>
    public void OnInventoryItemPressed(int _ID, PlayerWeaponObject.WeaponType _WType, WS_InventoryItem.HandToHandType _HHType)
    {
        PS.WS_SwitchInventoryWeapon(_ID, _WType, _HHType);
    }

    /// <summary>
    /// Moves the matching panel's selection highlight to the pressed item's x position, keeping its
    /// y and z. For a MeleeWeapon item at local x 120, WS_MR_SelectionUI moves to x 120.
    /// Hand-to-hand items can appear in either panel, so _HHType decides which highlight moves; any
    /// other hand-to-hand type changes nothing.
    /// </summary>
    public void SetSelectionUI(PlayerWeaponObject.WeaponType _WType, WS_InventoryItem.HandToHandType _HHType, RectTransform _RTransform, bool wasButtonPressed = false)
    {
        if (_WType == PlayerWeaponObject.WeaponType.HandToHand)
        {
            if (_HHType == WS_InventoryItem.HandToHandType.HH_MeleeRanged)
            {
                Vector3 TempPosition = WS_MR_SelectionUI.localPosition;
                TempPosition.x = _RTransform.localPosition.x;
                WS_MR_SelectionUI.localPosition = TempPosition;

                if (wasButtonPressed == true)
                {
                    // The 0.2 second toggle closes the panel if it is open after a pick. If the
                    // panel is shut, the same call would open it instead.
                    WS_OpenClose_MeleeRanged(0.2f);
                }
            }
            else if (_HHType == WS_InventoryItem.HandToHandType.HH_Throwable)
            {
                Vector3 TempPosition = WS_T_SelectionUI.localPosition;
                TempPosition.x = _RTransform.localPosition.x;
                WS_T_SelectionUI.localPosition = TempPosition;

                if (wasButtonPressed == true)
                {
                    WS_OpenClose_Throwable(0.2f);
                }
            }
        }
        else if (_WType == PlayerWeaponObject.WeaponType.MeleeWeapon || _WType == PlayerWeaponObject.WeaponType.RangedWeapon)
        {
            Vector3 TempPosition = WS_MR_SelectionUI.localPosition;
            TempPosition.x = _RTransform.localPosition.x;
            WS_MR_SelectionUI.localPosition = TempPosition;

            if (wasButtonPressed == true)
            {
                WS_OpenClose_MeleeRanged(0.2f);
            }
        }
        else if (_WType == PlayerWeaponObject.WeaponType.ThrowableWeapon)
        {
            Vector3 TempPosition = WS_T_SelectionUI.localPosition;
            TempPosition.x = _RTransform.localPosition.x;
            WS_T_SelectionUI.localPosition = TempPosition;

            if (wasButtonPressed == true)
            {
                WS_OpenClose_Throwable(0.2f);
            }
        }
    }
    #endregion
}
