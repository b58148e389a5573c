/*
 * Draws a test panel of buttons that load or destroy each Leadbolt ad type, toggle and query ad
 * enabling, and step through three sample scenes. Escape quits the app. Awake sizes the buttons,
 * and if no object named LeadboltAdAgent exists it switches to SampleScene, unless that is already
 * the current scene. Every button goes through the object returned by LeadboltAd.Instance().
 */
using UnityEngine;
using System;

public class LeadboltAdTest: MonoBehaviour
{
    private float _buttonWidth;
    private float _buttonHeight = 60f;

    void Awake()
    {
        // Three columns fit the smaller screen side with four 10-pixel gaps: left, two between,
        // and right. On a 720 by 1280 screen that is (720 − 40) / 3 ≈ 226.7, so the third column
        // starts at 30 + 2 × 226.7 ≈ 483.3 and ends 10 pixels short of 720.
        _buttonWidth = (Mathf.Min(Screen.height, Screen.width) - 40f) / 3f;
        GameObject go = GameObject.Find("LeadboltAdAgent");
        if (go == null)
        {
            string level = Application.loadedLevelName;
            // Skipping the load when already in SampleScene stops this check from reloading the
            // same scene over and over.
            if(!level.Equals("SampleScene", StringComparison.OrdinalIgnoreCase))
            {
                Application.LoadLevel("SampleScene");
            }
        }
    }

    void OnGUI()
    {
        GUI.Label(new Rect(10, 10, Screen.width * 0.5f, _buttonHeight), Application.loadedLevelName);

        // Buttons fill three columns from left to right and wrap every three, so a Load and its
        // Destroy may sit on different rows. Rows start at y = 100 and step by 70, which is the
        // 60-pixel height plus a 10-pixel gap.
        if (GUI.Button(new Rect(10, 100, _buttonWidth, _buttonHeight), "Load Banner"))
        {
            LeadboltAd.Instance().LoadAd(LeadboltAdType.Banner);
        }
        if (GUI.Button(new Rect(20 + _buttonWidth, 100, _buttonWidth, _buttonHeight), "Destroy Banner"))
        {
            LeadboltAd.Instance().DestroyAd(LeadboltAdType.Banner);
        }

        if (GUI.Button(new Rect(30 + 2 * _buttonWidth, 100, _buttonWidth, _buttonHeight), "Load Interstitial"))
        {
            LeadboltAd.Instance().LoadAd(LeadboltAdType.Interstitial);
        }
        if (GUI.Button(new Rect(10, 170, _buttonWidth, _buttonHeight), "Destroy Interstitial"))
        {
            LeadboltAd.Instance().DestroyAd(LeadboltAdType.Interstitial);
        }

        if (GUI.Button(new Rect(20 + _buttonWidth, 170, _buttonWidth, _buttonHeight), "Load Overlay"))
        {
            LeadboltAd.Instance().LoadAd(LeadboltAdType.Overlay);
        }
        if (GUI.Button(new Rect(30 + 2 * _buttonWidth, 170, _buttonWidth, _buttonHeight), "Destroy Overlay"))
        {
            LeadboltAd.Instance().DestroyAd(LeadboltAdType.Overlay);
        }

        if (GUI.Button(new Rect(10, 240, _buttonWidth, _buttonHeight), "Load AppWall"))
        {
            LeadboltAd.Instance().LoadAd(LeadboltAdType.AppWall);
        }
        if (GUI.Button(new Rect(20 + _buttonWidth, 240, _buttonWidth, _buttonHeight), "Destroy AppWall"))
        {
            LeadboltAd.Instance().DestroyAd(LeadboltAdType.AppWall);
        }

        if (GUI.Button(new Rect(30 + 2 * _buttonWidth, 240, _buttonWidth, _buttonHeight), "Load InAppAlert"))
        {
            LeadboltAd.Instance().LoadAd(LeadboltAdType.InAppAlert);
        }
        if (GUI.Button(new Rect(10, 310, _buttonWidth, _buttonHeight), "Destroy InAppAlert"))
        {
            LeadboltAd.Instance().DestroyAd(LeadboltAdType.InAppAlert);
        }

        if (GUI.Button(new Rect(20 + _buttonWidth, 310, _buttonWidth, _buttonHeight), "Load RichMedia"))
        {
            LeadboltAd.Instance().LoadAd(LeadboltAdType.RichMedia);
        }
        if (GUI.Button(new Rect(30 + 2 * _buttonWidth, 310, _buttonWidth, _buttonHeight), "Destroy RichMedia"))
        {
            LeadboltAd.Instance().DestroyAd(LeadboltAdType.RichMedia);
        }

        if (GUI.Button(new Rect(10, 380, _buttonWidth, _buttonHeight), "Load Floating"))
        {
            LeadboltAd.Instance().LoadAd(LeadboltAdType.Floating);
        }
        if (GUI.Button(new Rect(20 + _buttonWidth, 380, _buttonWidth, _buttonHeight), "Destroy Floating"))
        {
            LeadboltAd.Instance().DestroyAd(LeadboltAdType.Floating);
        }
        if (GUI.Button(new Rect(30 + 2 * _buttonWidth, 380, _buttonWidth, _buttonHeight), "Disable Ad"))
        {
            LeadboltAd.Instance().DisableAd();
        }

        if (GUI.Button(new Rect(10, 450, _buttonWidth, _buttonHeight), "Enable Ad"))
        {
            LeadboltAd.Instance().EnableAd();
        }
        if (GUI.Button(new Rect(20 + _buttonWidth, 450, _buttonWidth, _buttonHeight), "Is Ad Enabled?"))
        {
            Debug.Log("Is Ad Enabled? : " + LeadboltAd.Instance().IsAdEnabled());
        }
        if (GUI.Button(new Rect(30 + 2 * _buttonWidth, 450, _buttonWidth, _buttonHeight), "Load Next Scene"))
        {
            string level = Application.loadedLevelName;
            string nextLevel = null;
            // Scene names compare case-insensitively and cycle SampleScene, SampleSceneNext1,
            // SampleSceneNext2 and back. In any other scene nextLevel stays null and the button
            // does nothing.
            if(level.Equals("SampleScene", StringComparison.OrdinalIgnoreCase))
            {
                nextLevel = "SampleSceneNext1";
            }
            else if (level.Equals("SampleSceneNext1", StringComparison.OrdinalIgnoreCase))
            {
                nextLevel = "SampleSceneNext2";
            }
            else if (level.Equals("SampleSceneNext2", StringComparison.OrdinalIgnoreCase))
            {
                nextLevel = "SampleScene";
            }

            if(nextLevel != null)
            {
                Application.LoadLevel(nextLevel);
            }
        }
    }

    void Update()
    {

        // Escape quits directly here; in Unity this also covers the Android back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
