/*
 * Runs the main menu and level-select screens: it restores the graphics choice, unlocks level
 * buttons, animates panels behind a fade panel, requests ads at transitions and loads the chosen
 * level scene. The static isGPtoMM and isGPtoLS flags and currentLevel keep their values across
 * scene loads. When Start finds exactly one flag set it takes the direct route to that panel,
 * which clears the flag at its end. Each transition coroutine toggles FadePanel's EasyTween an
 * even number of times.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MainMenuController : MonoBehaviour
{
	public static bool isGPtoMM, isGPtoLS;
	public static int currentLevel = 0;
	public int LevelsUnlocked;
	public AudioClip Button_Sound;
	public GameObject[] MMItems;
	public GameObject MMPanel;
	public GameObject[] LSItems;
	public GameObject LSPanel;
	public GameObject FadePanel;
	public GameObject[] allLevels;
	public GameObject loading,NG_Splash,SettingsPanel;
	public Button lowQ, highQ;
	public int graphicsQuality;
	void Start()
	{
		CallAdCouroutine( ConsoliAdCalls.Banner , 0.2f );
		// Time.timeScale is static across scenes and the level scene can leave it at 0, so it is
		// reset here.
		Time.timeScale = 1f;
		LevelsUnlocked = PlayerPrefs.GetInt( "LevelsUnlocked" , 1 );
		graphicsQuality = PlayerPrefs.GetInt( "Graphics" , 1 );
		// A stored 1 selects high and 0 low, each rewriting the preference and disabling the
		// button for the current choice; any other value leaves both buttons unchanged.
		if ( graphicsQuality == 1 )
		{
			HighQ();
		}
		else if(graphicsQuality == 0)
		{
			LowQ();
		}
		// Enables the first LevelsUnlocked buttons, e.g. 3 enables indices 0 to 2; allLevels must
		// hold at least that many entries.
		for ( int i = 0; i < LevelsUnlocked; i++ )
		{
			allLevels[i].GetComponent<Button>().interactable = true;
		}
		// Neither flag set is a normal launch with the fade and menu animations; if both are set,
		// no branch runs.
		if ( !isGPtoMM && !isGPtoLS )
		{
			FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			for ( int i = 0; i < MMItems.Length; i++ )
			{
				MMItems[i].GetComponent<PlayUIAnim>().Invoke( "PlayAnim" , MMItems[i].GetComponent<PlayUIAnim>().delay );
			}
		}
		else if ( isGPtoMM && !isGPtoLS )
		{
			Direct_MM();
		}
		else if ( !isGPtoMM && isGPtoLS )
		{
			Direct_LS();
		}
	}
	public void PlayButton()
	{
		gameObject.GetComponent<AudioSource>().PlayOneShot( Button_Sound );
		StartCoroutine( "MMToLS" );	
	}
	public void More()
	{
		gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}
	public void Rate()
	{
		gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
	}
	public void NinjaWarLord()
	{
		gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
	}
	public void PrivacyPolicy()
	{
		gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
		Application.OpenURL("http://studio.example/privacy.html");
	}
	public IEnumerator MMToLS()
	{
		// The menu items animate and the fade toggles. After 1 s it toggles again as the loading
		// screen replaces the menu and an ad is requested. After 1.5 s the fade toggles, and 1 s
		// later level select replaces the loading screen as it toggles back.
		for ( int i = 0; i < MMItems.Length; i++ )
		{
			MMItems[i].GetComponent<PlayUIAnim>().Invoke( "PlayAnim" , MMItems[i].GetComponent<PlayUIAnim>().delay );
		}
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSeconds( 1f );
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		loading.SetActive( true );
		MMPanel.SetActive( false );
		CallAdCouroutine(ConsoliAdCalls.Loading1, 0.2f);
		yield return new WaitForSeconds( 1.5f );
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSeconds( 1f );
		LSPanel.SetActive( true );
		loading.SetActive( false );
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}
	public void BackToMM()
	{
		gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
		StartCoroutine("LSToMM");
		CallAdCouroutine( ConsoliAdCalls.MainMenu, 0.2f);
	}
	public IEnumerator LSToMM()
	{
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSeconds( 1f );
		LSPanel.SetActive( false );
		MMPanel.SetActive( true );
		for ( int i = 0; i < MMItems.Length; i++ )
		{
			MMItems[i].GetComponent<PlayUIAnim>().Invoke( "PlayAnim" , MMItems[i].GetComponent<PlayUIAnim>().delay );
		}
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}
	public void LoadLevel( int levelno )
	{
		// Kept in the static field so the choice survives the scene load.
		currentLevel = levelno;
		StartCoroutine( "LoadingLevel" , levelno );
	}
	public IEnumerator LoadingLevel( int levelno )
	{

		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSeconds( 1f );
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		LSPanel.SetActive( false );
		MMPanel.SetActive( false );
		loading.SetActive( true );
		// The hint coroutine is started by name on the loading screen's child named "hints", which
		// must exist.
		loading.transform.Find("hints").GetComponent<hintLoading>().StartCoroutine("ShowHints");
		ConsoliAds.Instance.HideBanner();
		CallAdCouroutine(ConsoliAdCalls.Loading2, 0.2f);
		yield return new WaitForSeconds( 1.5f );
		// levelno is used directly as the scene's build index, 2.5 s after LoadLevel was called.
		SceneManager.LoadSceneAsync( levelno );
	}
	public void Settings()
	{
		SettingsPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}
	public void LowQ()
	{
		PlayerPrefs.SetInt("Graphics",0);
		lowQ.interactable = false;
		highQ.interactable = true;
	}
	public void HighQ()
	{
		PlayerPrefs.SetInt("Graphics",1);
		lowQ.interactable = true;
		highQ.interactable = false;
	}


	public void Direct_MM()
	{
		StartCoroutine( direct_mm() );
	}
	IEnumerator direct_mm()
	{
		CallAdCouroutine(ConsoliAdCalls.MainMenu, 0.2f);
		// The menu panel appears about 12 s after the call; the flag is cleared only at the end,
		// so it stays set during that time.
		yield return new WaitForSeconds( 10f );
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSeconds( 2f );
		loading.SetActive( false );
		MMPanel.SetActive( true );
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		for ( int i = 0; i < MMItems.Length; i++ )
		{
			MMItems[i].GetComponent<PlayUIAnim>().Invoke( "PlayAnim" , MMItems[i].GetComponent<PlayUIAnim>().delay );
		}
		isGPtoMM = false;
	}
	public void Direct_LS()
	{
		StartCoroutine( direct_ls() );
	}
	IEnumerator direct_ls()
	{
		CallAdCouroutine(ConsoliAdCalls.Loading1, 0.2f);
		yield return new WaitForSeconds( 10f );
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSeconds( 2f );
		loading.SetActive( false );
		LSPanel.SetActive( true );
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		// Raises the rate-us event only when that manager's instance exists.
		if(SC_Manager.SC_Instance)
		{SC_Manager.SC_Instance.RateUsPanelEvent();}
		isGPtoLS = false;
	}

public enum ConsoliAdCalls
	{
		MainMenu,
		Loading1,
		Loading2,
		Banner,
	}
	public void CallAdCouroutine(ConsoliAdCalls AdCall, float WaitTime)
	{
		// Each case waits WaitTime seconds in its own coroutine, then asks the ad SDK's singleton
		// to show the matching interstitial or banner.
		switch (AdCall)
	 	{
				case ConsoliAdCalls.MainMenu:
				StartCoroutine(Consoli_MainMenu(WaitTime));
				break; 
				case ConsoliAdCalls.Loading1:
				StartCoroutine(Consoli_Loading1(WaitTime));
				break; 
				case ConsoliAdCalls.Loading2:
				StartCoroutine(Consoli_Loading2(WaitTime));
				break;
				case ConsoliAdCalls.Banner:
				StartCoroutine(Consoli_Banner(WaitTime));
				break;
		}
	}
	IEnumerator Consoli_MainMenu(float WT)
	{
		yield return new WaitForSeconds(WT);
		ConsoliAds.Instance.ShowInterstitial( 0 );
	}
	IEnumerator Consoli_Loading1(float WT)
	{
		yield return new WaitForSeconds(WT);
		ConsoliAds.Instance.ShowInterstitial( 1 );
	}
	IEnumerator Consoli_Loading2(float WT)
	{
		yield return new WaitForSeconds(WT);
		ConsoliAds.Instance.ShowInterstitial( 2 );
	}
	IEnumerator Consoli_Banner(float WT)
	{
		yield return new WaitForSeconds(WT);
		ConsoliAds.Instance.ShowBanner(7);
	}
	
}
