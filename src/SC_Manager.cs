/*
 * A persistent singleton that owns two modal panels: an exit confirmation opened by Escape, and a
 * rate-us prompt driven by PlayerPrefs counters. Opening the exit panel sets Time.timeScale and
 * the player controller's own timeScale to zero, hides the game controls and the minimap GUI, and
 * shows an interstitial ad one second later. Choosing No closes the panel and restores everything
 * after a one-second delay. Every wait uses real time because the game is paused while these waits
 * run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;

public class SC_Manager : MonoBehaviour
{
    /// <summary>
    /// The first instance to reach Start sets this; any later copy destroys itself, so only one
    /// survives scene loads.
    /// </summary>
    public static SC_Manager SC_Instance;

    [Header("========== RateUsPanel ==========")]
    public GameObject RPU_Root;
    public GameObject RPU_Panel;
    public GameObject RPU_RateButton;
    public GameObject RPU_NotNowButton;

    private int LevelsUnlocked;
    private int RPU_LevelsPlayed;

    [Header("========== ExitPanel ==========")]
    public GameObject EP_Root;
    public GameObject EP_Panel;
    public GameObject EP_YesButton;
    public GameObject EP_NoButton;

    private GameManager GM;
    private vTopDownController Player_vTDC;
    /// <summary>
    /// Stops the exit panel from being reopened while it is already up; it is cleared only when the
    /// No delay finishes.
    /// </summary>
    private bool isExitCall;
    private bool ShowRateUs = true;

    // Use this for initialization
    void Start()
    {
        if (SC_Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        SC_Instance = this;
        // Because this object outlives scenes, GM and Player_vTDC can point at destroyed objects
        // from an earlier scene, so they are looked up again whenever they test as missing.
        DontDestroyOnLoad(gameObject);

        // isShowRateUs reads as true until the player taps Rate.
        ShowRateUs = PlayerPrefsX.GetBool("isShowRateUs", true);
        LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
        RPU_LevelsPlayed = PlayerPrefs.GetInt("PlayedLevelsCount", 0);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ExitPanelEvent();
        }
    }

    // Open the exit panel and pause the game
    private void ExitPanelEvent()
    {
        if (!isExitCall)
        {
            isExitCall = true;
            // Pausing happens first, so every later wait on this path has to be real-time.
            Time.timeScale = 0f;
            EP_Root.SetActive(true);
            EP_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            EP_YesButton.GetComponent<Button>().interactable = true;
            EP_NoButton.GetComponent<Button>().interactable = true;
            // The ad still shows after one real second even if No is chosen before then, because
            // nothing stops this coroutine.
            StartCoroutine(ExitAdCall());

            // Unity's bool test treats a destroyed GameManager as missing, so it is searched for
            // again; if the scene has none, the controls are left as they are.
            if (!GM)
            {
                if (GameObject.Find("GameManager"))
                {
                    GM = GameObject.Find("GameManager").GetComponent<GameManager>();
                    GM.uicontroller.controls.SetActive(false);
                    GM.minimapCam.GetComponent<GUIManager>().enabled = false;
                }
            }
            else
            {
                GM.uicontroller.controls.SetActive(false);
                GM.minimapCam.GetComponent<GUIManager>().enabled = false;
            }

            // The controller is only reachable through GM, so without a GameManager the player is
            // frozen by Time.timeScale alone.
            if (!Player_vTDC)
            {
                if (GM)
                {
                    Player_vTDC = GM.player.GetComponent<vTopDownController>();
                    Player_vTDC.timeScale = 0f;
                }
            }
            else
            {
                Player_vTDC.timeScale = 0f;
            }
        }
    }

    public void EP_YesEvent()
    {
        Application.Quit();
    }

    public void EP_NoEvent()
    {
        // The buttons are locked at once so repeated taps cannot start overlapping close
        // animations.
        EP_YesButton.GetComponent<Button>().interactable = false;
        EP_NoButton.GetComponent<Button>().interactable = false;
        EP_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        StartCoroutine(EP_NoEventDelay());
    }

    private IEnumerator EP_NoEventDelay()
    {
        // This must be a real-time wait: timeScale is still 0, so a scaled wait would never
        // finish.
        yield return new WaitForSecondsRealtime(1f);

        EP_Root.SetActive(false);
        isExitCall = false;
        Time.timeScale = 1f;

        if (Player_vTDC)
        {
            Player_vTDC.timeScale = 1f;
        }

        if (GM)
        {
            GM.uicontroller.controls.SetActive(true);
            GM.minimapCam.GetComponent<GUIManager>().enabled = true;
        }
    }

    private IEnumerator ExitAdCall()
    {
        yield return new WaitForSecondsRealtime(1f);
        ConsoliAds.Instance.ShowInterstitial(6);
    }

    /// <summary>
    /// Prefs are reread on every call. The first time LevelsUnlocked is exactly 2, the panel shows
    /// and the counter is left alone. Otherwise the counter goes 0→1→2→3 over three calls, and the
    /// fourth call shows the panel and resets it to 0.
    /// </summary>
    public void RateUsPanelEvent()
    {
        ShowRateUs = PlayerPrefsX.GetBool("isShowRateUs", true);
        LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
        RPU_LevelsPlayed = PlayerPrefs.GetInt("PlayedLevelsCount", 0);

        if (ShowRateUs)
        {
            // isRateUsShownOnce is saved before the panel opens, so this first-advance case fires
            // only once across all sessions.
            if (LevelsUnlocked == 2 && !PlayerPrefsX.GetBool("isRateUsShownOnce", false)) //App should display panel the first time player advanced the level
            {
                PlayerPrefsX.SetBool("isRateUsShownOnce", true);
                RPU_Root.SetActive(true);
                RPU_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            }
            else if(RPU_LevelsPlayed >= 3) //Show panel each 3 times the player advanced to a new level
            {
                RPU_LevelsPlayed = 0;
                PlayerPrefs.SetInt("PlayedLevelsCount", RPU_LevelsPlayed);
                RPU_Root.SetActive(true);
                RPU_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            }
            else
            {
                // Counting happens only while ShowRateUs is true; after the player rates, nothing
                // is counted or shown again.
                RPU_LevelsPlayed++;
                PlayerPrefs.SetInt("PlayedLevelsCount", RPU_LevelsPlayed);
            }
        }
    }

    //On CallNotNow action
    public void RPU_NotNow()
    {
        RPU_NotNowButton.GetComponent<Button>().interactable = false;
        RPU_RateButton.GetComponent<Button>().interactable = false;
        RPU_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        StartCoroutine("RPU_NotNowWait");
    }

    private IEnumerator RPU_NotNowWait()
    {
        yield return new WaitForSecondsRealtime(1f);

        RPU_Root.SetActive(false);
        RPU_NotNowButton.GetComponent<Button>().interactable = true;
        RPU_RateButton.GetComponent<Button>().interactable = true;
    }

    //RPU - Rate Us function
    public void RPU_RateUS()
    {
        RPU_NotNowButton.GetComponent<Button>().interactable = false;
        RPU_RateButton.GetComponent<Button>().interactable = false;
        RPU_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        StartCoroutine("RPU_RateUsWait");
    }

    private IEnumerator RPU_RateUsWait()
    {
        // The flag is written straight away, before the panel closes and the store page opens.
        PlayerPrefsX.SetBool("isShowRateUs", false);
       
        yield return new WaitForSecondsRealtime(1f);

        RPU_Root.SetActive(false);
        RPU_NotNowButton.GetComponent<Button>().interactable = true;
        RPU_RateButton.GetComponent<Button>().interactable = true;

        // The store page opens only after the panel has finished its close animation.
        Rate();
    }

    //Rate to App
    private void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_STORE_ID");
    }
}
