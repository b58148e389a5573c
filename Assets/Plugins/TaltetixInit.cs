/*
 * Replaces any older TaltetixSdk object, keeps itself across scenes, initializes the facade, and
 * opens more-games without a webview.
 */
using UnityEngine;

public class TaltetixInit : MonoBehaviour {
	void Awake () {
		var existing = GameObject.Find("TaltetixSdk");
		if(existing != null){
			Destroy(existing);
		}
		name = "TaltetixSdk";
		DontDestroyOnLoad(this);
		TaltetixFacade.Instance.Init ();
	}

    void Update() {

    }

	public void MoreGame() {
		TaltetixFacade.Instance.ShowMoreGame(false);
	}
}
