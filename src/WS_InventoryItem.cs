using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An inventory button for a weapon; it sends its ID and types to the button manager when pressed.
/// </summary>
public class WS_InventoryItem : MonoBehaviour {

    //Reference for the HandToHand Weapons' types.
    public enum HandToHandType { None, HH_MeleeRanged, HH_Throwable}

    public HandToHandType HH_Type;  //Gets the Hand to Hand Type.
    public PlayerWeaponObject.WeaponType W_Type;    //Gets the Weapon Type of the Weapon.
    public int Item_ID; //Gets the ID of the Item.
    public Image Item_Icon; //Gets the Icon of the Item.
    public PlayerWeaponButtonManager PWBM;  //Gets the reference for the Weapon Button Manager
    public PlayerWeaponObject PWO;  //Gets the reference to the Player Weapon Object.

    // Use this for initialization
    void Start () {
        // PWBM is taken from the shared instance only in Start, so pressing the button before then
        // uses the inspector value.
        PWBM = PlayerWeaponButtonManager.PWBM_Instance;
	}

    //This function initializes the attributes of the Inventory Item Prefab.
    public void InitializeItemButton(int _ID, Sprite _Icon, PlayerWeaponObject.WeaponType _WType, HandToHandType _HHType, PlayerWeaponObject _pwo) {
        //We check the given parameters for the Button.
        Item_ID = _ID;  //Pass the ID.
        // Item_Icon must be assigned on the prefab, or this throws.
        Item_Icon.sprite = _Icon;   //Pass the Icon.
        W_Type = _WType;    //Pass the Weapon Type.
        HH_Type = _HHType;  //Pass the Hand to Hand Type
        //Pass the Player Weapon Object.
        PWO = _pwo;
    }

    //This function is called when an Item Button has been pressed.
    public void OnItemButtonPressed() {
        //Call the Inventory Item Pressed function and pass each of the reference parameters.
        PWBM.OnInventoryItemPressed(Item_ID, W_Type, HH_Type);
        // The selection marker is placed on this button after the weapon selection is handled.
        PWBM.SetSelectionUI(W_Type, HH_Type, gameObject.GetComponent<RectTransform>(), true);
    }
}
