/*
 * Two button handlers that each open a fixed social page with Application.OpenURL; isProcessing is
 * only set in Start.
 */
using UnityEngine;

public class Share : MonoBehaviour {
    private bool isProcessing;

	// Use this for initialization
	void Start () {
        isProcessing = false;
    }

    public void ShareApp() {
        Application.OpenURL("https://twitter.com/TelmeTorApps");
    }

    public void ShareScore()
    {
        Application.OpenURL("https://www.facebook.com/TelmeTorGames");
    }
}
