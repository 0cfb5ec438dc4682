// Replacement for the Invector Third Person Controller asset-store package: a shop item the player buys at.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class vHealthItem : MonoBehaviour
{
    public enum ItemType { Health, LockPick, MeleeWeapon, ThrowWeapon, RangedWeapon }

    public ItemType Item_Type;
    public float value;
    public GameObject hud;
    public float item_cost;
    public GameObject buyButton;
    public Text buyText;
    public int buyid;
    public int noOfBought;
    public UnityEvent NoOfBought = new UnityEvent();
    public UnityEvent ThisBought = new UnityEvent();

    // The player entering makes this the item GameManager.UseItem buys.
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            GameObject.Find("GameManager").GetComponent<GameManager>().currentItem = this;
            buyButton.SetActive(true);
            buyText.text = item_cost + "$";
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
            if (gm.currentItem == this)
            {
                gm.currentItem = null;
            }
            buyButton.SetActive(false);
            buyText.text = string.Empty;
        }
    }

    // Invoked a second after a purchase, which turned the collider off.
    public void ActivateItemUse()
    {
        GetComponent<Collider>().enabled = true;
    }
}
