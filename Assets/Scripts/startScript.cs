/*
 * Sets up the ad facade and shows a banner and an interstitial on load. A click shows loading text
 * and loads the scene whose index is in scene. Escape or Home calls OnQuit, but only while scene
 * is 1.
 */
using UnityEngine;

public class startScript : MonoBehaviour {
	public TextMesh status;
	public int scene = 1;
	
	 void showInter(){
       TaltetixFacade.Instance.ShowAd(AD_MODE.INTERSTITIAL, AD_POS.POPUP);
    }
	void Start () {
		TaltetixFacade.Instance.Init();
		TaltetixFacade.Instance.ShowAd(AD_MODE.BANNER, AD_POS.BOTTOM);
        TaltetixFacade.Instance.ShowAd(AD_MODE.INTERSTITIAL, AD_POS.POPUP);
	}

     void OnMouseDown()
	{
     
		status.text = "LOADING, PLEASE WAIT";
		Application.LoadLevel(scene);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(scene == 1)
		{
		
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
		{
		TaltetixFacade.Instance.OnQuit();
		}
		}
	}
}
