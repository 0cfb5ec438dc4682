/*
 * A tag-filtered trigger that fires Inspector-set events on enter and exit and drives a paged text
 * panel. Start loads the first PointText entry into the panel's AutoType and shows all its
 * buttons, and each UpdatePointText call shows the next entry. ConversationCompleted_OK ends a
 * conversation: it fires its event, can update the summary point and turns the minimap back on. GM
 * and UIC stay empty when no GameManager object is found, and the minimap and summary steps are
 * then skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TriggerActionScript_Old : MonoBehaviour {

    public GameObject PointUI;
    public string[] PointText;
    /// <summary>
    /// Index of the next PointText entry to show; Start leaves it at 1 because entry 0 is shown
    /// first.
    /// </summary>
    int storyIndex = 0;

    [System.Serializable]
    public class TriggerEvents : UnityEvent { }

    public bool UpdateSummaryPoint = false;
    public string SummaryPoint;

    public List<string> activatorTags=new List<string>();
    [SerializeField] public TriggerEvents TriggerEnter_Events = new TriggerEvents();
    [SerializeField] public TriggerEvents TriggerExit_Events = new TriggerEvents();
    [SerializeField] public TriggerEvents Trigger_ConversationDone_OK = new TriggerEvents();

    public UIController UIC;
    public GameManager GM;

    public bool DoNotCloseMiniMap = false;
    public bool DoNotOpenMiniMap = false;

    // Use this for initialization
    void Start() {
        if (GameObject.Find("GameManager")) {
            GM = GameObject.Find("GameManager").GetComponent<GameManager>();
            UIC = GM.uicontroller;
        }
       
        if (PointUI) {
            // With PointUI set, PointText needs at least one entry here.
            PointUI.transform.GetComponentInChildren<AutoType>().story = PointText[0];
            Button[] childbutton = PointUI.transform.GetComponentsInChildren<Button>(true);
            for (int i = 0; i < childbutton.Length; i++) {
                childbutton[i].gameObject.SetActive(true);
            }
        }
        storyIndex += 1;
    }

    public void UpdatePointText() {       
        // With three texts, the first call shows entry 1 and the second shows entry 2, which
        // reaches the length and hides the Next button; later calls do nothing.
        if (storyIndex < PointText.Length) {            
            PointUI.transform.GetComponentInChildren<AutoType>().story = "";
            PointUI.transform.GetComponentInChildren<Text>().text = "";
            // The typing coroutine is stopped and restarted by name on the AutoType component,
            // after both the story and the shown text are cleared.
            PointUI.transform.GetComponentInChildren<AutoType>().StopCoroutine("PlayText");
            PointUI.transform.GetComponentInChildren<AutoType>().story = PointText[storyIndex];
            PointUI.transform.GetComponentInChildren<AutoType>().StartCoroutine("PlayText");
            
            storyIndex += 1;
            if(storyIndex == PointText.Length)
            {
                PointUI.transform.Find("Next").gameObject.SetActive(false);
            }

        }
    }


    public void OnTriggerEnter(Collider col) {
        // Tags are matched exactly against the list; an empty list lets nothing trigger.
        if (activatorTags.Contains(col.gameObject.tag)) {

            if (!DoNotCloseMiniMap && GM) {
                UIC.SummaryPointUI.SetActive(false);
                GM.player.GetComponent<PlayerScript>().W_UseRangedWeapon(false);
                GM.minimapCam.SetActive(false);
            }
            TriggerEnter_Events.Invoke();

            if (gameObject.GetComponent<AudioSource>()) {
                gameObject.GetComponent<AudioSource>().Play();
            }

            if (PointUI&&PointUI.transform.Find("OK")) {
                PointUI.transform.Find("OK").gameObject.GetComponent<Button>().interactable = true;
            }



        }
    }

    public void OnTriggerExit(Collider col) {
        if (activatorTags.Contains(col.gameObject.tag)) {
            TriggerExit_Events.Invoke();
        }
    }

    public void ConversationCompleted_OK() {
        Trigger_ConversationDone_OK.Invoke();

        if (UpdateSummaryPoint && GM) {
            GM.SummaryPointUpdate(SummaryPoint);
        }

        if (GM && !GM.GameVideoMode && !DoNotOpenMiniMap) {
            GM.minimapCam.SetActive(true);
        }
    }
}
