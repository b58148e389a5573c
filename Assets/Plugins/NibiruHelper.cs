/*
 * Wraps the static Java helper class of the gamepad SDK behind a singleton that is created lazily.
 * The constructor enables the NibiruListener component and loads the Java class. It then hands the
 * current Unity activity to the class through onCreate. Every other method passes its arguments to
 * a matching static Java method. If any step of setup throws, the handle stays null, every call
 * then does nothing, and getters return zero or false.
 */
using UnityEngine;

public sealed class NibiruHelper {
// 特殊键值
	public const int KEYCODE_L1		= 102;
	public const int KEYCODE_R1		= 103;
	public const int KEYCODE_LEFT	= 21;
	public const int KEYCODE_RIGHT	= 22;
	public const int KEYCODE_UP		= 19;
	public const int KEYCODE_UP_LEFT= 125;
	public const int KEYCODE_UP_RIGHT= 126;
	public const int KEYCODE_DOWN	= 20;
	public const int KEYCODE_DOWN_LEFT= 127;
	public const int KEYCODE_DOWN_RIGHT= 128;
	public const int KEYCODE_X		= 98;
	public const int KEYCODE_Y		= 96;
	public const int KEYCODE_A		= 99;
	public const int KEYCODE_B		= 97;
	public const int KEYCODE_SELECT	= 109;
	public const int KEYCODE_START	= 108;
// 鼠标模式
	public const int MOUSE_STICK_MODE_ARROW = 2;
	public const int MOUSE_STICK_MODE_LEFT	= 0;
	public const int MOUSE_STICK_MODE_RIGHT = 1;

// 摇杆映射
	public const int AXIS_X 	= 0; // 手柄                 
	public const int AXIS_Y		= 1; // 手柄	
	public const int AXIS_Z 	= 2; // 体感、左摇杆		
	public const int AXIS_RZ 	= 3; // 体感、右摇杆	
	public const int AXIS_HAT_X = 4; // 左摇杆、右、十足	
	public const int AXIS_HAT_Y = 5; // 左摇杆、上、下、十足	

    /// <summary>
    /// Null when setup failed. Every method checks it first, so a failed setup turns the whole
    /// wrapper into a no-op.
    /// </summary>
    private AndroidJavaClass _helper;
	
