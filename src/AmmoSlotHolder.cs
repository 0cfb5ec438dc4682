using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a weapon's clip as one slot object a round under itself; a loaded round is an active slot.
/// </summary>
public class AmmoSlotHolder : MonoBehaviour
{
    private List<GameObject> slots = new List<GameObject>();

    //Rebuilds the slots for a clip of MaxAmmoSlots rounds.
    public void AddAmmoSlots(GameObject prefab, int MaxAmmoSlots, int CurrentAmmo)
    {
        foreach (GameObject slot in slots)
        {
            Destroy(slot);
        }
        slots.Clear();
        for (int i = 0; i < MaxAmmoSlots; i++)
        {
            slots.Add(Instantiate(prefab, transform));
        }
        ShowLoaded(CurrentAmmo);
    }

    public void DepleteAmmoSlot(int MaxAmmoSlots, int CurrentAmmo)
    {
        ShowLoaded(CurrentAmmo);
    }

    //EmptySlots is the number of slots still empty.
    public void ReplenishAmmoSlot(int EmptySlots)
    {
        ShowLoaded(slots.Count - EmptySlots);
    }

    void ShowLoaded(int loaded)
    {
        for (int i = 0; i < slots.Count; i++)
        {
            slots[i].SetActive(i < loaded);
        }
    }
}
