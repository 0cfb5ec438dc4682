/*
 * Shows the assigned door button while an object tagged PlayerCar is inside this trigger, and
 * hides it when that object leaves.
 */
using UnityEngine;

public class CarStop : MonoBehaviour
{

    public GameObject carDoorButton;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("PlayerCar"))
        {
            carDoorButton.SetActive(true);
        }

    }

    void OnTriggerExit(Collider col)
    {
        if(col.gameObject.CompareTag("PlayerCar"))
        {
            carDoorButton.SetActive(false);
        }
    }
}
