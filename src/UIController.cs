/*
 * Holds the scene's UI references and runs the level flow. Awake finds the GameManager and hides
 * the controls in video mode. Start freezes time and runs the intro, which ends in either the
 * tutorial panel or the first cutscene. Pause, resume, complete and fail toggle time, controls,
 * minimap and panels, and the next-level, restart and menu handlers load scenes. Other scripts
 * read the door, lock-pick, fade and control objects held here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;

public class UIController : MonoBehaviour {

    [HideInInspector]
    public GameManager gm;

    [Header("==================== Controls UI ====================")]
    public GameObject controls;

    public GameObject InGameUI;

    public GameObject vehicleControls;
    public GameObject steerUI_Car;
    public GameObject buttonUI_Car;
  
    [Header("==================== Important Panels ====================")]
    public GameObject LevelCompletePanel;
    public GameObject LevelFailedPanel;
    public GameObject PausePanel;
    public GameObject FadePanel;
    public GameObject loading;
    public GameObject levelTitle;
    public GameObject Tutorial_Intro_Panel;
    public GameObject blockedAreaText;

    public GameObject cash_text_UI;
    public GameObject people_text_UI;
    public GameObject lockPick_Count_UI;
    public Text throw_Count_UI;
    public Text gunAmmo_Count_UI;
    

    public GameObject EnterCarDoor_UI;
    public GameObject ExitCarDoor_UI;
    public GameObject LockPick_UI;

    public GameObject CutSceneUI_Holder;
    public GameObject SummaryPointUI;
    public Text SummaryPointText;

    [Header("==================== Inventory UI ====================")]
    public GameObject InventoryPanel;
    public Image[] Detail_Section;
    public Sprite noWeaponImage;
    public AudioClip buttonPress;

    [Header("========== NEW WEAPON SYSTEM ==========")]
    public PlayerWeaponButtonManager PWBM;

    void Awake() {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();

        if (gm.GameVideoMode) {
            // A CanvasGroup at zero alpha hides the controls while they stay active.
            controls.AddComponent<CanvasGroup>().alpha = 0f;
            gm.player.GetComponent<Invector.CharacterController.vTopDownController>().joystick.sticks[0].overrideColors = true;

        }
    
    }

    void Start() {

        // The ad singleton may be absent, so each use of it is checked first.
        if (ConsoliAds.Instance) {
            ConsoliAds.Instance.HideBanner();
        }
        // The level starts frozen; the intro waits in realtime and lets time run again when it
        // hands over to the tutorial or the cutscenes.
        Time.timeScale = 0;
        isSteering = true;
        StartCoroutine("StartingElvatra");
        Cursor.visible = true;
    }

    /// <summary>
    /// Static, so the steering-or-buttons choice is shared by every instance and outlives a scene
    /// load; Start sets it back to steering.
    /// </summary>
    public static bool isSteering = true;

    public IEnumerator StartingElvatra() {

        // Time is frozen here, so every wait is in realtime: 2.5 seconds of title, 2.5 more, then
        // the fade and time restarting. Without a cutscene the player camera turns on and the
        // tutorial intro opens; with one, cutscene 0 starts.
        if (!gm.GetComponent<CutSceneManager_New>().hasCutscene) {
            CutSceneUI_Holder.SetActive(false);
            levelTitle.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            yield return new WaitForSecondsRealtime(2.5f);
            levelTitle.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            levelTitle.GetComponent<AudioSource>().Play();

            yield return new WaitForSecondsRealtime(2.5f);
            FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            gm.player_Cam.GetComponent<Camera>().enabled = true;
            Time.timeScale = 1;

            Tutorial_Intro_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        } else {
            CutSceneUI_Holder.SetActive(true);
            levelTitle.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            yield return new WaitForSecondsRealtime(2.5f);
            levelTitle.GetComponent<AudioSource>().Play();
            levelTitle.GetComponent<EasyTween>().OpenCloseObjectAnimation();

            yield return new WaitForSecondsRealtime(2.5f);
            FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

            Time.timeScale = 1;
            gm.GetComponent<CutSceneManager_New>().StartCutScenes(0);
        }
    }

    public void PauseGame() {
        // Controls are hidden and time stops before the pause panel opens; ResumeGame undoes each
        // step.
        controls.SetActive(false);
        Time.timeScale = 0;
        gm.player.GetComponent<vThirdPersonInput>().PauseGame(0);
        gm.minimapCam.SetActive(false);

        // GameObject.Find returns only active objects, so the car camera's listener is touched
        // only while that camera is active.
        if(GameObject.Find("CarCamera")!=null) {
            GameObject.Find("CarCamera").GetComponent<AudioListener>().enabled = false;
        }
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        PausePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    public void ResumeGame() {
        controls.SetActive(true);
        Time.timeScale = 1;
        gm.player.GetComponent<vThirdPersonInput>().PauseGame(1);
        gm.minimapCam.SetActive(true);
        if (GameObject.Find("CarCamera") != null) {
            GameObject.Find("CarCamera").GetComponent<AudioListener>().enabled = true;
        }
        GetComponent<AudioSource>().PlayOneShot(buttonPress);                                          

        PausePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    public void LevelComplete() {
        InGameUI.SetActive(false);
        vehicleControls.SetActive(false);
        gm.minimapCam.SetActive(false);
        LevelCompletePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        
        //Level unlocking of GP scene
                
        if (PlayerPrefs.GetInt("LevelsUnlocked") <= Application.loadedLevel && Application.loadedLevel < 10) {
            // Unlocks the next build index only when the stored count has not passed this one and
            // this index is below 10. Finishing scene 3 with 3 stored saves 4, replaying scene 2
            // with 4 stored changes nothing, and scene 10 never writes.
            PlayerPrefs.SetInt("LevelsUnlocked", Application.loadedLevel + 1);
        }
        
        if (ConsoliAds.Instance) {
            ConsoliAds.Instance.ShowInterstitial(4);
        }
    }

    public void LevelFailed() {
        InGameUI.SetActive(false);
        vehicleControls.SetActive(false);
        gm.minimapCam.SetActive(false);
        LevelFailedPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        if (ConsoliAds.Instance) {
            ConsoliAds.Instance.ShowInterstitial(4);
        }
    }

    public void LoadNextLevel() {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        // Build index 10 sets isGPtoMM through GameFinishLoading, while any other index sets
        // isGPtoLS through Loading; both then load scene 0.
        if (Application.loadedLevel == 10) {
            StartCoroutine("GameFinishLoading");
        } else {
           StartCoroutine("Loading");
        }
    
    }

    public IEnumerator Loading() {

        // The fade runs in unscaled time and the wait is realtime, so the scene still loads when
        // the timescale is 0.
        FadePanel.GetComponent<EasyTween>().SetUnscaledTimeAnimation(true);
        FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(1);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSecondsRealtime(2);
        MainMenuController.isGPtoLS = true;
        SceneManager.LoadSceneAsync(0);
    }

    public IEnumerator GameFinishLoading() {

        FadePanel.GetComponent<EasyTween>().SetUnscaledTimeAnimation(true);
        FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(1);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSecondsRealtime(2);
        MainMenuController.isGPtoMM = true;
        SceneManager.LoadSceneAsync(0);
    }

    public void Restart() {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        // The reloaded scene's Start sets the timescale again.
        SceneManager.LoadSceneAsync(Application.loadedLevel);
    }

    public void GoToMainMenu() {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        MainMenuController.isGPtoMM = true;
        SceneManager.LoadSceneAsync(0);
    }

    

    public void ChangeDriveInput() {

        // Flips between the steering-wheel UI and the button UI, leaving one of the two active.
        if (isSteering) {
            isSteering = false;
            steerUI_Car.SetActive(false);
            buttonUI_Car.SetActive(true);
        } else {
            isSteering = true;
            steerUI_Car.SetActive(true);
            buttonUI_Car.SetActive(false);
        }
    }

    
}
