/*
 * Shows two buttons that turn the Nibiru cursor on or off, and reports analog stick movement as
 * toasts. Awake displays the facade's configuration data, switches the helper to automatic cursor
 * mode and subscribes a handler to each stick event. OnDestroy removes those handlers.
 */
using UnityEngine;

public class NibiruDemo : MonoBehaviour
{
    string[] titles = new string[]{
        "Show Cursor",     "Hide Cursor"
    };
    /// <summary>
    /// Kept so OnDestroy can remove the very delegates Awake added. A separately written lambda
    /// there would not match, and the removal would do nothing.
    /// </summary>
    System.Action<int, float, float> onLeftStick, onRightStick;

    private void doAction(int id)
    {
        switch (id)
        {
            case 0:
                NibiruHelper.Instance.ShowCursor(true);
                break;
            case 1:
                NibiruHelper.Instance.ShowCursor(false);
                break;
        }
    }

    void Awake()
    {
        TaltetixFacade.Instance.Toast(TaltetixFacade.Instance.GetConfData(), true);
        NibiruHelper.Instance.SetAutoCursorMode(true);
        NibiruListener.OnLeftStickChangedEvent += onLeftStick = (int player, float x, float y) =>
        {
            TaltetixFacade.Instance.Toast("Left Stick : " + player + " , " + x + " , " + y, false);
        };

        NibiruListener.OnRightStickChangedEvent += onRightStick = (int player, float x, float y) =>
        {
            TaltetixFacade.Instance.Toast("Right Stick : " + player + " , " + x + " , " + y, false);
        };
    }

    void OnDestroy()
    {
        NibiruListener.OnLeftStickChangedEvent -= onLeftStick;
        NibiruListener.OnRightStickChangedEvent -= onRightStick;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        float width = Screen.width * 0.46f;
        float height = Screen.height * 0.08f;
        float x = 0;
        float y = 0;

        for (int i = 0; i < titles.Length; i++)
        {
            // Same two-column layout as Demo, with taller buttons at 8% of screen height; both
            // titles share row 1 at y = 10.
            int k = i / 2 + 1;
            y = 10 + (k - 1) * (height + 2);
            if (i % 2 == 0)
            {
                x = 5;
            }
            else
            {
                x = Screen.width - width - 5;
            }

            if (GUI.Button(new Rect(x, y, width, height), titles[i]))
            {
                doAction(i);
            }
        }
    }
}
