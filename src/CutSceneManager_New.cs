/*
 * Plays the intro cutscenes, then hands control back to the player camera and the tutorial panel.
 * hasAnimationComponent chooses between two paths. The animated path runs one timed Animation on
 * the first entry of Intro_CutScenes. The sequenced path shows each entry in turn with optional
 * captions, advancing the shared counters and restarting itself by name until the array is used
 * up. Skipping stops either path and repeats the hand-back steps, and every path needs Start to
 * have set uicontroller and a GameManager on the same GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CutSceneManager_New : MonoBehaviour
{
	public bool hasCutscene;
	public bool hasAnimationComponent;
	public float AnimationSpeed1;
	public GameObject[] Intro_CutScenes;
	public GameObject[] cutscenes_Texts_Black;
	public GameObject[] cutscenes_Texts_Cam;
	/// <summary>
	/// Index of the scene the sequenced path is on; PlayCutScene increments it after each scene and
	/// SkipCS uses it to choose which object to hide.
	/// </summary>
	public int currentCutScene;
	public int currentText;
	public int currentTextCam;
	UIController uicontroller;
	[System.Serializable]
	public class TriggerEvents : UnityEvent { }   // This makes a serializable version of UnityEvent that will show up in the inspector
	[SerializeField] public TriggerEvents CutSceneEnd_Events;    // Exposed to the inspector
	private void Start()
	{
		uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
	}
	/// <summary>
	/// Coroutines are started by name so SkipCS can stop PlayCutScene2 and PlayCutScene with the
	/// matching strings.
	/// </summary>
	public void StartCutScenes( int cutSceneNo )
	{
		// cutSceneNo is only used by the sequenced path; the animated path always plays
		// Intro_CutScenes[0].
		if ( hasAnimationComponent )
		{
			StartCoroutine( "PlayCutScene2");
		}
		else
		{
			StartCoroutine( "PlayCutScene", cutSceneNo );
		}
	}
	public IEnumerator PlayCutScene2()
	{
		uicontroller.gm.player_Cam.GetComponent<AudioListener>().enabled = false;
		Intro_CutScenes[0].SetActive( true );
		Intro_CutScenes[0].GetComponent<Animation>().Play();
		// Enumerating an Animation yields each of its states, so every clip gets AnimationSpeed1;
		// the 70-second wait below is fixed and does not scale with that speed.
		foreach ( AnimationState state in Intro_CutScenes[0].GetComponent<Animation>() ){
			state.speed = AnimationSpeed1;
		}
		yield return new WaitForSeconds( 70f );
		uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSeconds( 3f );
		Intro_CutScenes[0].SetActive( false );
		uicontroller.gm.player_Cam.GetComponent<AudioListener>().enabled = true;
		this.gameObject.GetComponent<GameManager>().player_Cam.GetComponent<Camera>().enabled = true;
		EndEvents();
		yield return new WaitForSeconds( 3f );
		uicontroller.CutSceneUI_Holder.SetActive( false );
		yield return new WaitForSeconds( 1f );
		uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		uicontroller.Tutorial_Intro_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}

	void EndEvents()
	{
		CutSceneEnd_Events.Invoke();
	}
	public void SkipCutScene()
	{
		StartCoroutine( "SkipCS" );
	}
	IEnumerator SkipCS()
	{
		// Stops the coroutines started by the strings "PlayCutScene2" and "PlayCutScene". The names
		// must match the StartCoroutine calls exactly.
		StopCoroutine( "PlayCutScene2" );
		StopCoroutine( "PlayCutScene" );
		// A cutscene stopped between its fade in and fade out is already faded in.
		if ( !uicontroller.FadePanel.GetComponent<EasyTween>().IsObjectOpened() )
		{
			uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}
		yield return new WaitForSeconds( 3f );
		Intro_CutScenes[currentCutScene].SetActive( false );
		uicontroller.gm.player_Cam.GetComponent<AudioListener>().enabled = true;
		this.gameObject.GetComponent<GameManager>().player_Cam.GetComponent<Camera>().enabled = true;
		EndEvents();
		yield return new WaitForSeconds( 1f );
		uicontroller.CutSceneUI_Holder.SetActive( false );
		uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		uicontroller.Tutorial_Intro_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}
	public IEnumerator PlayCutScene( int cutSceneNo )
	{
		// Each scene runs 1 s, then shows the camera caption and plays its AudioSource if present.
		// After 4 s the caption and fade toggle. After 2 s the black caption shows, and after 2 s
		// more it hides and the fade toggles back, about 9 s per scene.
		Intro_CutScenes[cutSceneNo].SetActive( true );
		yield return new WaitForSeconds( 1f );
		// These bounds checks let the caption arrays be shorter than Intro_CutScenes; later scenes
		// just play without that caption.
		if ( cutscenes_Texts_Cam.Length != 0 && currentTextCam < cutscenes_Texts_Cam.Length )
		{
			cutscenes_Texts_Cam[currentTextCam].GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}
		if ( Intro_CutScenes[cutSceneNo].GetComponent<AudioSource>() )
		{
			Intro_CutScenes[cutSceneNo].GetComponent<AudioSource>().Play();
		}
		yield return new WaitForSeconds( 4f );
		if ( cutscenes_Texts_Cam.Length != 0 && currentTextCam < cutscenes_Texts_Cam.Length )
		{
			cutscenes_Texts_Cam[currentTextCam].GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}
		uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSeconds( 2f );
		if ( cutscenes_Texts_Black.Length != 0 && currentText < cutscenes_Texts_Black.Length )
		{
			cutscenes_Texts_Black[currentText].SetActive( true );
		}
		yield return new WaitForSeconds( 2f );
		if ( cutscenes_Texts_Black.Length != 0 && currentText < cutscenes_Texts_Black.Length )
		{
			cutscenes_Texts_Black[currentText].SetActive( false );
		}
		Intro_CutScenes[cutSceneNo].SetActive( false );
		uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		currentCutScene++;
		currentText++;
		currentTextCam++;
		// With three scenes started at 0, currentCutScene becomes 1, then 2, and the coroutine
		// restarts itself; after the third it is 3, above Length - 1, so the end branch runs.
		// Restarting by name keeps the chain stoppable by StopCoroutine("PlayCutScene").
		if ( currentCutScene <= Intro_CutScenes.Length - 1 )
		{
			StartCoroutine( "PlayCutScene", currentCutScene );
		}
		else
		{
			this.gameObject.GetComponent<GameManager>().player_Cam.GetComponent<Camera>().enabled = true;
			 uicontroller.CutSceneUI_Holder.SetActive( false );
			 uicontroller.Tutorial_Intro_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			uicontroller.CutSceneUI_Holder.SetActive( false );
			
		}

	}
}
