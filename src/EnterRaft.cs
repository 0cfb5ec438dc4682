/*
 * Raft version of the car entry. Its trigger points the shared enter and exit door buttons at this
 * object, and EnterExitRaft runs a fade transition that swaps the configured objects, parents the
 * player here and calls DriveMode on this object's root. DriveMode trades the third-person camera
 * for a SmoothFollow car camera aimed at the root's CameraFollowTransform child, and moves the
 * minimap onto the raft. Start looks nothing up, so gm and uicontroller must be set in the
 * Inspector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnterRaft : MonoBehaviour
{

    public UIController uicontroller;
    public GameManager gm;
    public GameObject[] raftControllers;
    public GameObject[] enabledObjects_Enter;
    public GameObject[] disabledObjects_Enter;
    public GameObject[] enabledObjects_Exit;
    public GameObject[] disabledObjects_Exit;

    // Use this for initialization
    void Start () {
		
	}
	
    public void OnTriggerEnter(Collider col) {
        
        // Both buttons get this raft but only the enter button is shown; leaving the trigger later
        // clears only the enter button, so the exit button keeps this raft.
        if (col.gameObject.CompareTag("Player")||col.gameObject.CompareTag("PlayerCar")) {
            uicontroller.EnterCarDoor_UI.SetActive(true);
            uicontroller.EnterCarDoor_UI.GetComponent<CarDoorButton>().currentCar = gameObject;
            uicontroller.ExitCarDoor_UI.GetComponent<CarDoorButton>().currentCar = gameObject;
        }
    }//OntriggerEnter

    public void OnTriggerExit(Collider col)
    {
        // Unlike the car trigger, a PlayerCar-tagged collider leaving also hides the button.
        if (col.gameObject.CompareTag("Player")||col.gameObject.CompareTag("PlayerCar"))
        {
            uicontroller.EnterCarDoor_UI.SetActive(false);
            uicontroller.EnterCarDoor_UI.GetComponent<CarDoorButton>().currentCar = null;
        }
    }//OnTriggerExit

    //Enter Car
    public void EnterExitRaft(bool enter)
    {
        StartCoroutine("EnterExit_Car_Transition", enter);
    }

    //while in drive mode

    public void DriveMode(GameObject car, bool enter)
    {
        if (enter)
        {
            gm.player.SetActive(false);

            // Only camera scripts are switched here: the third-person camera stops and the car
            // camera's SmoothFollow starts. Camera components, rigidbodies and the root's other
            // scripts are left untouched, unlike in the car version.
            gm.player_Cam.GetComponent<v3rdPersonCamera>().enabled = false;
            // With a plain name, Transform.Find searches direct children only and returns null
            // when none is named CameraFollowTransform, which leaves the camera and minimap
            // without a target.
            gm.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = car.transform.Find("CameraFollowTransform");
            gm.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().enabled = true;

            gm.minimapCam.GetComponent<miniCameraScript>().MiniMapTarget = car.transform.Find("CameraFollowTransform");
            gm.minimapCam.transform.parent = null;
            // The minimap is parented to the raft root at its origin, pitched 90 degrees to look
            // straight down; exit puts it back 15 units ahead of the player camera at 34 degrees.
            gm.minimapCam.transform.parent = car.transform;
            gm.minimapCam.transform.localPosition = new Vector3(0, 0, 0);
            gm.minimapCam.transform.localEulerAngles = new Vector3(90, 0, 0);

            for (int i = 0; i < raftControllers.Length; i++)
            {
                raftControllers[i].SetActive(true);
            }
        }
        else
        {
            gm.player.SetActive(true);
            
            gm.minimapCam.transform.parent = null;
            gm.minimapCam.transform.parent = gm.player_Cam.transform;
            gm.minimapCam.transform.localPosition = new Vector3(0, 0, 15);
            gm.minimapCam.transform.localEulerAngles = new Vector3(34, 0, 0);
            gm.minimapCam.GetComponent<miniCameraScript>().MiniMapTarget = gm.player.transform;
           
            for (int i = 0; i < raftControllers.Length; i++)
            {
                raftControllers[i].SetActive(false);
            }

            gm.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().enabled = false;
            gm.player_Cam.GetComponent<v3rdPersonCamera>().enabled = true;
        }
    }//drivemode

    /// <summary>
    /// Same timing as the car: a 0.7 second fade-out in scaled time, the object swap, a second fade
    /// trigger, the mode switch, another 0.7 seconds, then the fade duration reset to 3.
    /// </summary>
    IEnumerator EnterExit_Car_Transition(bool enter)
    {
        if (enter)
        {

            gm.minimapCam.SetActive(false);
            uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(0.7f);
            uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            yield return new WaitForSeconds(0.7f);
            gm.minimapCam.SetActive(true);

            // Tweened objects are animated instead of set active or inactive; the rest are
            // switched directly.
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

            // The player becomes a child of this object before being hidden, and is unparented on
            // exit before DriveMode shows it again.
            gm.player.transform.parent = transform;
            // transform.root is the top of this object's hierarchy, so this script can sit on a
            // child trigger while the whole raft is driven.
            DriveMode(transform.root.gameObject, true);
            yield return new WaitForSeconds(0.7f);
            uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(3);
        }
        else
        {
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
            DriveMode(transform.root.gameObject, false);
            yield return new WaitForSeconds(0.7f);
            uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(3);
        }
    }//Enter Exit
}
