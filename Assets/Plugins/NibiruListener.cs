/*
 * Turns controller callbacks into static C# events. Each private handler takes one colon-separated
 * string, splits it, parses the fields and raises the matching event. One instance is found or
 * created on demand and kept across scene loads, so static subscribers keep receiving events. Null
 * data is ignored, and nothing is parsed when an event has no subscribers.
 */
using UnityEngine;
using System;

public class NibiruListener : MonoBehaviour 
{
	private static NibiruListener _instance;
	
	public static event Action<int, string> OnCombKeyEventStartEvent;
    public static event Action<int, string> OnCombKeyEventOverEvent;
	// player id, keycode
    public static event Action<int, int> OnControllerKeyDownEvent;
    public static event Action<int, int> OnControllerKeyUpEvent;
    
    public static event Action<int, float, float> OnLeftStickChangedEvent;	// LeftVector(X, Y)
    public static event Action<int, float, float> OnRightStickChangedEvent;	// RightVector(X, Y)
    
    public static NibiruListener Instance
    {
        get
        {
            // Unity's bool overload treats a destroyed component as missing too, so it is looked
            // up or created again.
            if (!_instance)
			{
				_instance  = FindObjectOfType(typeof(NibiruListener)) as NibiruListener;
				
				//  if cannot find
				if (!_instance)
				{
					var listener = new GameObject("NibiruListener");
					_instance = listener.AddComponent<NibiruListener>();
                    
                    // Only an instance created here is kept across scene loads; one found by
                    // FindObjectOfType is not.
                    DontDestroyOnLoad(listener);
				}
			}
			return _instance;
        }
    }
	
	private void onCombKeyEventStart( string data ) 
	{
        if (data == null)
            return;

		// The data holds an int and a string, e.g. "1:combo" gives 1 and "combo". A missing colon
		// throws IndexOutOfRangeException, and a non-numeric first field throws FormatException.
		string[] tmp = data.Split (':');
        if (OnCombKeyEventStartEvent != null)
            OnCombKeyEventStartEvent(Int32.Parse(tmp[0]), tmp[1]);
	}

	private void onCombKeyEventOver( string data ) 
	{
		if (data == null)
            return;

		string[] tmp = data.Split (':');
        if (OnCombKeyEventOverEvent != null)
            OnCombKeyEventOverEvent(Int32.Parse(tmp[0]), tmp[1]);
	}
	
	private void onControllerKeyDown( string data ) 
	{
		if (data == null)
            return;

		string[] tmp = data.Split (':');
        // For example, "0:99" raises key down with player 0 and key 99.
        if (OnControllerKeyDownEvent != null)
            OnControllerKeyDownEvent(Int32.Parse(tmp[0]), Int32.Parse(tmp[1]));
	}
	
	private void onControllerKeyUp( string data ) 
	{
		if (data == null)
            return;

		string[] tmp = data.Split (':');
        if (OnControllerKeyUpEvent != null)
            OnControllerKeyUpEvent(Int32.Parse(tmp[0]), Int32.Parse(tmp[1]));
	}
	
	private void onLeftStickChanged( string data ) 
	{
		if (data == null)
            return;

		string[] tmp = data.Split (':');
        // The data holds three fields, e.g. "1:0.5:-1" gives player 1, x 0.5 and y -1. If there
        // are fewer fields, indexing throws.
        if (OnLeftStickChangedEvent != null)
            OnLeftStickChangedEvent(Int32.Parse(tmp[0]), Single.Parse(tmp[1], System.Globalization.CultureInfo.InvariantCulture), Single.Parse(tmp[2], System.Globalization.CultureInfo.InvariantCulture));
	}
	
	private void onRightStickChanged( string data ) 
	{
        if (data == null)
            return;

		string[] tmp = data.Split (':');
        if (OnRightStickChangedEvent != null)
            OnRightStickChangedEvent(Int32.Parse(tmp[0]), Single.Parse(tmp[1], System.Globalization.CultureInfo.InvariantCulture), Single.Parse(tmp[2], System.Globalization.CultureInfo.InvariantCulture));
	}
}
