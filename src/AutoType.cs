/*
 * Types story into the attached Text one character per 0.03 real-time seconds and starts from
 * empty on each enable, so it keeps typing while timeScale is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class AutoType : MonoBehaviour {

    public string story;

    // Use this for initialization
    void OnEnable () 
    {
        GetComponent<Text>().text = string.Empty;
        StartCoroutine("PlayText");
	}

    public IEnumerator PlayText()
    {
        foreach (char c in story)
        {
            GetComponent<Text>().text += c;
            yield return new WaitForSecondsRealtime(0.03f);
        }
    }
}