  	private NibiruHelper()
	{
		try
        {
            // Reading Instance also creates the listener GameObject if none exists, so callbacks
            // have a receiver before onCreate runs below.
            NibiruListener.Instance.enabled = true; // 轮询

            _helper = new AndroidJavaClass("com.h.a.z.u.nibiru.NibiruHelper4Unity");  
            Debug.Log("NibiruHelper : "+_helper); 
            if(_helper != null) 
            { 
                // The using blocks dispose both Java handles once onCreate has received the
                // activity.
                using(AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))  
                using(AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity")) 
                { 
                    _helper.CallStatic("onCreate", activity); 
                } 
            } 
        }
        catch(System.Exception e) 
        { 
            // Only the stack trace is logged, not the exception message.
            Debug.LogWarning(e.StackTrace); 
            _helper = null; 
        } 
    } 
	/// <summary>
	/// Set on first access and never replaced, so the Java setup runs only once, and a failed setup
	/// is never tried again.
	/// </summary>
	private static NibiruHelper _instance = null;
	/** 
     * 单例 
     */
    public static NibiruHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new NibiruHelper();
            }
            return _instance;
        }
    }

	public void RegisterContinuesKey(int key)
	{
		// Like every setter here, this silently does nothing when setup failed.
		if(_helper != null)
        {
            _helper.CallStatic("registerContinuesKey", key);    
        }
	}
	
	public void SetContinuesKeyIntervalTime(int time)
	{
		if(_helper != null)
        {
            _helper.CallStatic("setContinuesKeyIntervalTime", time);    
        }
	}
	
	public void SetCombKeyIntervalTime(int time)
	{
		if(_helper != null)
        {
            _helper.CallStatic("setCombKeyIntervalTime", time);    
        }
	}
	
	public float GetStickAxis(int player, int axis)
	{
		if(_helper != null)
        {
            // When setup failed the result is 0, so callers cannot tell a failed setup from a zero
            // reading.
            return _helper.CallStatic<float>("getStickAxis", player, axis);    
        }
		return 0;
	}
	
	/// <summary>
	/// The generic type picks the Java method signature, so it has to match the Java return type:
	/// double here, float for the stick.
	/// </summary>
	public double GetAccAxis(int player, int axis)
	{
		if(_helper != null)
        {
            return _helper.CallStatic<double>("getAccAxis", player, axis);    
        }
		return 0;
	}
	
	public double GetGyroAxis(int player, int axis)
	{
		if(_helper != null)
        {
            return _helper.CallStatic<double>("getGyroAxis", player, axis);    
        }
		return 0;
	}
	
	public void SetAutoKeyUpKeys(int[] keys)
	{
		if(_helper != null)
        {
            // Unity passes the int array to Java as a Java int array.
            _helper.CallStatic("setAutoKeyUpKeys", keys);
        }
	}
	
	public void RegisterCombKey(string keyName, int key1, int key2)
	{
		if(_helper != null)
        {
            _helper.CallStatic("registerCombKey", keyName, key1, key2);    
        }
	}
	
	/// <summary>
	/// Both overloads call the same Java method name, and the Java overload is chosen by the number
	/// of int arguments.
	/// </summary>
	public void RegisterCombKey(string keyName, int key1, int key2, int key3)
	{
		if(_helper != null)
        {
            _helper.CallStatic("registerCombKey", keyName, key1, key2, key3);    
        }
	}
	
	public void SetSupportStickHatMode(bool flag)
	{
		if(_helper != null)
        {
            _helper.CallStatic("setSupportStickHatMode", flag);    
        }
	}
	
	/// <summary>
	/// Takes a long, unlike the int interval setters, so the Java call gets a long argument.
	/// </summary>
	public void SetAutoCursorDelayTime(long time)
	{
		if(_helper != null)
        {
            _helper.CallStatic("setAutoCursorDelayTime", time);    
        }
	}
	
	public void ShowCursor(bool show)
	{
		// Logs the handle on every call, including when it is null.
		Debug.Log("ShowCursor : NibiruHelper == " + _helper);
		if(_helper != null)
        {
            _helper.CallStatic("showCursor", show);    
        }
	}
		
	public void SetCursorSize(int w, int h)
	{
		if(_helper != null)
        {
            _helper.CallStatic("setCursorSize", w, h);    
        }
	}
	
	public void SetAutoCursorMode(bool yes)
	{
		if(_helper != null)
        {
            _helper.CallStatic("setAutoCursorMode", yes);    
        }
	}
	
	public void SetHideCursorKey(int keycode)
	{
		if(_helper != null)
        {
            _helper.CallStatic("setHideCursorKey", keycode);    
        }
	}	
	
	public void SetCursorPosOffset(int x, int y)
	{
		if(_helper != null)
        {
            _helper.CallStatic("setCursorPosOffset", x, y);    
        }
	}		
	
		
	public void SetCursorOriginPosition(int x, int y)
	{
		if(_helper != null)
        {
            _helper.CallStatic("setCursorOriginPosition", x, y);    
        }
	}
		
	public void ResetCursorOriginPosition()
	{
		if(_helper != null)
        {
            _helper.CallStatic("resetCursorOriginPosition");    
        }
	}
	
	
	public void SetEnableCursorDisplayAtPrePos(bool isEnable)
	{
		if(_helper != null)
        {
            _helper.CallStatic("setEnableCursorDisplayAtPrePos",isEnable);    
        }
	}
	
	/// <summary>
	/// Both mouse getters return 0 when setup failed, which is also a valid coordinate.
	/// </summary>
	public int GetMouseX()
	{
		if(_helper != null)
        {
           return _helper.CallStatic<int>("getMouseX");
        }
		return 0;
	}
	
	public int GetMouseY()
	{
		if(_helper != null)
        {
           return _helper.CallStatic<int>("getMouseY");
        }
		return 0;
	}
	
	public void SetSensitivity(int stepPixel, int intervalTime)
	{
		if(_helper != null)
        {
            _helper.CallStatic("setSensitivity", stepPixel, intervalTime);    
        }
	}	
	
	public void SetMouseStick(int mode)
	{
		if(_helper != null)
        {
            _helper.CallStatic("setMouseStick", mode);    
        }
	}
	
	public bool IsCursorShow()
	{
		if(_helper != null)
        {
            // Returns false when setup failed, whatever the cursor shows.
            return _helper.CallStatic<bool>("isCursorShow");
        }
		return false;
	}
	
	public void SetHostController(bool yes)
	{ 
		if(_helper != null)
        {
            _helper.CallStatic("setHostController", yes);    
        }
	}
	
	public void SetStickSimService(bool yes)
	{
		if(_helper != null)
        {
            _helper.CallStatic("setStickSimService", yes);    
        }
	}
	
	public void SetContinuesKeyService(bool yes)
	{
		if(_helper != null)
        {
            _helper.CallStatic("setContinuesKeyService", yes);    
        }
	}
	
	public void SetAutoKeyUpMode(bool yes)
	{
		if(_helper != null)
        {
            _helper.CallStatic("setAutoKeyUpMode", yes);    
        }
	}		
	
}
