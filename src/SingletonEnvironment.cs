/*
 * Keeps the first instance's GameObject alive across scene loads and destroys any later copy when
 * its Start runs.
 */
using UnityEngine;


public class SingletonEnvironment : MonoBehaviour {


  public static SingletonEnvironment EnvironmentInstance;

	// Use this for initialization
	void Start ()
  {
    if (EnvironmentInstance != null)
    {
      Destroy(gameObject);
      return;
    }

    EnvironmentInstance = this;

    DontDestroyOnLoad(gameObject);
  }
	

}
