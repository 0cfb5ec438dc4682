/*
 * On a camera, turns fog off while that camera renders, then sets fog to doWeHaveFogInScene
 * afterwards.
 */
using UnityEngine;

public class DisableFog : MonoBehaviour {

    public bool doWeHaveFogInScene;

    // Use this for initialization
	void Start () {
		
	}

    void OnPreRender()
    {
        RenderSettings.fog = false;
    }

    void OnPostRender()
    {
        RenderSettings.fog = doWeHaveFogInScene;
    }
}
