using UnityEngine;

public class buttonclick : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	void OnMouseDown()
	{	//应用栏按钮
		TaltetixFacade.Instance.ShowMoreGame(false);		
	}
}
