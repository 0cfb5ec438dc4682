/*
 * Lets the player get into and out of a car. Its trigger points the shared door and lock-pick
 * buttons at this car, and a door press calls EnterExitCar. The transition coroutine fades the
 * screen, swaps the configured objects, parents the player here and calls DriveMode, which hands
 * cameras, minimap, controls and physics between the player and the vehicle root. Start finds the
 * manager and UI controller by object name, so objects with those names must exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnterCar : MonoBehaviour
{
    public GameObject PlayerVehicles_Holder;
    public GameObject PlayerVehicleRoot;

    public UIController uicontroller;
    public GameManager gm;
    /// <summary>
    /// isLocked sends the player through the lock-pick button first; isAvailable decides whether
    /// the enter button can be pressed on an unlocked car.
    /// </summary>
    public bool isLocked,isAvailable;
    public GameObject[] carControllers;
    public GameObject[] enabledObjects_Enter;
    public GameObject[] disabledObjects_Enter;
    public GameObject[] enabledObjects_Exit;
    public GameObject[] disabledObjects_Exit;

    // Use this for initialization
    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
    }//start

    public void SetVehicleAvailability(bool val)
    {
        isAvailable = val;
    }

    public void OnTriggerEnter(Collider col)
    {
        // Either the player on foot or a player car arms the buttons, and both buttons get this
        // car whichever branch runs, so either press acts on it.
        if (col.gameObject.CompareTag("Player") || col.gameObject.CompareTag("PlayerCar"))
        {

            // Locked: both buttons show but only lock pick can be pressed; a successful pick
            // unlocks the car and re-enables entry without leaving the trigger.
            if (isLocked)
            {
                uicontroller.LockPick_UI.SetActive(true);
                uicontroller.EnterCarDoor_UI.SetActive(true);
                uicontroller.LockPick_UI.GetComponent<CarDoorButton>().currentCar = gameObject;
                uicontroller.EnterCarDoor_UI.GetComponent<CarDoorButton>().currentCar = gameObject;
                uicontroller.EnterCarDoor_UI.GetComponent<Button>().interactable = false;
                uicontroller.LockPick_UI.GetComponent<Button>().interactable = true;

            }
            else
            {
                
                if (isAvailable)
                {
                    uicontroller.EnterCarDoor_UI.GetComponent<Button>().interactable = true;
                    uicontroller.LockPick_UI.GetComponent<Button>().interactable = false;

                }
                else
                {
                    uicontroller.EnterCarDoor_UI.GetComponent<Button>().interactable = false;
                    uicontroller.LockPick_UI.GetComponent<Button>().interactable = false;
                }
                uicontroller.EnterCarDoor_UI.SetActive(true);
                uicontroller.LockPick_UI.SetActive(false);
                uicontroller.EnterCarDoor_UI.GetComponent<CarDoorButton>().currentCar = gameObject;
                uicontroller.LockPick_UI.GetComponent<CarDoorButton>().currentCar = gameObject;
            }
        }
    }//OntriggerEnter

    public void OnTriggerExit(Collider col)
    {
        // Only a Player-tagged collider leaving clears the buttons; a PlayerCar leaving leaves
        // them as they are.
        if (col.gameObject.CompareTag("Player"))
        {
            uicontroller.EnterCarDoor_UI.SetActive(false);
            uicontroller.EnterCarDoor_UI.GetComponent<CarDoorButton>().currentCar = null;
            uicontroller.LockPick_UI.SetActive(false);
            uicontroller.LockPick_UI.GetComponent<CarDoorButton>().currentCar = null;
        }
    }//OnTriggerExit

    //Enter Car
    public void EnterExitCar(bool enter)
    {
        // The coroutine is started by its string name, so renaming the method breaks this call
        // without a compile error.
        StartCoroutine("EnterExit_Car_Transition", enter);
    }

    //while in drive mode

    public void DriveMode(GameObject car, bool enter)
    {
        if (enter)
        {
            // Entering hides the player and turns off the on-foot camera and its audio listener,
            // so the car camera activated below is the one that renders.
            gm.player.SetActive(false);
            gm.player_Cam.GetComponent<Camera>().enabled = false;
            gm.player_Cam.GetComponent<AudioListener>().enabled = false;
            // The car camera follows PlayerVehicleRoot rather than the car passed in; the
            // transition passes that same object, so both match there.
            gm.car_Cam.GetComponent<EVP.VehicleCameraController>().target = PlayerVehicleRoot.transform;
            gm.minimapCam.GetComponent<miniCameraScript>().MiniMapTarget = car.transform;
            // The parent is cleared before reparenting, then local position and angles are reset
            // so the minimap sits at the car's origin, pitched 90 degrees to look straight down.
            gm.minimapCam.transform.parent = null;
            gm.minimapCam.transform.parent = car.transform;
            gm.minimapCam.transform.localPosition = new Vector3(0, 0, 0);
            gm.minimapCam.transform.localEulerAngles = new Vector3(90, 0, 0);
            gm.car_Cam.SetActive(true);
            
            uicontroller.InGameUI.SetActive(false);
            uicontroller.vehicleControls.SetActive(true);

            for (int i = 0; i < carControllers.Length; i++)
            {
                carControllers[i].SetActive(true);
            }
            // A driven car is simulated by physics; on exit it is made kinematic again so forces
            // no longer move it.
            car.GetComponent<Rigidbody>().isKinematic = false;
            // Every MonoBehaviour on the car is switched with it. Disabling a MonoBehaviour does
            // not stop coroutines already running on it, so if this script is among them, a
            // transition in progress still completes.
            MonoBehaviour[] components = car.GetComponents<MonoBehaviour>();
            foreach (MonoBehaviour comp in components)
            {
                comp.enabled = true;
            }
        }
        else
        {
            gm.player.SetActive(true);

            // Back on foot, the minimap rides the player camera 15 units along its forward axis,
            // pitched 34 degrees, and targets the player again.
            gm.minimapCam.transform.parent = null;
            gm.minimapCam.transform.parent = gm.player_Cam.transform;
            gm.minimapCam.transform.localPosition = new Vector3(0, 0, 15);
            gm.minimapCam.transform.localEulerAngles = new Vector3(34, 0, 0);
            gm.minimapCam.GetComponent<miniCameraScript>().MiniMapTarget = gm.player.transform;
            gm.car_Cam.SetActive(false);
            uicontroller.InGameUI.SetActive(true);
            uicontroller.vehicleControls.SetActive(false);
            for (int i = 0; i < carControllers.Length; i++)
            {
                carControllers[i].SetActive(false);
            }
            car.GetComponent<Rigidbody>().isKinematic = true;
            MonoBehaviour[] components = car.GetComponents<MonoBehaviour>();
            foreach (MonoBehaviour comp in components)
            {
                comp.enabled = false;
            }
            gm.player_Cam.GetComponent<Camera>().enabled = true;
            gm.player_Cam.GetComponent<AudioListener>().enabled = true;

        }
    }//drivemode

    /// <summary>
    /// Each branch sets the fade to 0.7 seconds and starts it, waits those 0.7 seconds, swaps
    /// objects, triggers the fade again and switches modes. It then waits 0.7 seconds more and sets
    /// the duration back to 3. The waits use scaled time, so a zero timescale holds the transition.
    /// </summary>
    IEnumerator EnterExit_Car_Transition(bool enter)
    {
        if (enter)
        {
            // The vehicle root leaves its holder so it moves in world space while driven; exit
            // puts it back under the holder.
            PlayerVehicleRoot.transform.SetParent(null);
            gm.minimapCam.SetActive(false);
            uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(0.7f);
            uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            yield return new WaitForSeconds(0.7f);
            gm.minimapCam.SetActive(true);

            // Objects carrying an EasyTween are animated rather than switched, in both lists; all
            // others are set active here and inactive in the next loop.
            foreach (GameObject gameObjects in enabledObjects_Enter)
            {
                if (gameObjects.GetComponent<EasyTween>() != null)
                {
                    gameObjects.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                }
                else
                {
                    gameObjects.SetActive(true);
                }

            }

            foreach (GameObject gameObjects in disabledObjects_Enter)
            {
                if (gameObjects.GetComponent<EasyTween>() != null)
                {
                    gameObjects.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                }
                else
                {
                    gameObjects.SetActive(false);
                }
            }


            uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

            // The player is parented to this object before DriveMode deactivates it, so it follows
            // this transform while hidden; on exit it is unparented before being shown again.
            gm.player.transform.parent = transform;
            DriveMode(PlayerVehicleRoot, true);
            yield return new WaitForSeconds(0.7f);
            uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(3);
        }
        else
        {
            PlayerVehicleRoot.transform.SetParent(PlayerVehicles_Holder.transform);
            
            gm.minimapCam.SetActive(false);
            uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(0.7f);
            uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            yield return new WaitForSeconds(0.7f);
            gm.minimapCam.SetActive(true);
            foreach (GameObject gameObjects in enabledObjects_Exit)
            {
                if (gameObjects.GetComponent<EasyTween>() != null)
                {
                    gameObjects.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                }
                else
                {
                    gameObjects.SetActive(true);
                }
            }

            foreach (GameObject gameObjects in disabledObjects_Exit)
            {
                if (gameObjects.GetComponent<EasyTween>() != null)
                {
                    gameObjects.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                }
                else
                {
                    gameObjects.SetActive(false);
                }
            }


            uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            gm.player.transform.parent = null;
            DriveMode(PlayerVehicleRoot, false);
            yield return new WaitForSeconds(0.7f);
            uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(3);
        }
    }//Enter Exit
}
