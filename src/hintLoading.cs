using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Rotates hint text every 3 s, in order or at random, by restarting itself forever.
/// </summary>
public class hintLoading : MonoBehaviour {

    public string[] hints;
    public GameObject hint_text;
    public int hintsIndex;
    public bool isLinear;

    // Use this for initialization
    void Start() {

    }

    public IEnumerator ShowHints() {
        
        if (isLinear) {
            hintsIndex++;
            // Past the last hint, the next one shown is hint 0.
            if (hintsIndex >= hints.Length) {
                hintsIndex = 0;
            }
        } else {
            hintsIndex = Random.Range(0, hints.Length);
        }

        // Waits in real time when paused so hints still change at timeScale 0.
        if (Time.timeScale==0) {
            yield return new WaitForSecondsRealtime(3);
        } else {
            yield return new WaitForSeconds(3);
        }

        if (hintsIndex < hints.Length) {
            hint_text.GetComponent<Text>().text = hints[hintsIndex];
        } else {
            // With no hints, the index is set to -1 and nothing is shown.
            hintsIndex = -1;            
        }
        StartCoroutine("ShowHints");
    }    
   
}
