using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the weapon inventory buttons and links each one back to its weapon.
/// </summary>
public class WS_InventoryContent : MonoBehaviour {

    public PlayerWeaponButtonManager PWBM;  //Gets the reference to the Player Weapon Button Manager.
    public List<WS_InventoryItem> ItemButtons;  //Gets the list of items in the inventory slot.    

    // Use this for initialization
    void Start () {
        // Takes the shared button manager instance, replacing the inspector value.
        PWBM = PlayerWeaponButtonManager.PWBM_Instance;
    }

    //This function adds the ItemButton to the Button List.
    public void AddItemButton(int _ID, Sprite _Icon, PlayerWeaponObject.WeaponType _WType, GameObject _ButtonPrefab, WS_InventoryItem.HandToHandType _HHType, PlayerWeaponObject _pwo) {
        //We first instantiate the button prefab.
        GameObject button = Instantiate(_ButtonPrefab, transform);
        // Resets the scale after parenting under the UI layout, which may have scaled it.
        button.transform.localScale = Vector3.one;
        //Add it first to the list.
        ItemButtons.Add(button.GetComponent<WS_InventoryItem>());
        //We initialize the Item button to the item data.
        button.GetComponent<WS_InventoryItem>().InitializeItemButton(_ID, _Icon, _WType, _HHType, _pwo);
        //We check first if the weapon is a hand to hand.
        if(_pwo.W_Type == PlayerWeaponObject.WeaponType.HandToHand) {
            //Checks if the type of the Hand to Hand.
            if(_HHType == WS_InventoryItem.HandToHandType.HH_MeleeRanged) {
                // A hand-to-hand weapon can have two buttons, melee/ranged and throwable, and each
                // is stored in its own field.
                _pwo.W_HH_MR_InventoryButton = button.GetComponent<WS_InventoryItem>();
            } else if(_HHType == WS_InventoryItem.HandToHandType.HH_Throwable) {
                _pwo.W_HH_T_InventoryButton = button.GetComponent<WS_InventoryItem>();
            }
        } else if(_pwo.W_Type == PlayerWeaponObject.WeaponType.MeleeWeapon || _pwo.W_Type == PlayerWeaponObject.WeaponType.RangedWeapon ||
            _pwo.W_Type == PlayerWeaponObject.WeaponType.ThrowableWeapon)
        {
            _pwo.W_MRT_InventoryButton = button.GetComponent<WS_InventoryItem>();
        }
    }
}
