/*
 * At start, hides every active Renderer on this object and its children, keeping them in
 * renderers.
 */
using UnityEngine;

public class DisableAllMeshes : MonoBehaviour {

    public Renderer[] renderers;

	// Use this for initialization
	void Start ()
    {
        renderers = GetComponentsInChildren<Renderer>();

        foreach (Renderer r in renderers)
        {
            r.enabled = false;
        }
    }
}
