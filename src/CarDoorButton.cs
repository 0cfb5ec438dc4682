/*
 * Handles the car door and lock-pick buttons. Entering stores this button's car on the game
 * manager so a later exit press can read it back, then hands the move to the raft or car script on
 * that car. Picking spends one lock pick to unlock the car.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarDoorButton : MonoBehaviour
{
    public GameObject currentCar;
    GameManager gm;

    // Use this for initialization
    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    public void enterexit(bool val)
    {
        // The manager is looked up again here in case the button is pressed before Start has run.
        if (gm == null)
        {
            gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        }
        if (val)
        {
            
            gm.currentCar = currentCar;

            currentCar.transform.parent.GetComponent<AudioSource>().Play();
            
        }
        else
        {
            currentCar = gm.currentCar;
        }
        if (currentCar.GetComponent<EnterRaft>())
        {
            currentCar.GetComponent<EnterRaft>().EnterExitRaft(val);
        }
        else
        {
            currentCar.GetComponent<EnterCar>().EnterExitCar(val);
        }
    }

    public void PickCarLock()
    {
        // With no lock picks left the press does nothing.
        if (gm.lockpickCount > 0)
        {
            gm.RemoveLockPick(1);
            currentCar.GetComponent<EnterCar>().isLocked = false;
            currentCar.GetComponent<AudioSource>().Play();
            gm.uicontroller.LockPick_UI.SetActive(false);
            gm.uicontroller.EnterCarDoor_UI.GetComponent<Button>().interactable = true;

        }

    }
}
