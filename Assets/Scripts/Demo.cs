/*
 * Builds a two-column IMGUI panel of test buttons. Each button calls one TaltetixFacade feature:
 * ads, locale and device queries, billing, Google sign-in, leaderboards and achievements,
 * more-games, free coins, sharing or boost. OnGUI passes the pressed button's index to doAction.
 * Awake initialises the facade before any button can be pressed. Update sends the exit keys to the
 * facade, and OnDestroy detaches the free-coin callback.
 */
using UnityEngine;

public class Demo : MonoBehaviour
{
    /// <summary>
    /// Button captions. An entry's index is the case number doAction runs for it, so inserting or
    /// reordering entries moves buttons onto other actions unless the switch is renumbered too.
    /// </summary>
    string[] titles =new string[]{
        "Start AD",     "Pause AD",
        "PassLevel AD", "Custom AD",
        "Banner AD",    "Close Banner AD",
        "Exit AD",      "Get LangCode",
        "Get CountryCode",  "Get Unique ID",
        "Do Billing",   "Login Google",
        "Goolge Rank",  "Google Achievement",
        "Google Submit Score",  "Get Google Achievements",
        "Unlocd Google Achievement",  "Check Google Achievement",
        "Incr Google Achievement",  "Show MoreGame","Show FreeCoin","Get FreeCoin","Share","Share for capture","Boost Memory"
    };

    /// <summary>
    /// Runs the facade call for the button at index id. An id with no matching case, such as 25 or
    /// above, does nothing.
    /// </summary>
    private void doAction(int id)
    {
        switch (id)
        {
            case 0:
                TaltetixFacade.Instance.ShowAd(AD_MODE.ALWAYS_SYSTEM, AD_POS.GAME_START);
                break;
            case 1:
                TaltetixFacade.Instance.ShowAd(AD_MODE.ALWAYS_SYSTEM, AD_POS.GAME_PAUSE);
                break;
            case 2:
                TaltetixFacade.Instance.ShowAd(AD_MODE.ALWAYS_SYSTEM, AD_POS.PASS_LEVEL);
                break;
            case 3:
                TaltetixFacade.Instance.ShowAd(AD_MODE.ALWAYS_SYSTEM, AD_POS.GAME_COMPLETE);
                break;
            case 4:
                TaltetixFacade.Instance.ShowAd(AD_MODE.PREFER_LOCAL, AD_POS.GAME_FLING);
                break;
            case 5:
                TaltetixFacade.Instance.HideAd(AD_MODE.PREFER_LOCAL);
                break;
            case 6:
                TaltetixFacade.Instance.ShowAd(AD_MODE.ALWAYS_SYSTEM, AD_POS.GAME_EXIT);
                break;
            case 7:
                TaltetixFacade.Instance.Toast(TaltetixFacade.Instance.GetLangCode(), true);
                break;
            case 8:
                TaltetixFacade.Instance.Toast(TaltetixFacade.Instance.GetCountryCode(), true);
                break;
            case 9:
                TaltetixFacade.Instance.Toast(TaltetixFacade.Instance.GetUniqueIdentifier(), true);
                break;
            case 10:
                TaltetixFacade.Instance.DoBilling(0);
                break;
            case 11:
                TaltetixFacade.Instance.SignOut(null,null);
                TaltetixFacade.Instance.SignIn(null,null);
                break;
            case 12:
                TaltetixFacade.Instance.ShowAllLeaderBoards();
                break;
            case 13:
                TaltetixFacade.Instance.ShowAchievements();
                break;
            case 14:    //参数是GPGS后台生成的排行榜ID
                // The int overload of Random.Range excludes its upper bound, so the submitted
                // score lies between 10000 and 99999.
                long score = Random.Range(10000, 100000);
                TaltetixFacade.Instance.SubmitScore("YOUR_LEADERBOARD_ID", score);
                TaltetixFacade.Instance.Toast("Submit score : " + score, true);
                break;
            case 15:
                TaltetixFacade.Instance.LoadAchievements(json => TaltetixFacade.Instance.Toast(json, true));
                break;
            case 16:    //参数是GPGS后台生成的成就ID
                TaltetixFacade.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID");
                break;
            case 17:     //参数是GPGS后台生成的成就ID
                TaltetixFacade.Instance.RevealAchievement("YOUR_ACHIEVEMENT_ID");
                break;
            case 18:     //参数是GPGS后台生成的成就ID
                TaltetixFacade.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID", 1);
                break;
            case 19:
                TaltetixFacade.Instance.ShowMoreGame(true);
                break;
            case 20:
                TaltetixFacade.Instance.ShowFreeCoin();
                break;
            case 21:
                // Removing first means repeated presses leave one subscription, since removing a
                // handler that is not attached does nothing. The handler is attached before
                // OnResume, so a gold event raised from that call already reaches GetFreeCoin.
                FacadeListener.GetFreeGoldSuccessEvent -= this.GetFreeCoin;
                FacadeListener.GetFreeGoldSuccessEvent += this.GetFreeCoin;
                TaltetixFacade.Instance.OnResume();
                break;
            case 22:
                TaltetixFacade.Instance.Share(false);
                break;
            case 23:
                TaltetixFacade.Instance.Share(true);
                break;
            case 24:
                TaltetixFacade.Instance.Boost();
                break;
        }
    }

    private void GetFreeCoin(int gold)
    {
        TaltetixFacade.Instance.Toast("You have got $" + gold + ".", true);
    }

    void Awake()
    {
        TaltetixFacade.Instance.Init();
    }

    void OnDestroy()
    {
        // The event is reached through the type, so it is static. Without this removal it would
        // keep a reference to this destroyed component and still call GetFreeCoin.
        FacadeListener.GetFreeGoldSuccessEvent -= this.GetFreeCoin;
    }

    // Update is called once per frame
    void Update()
    {
        // Unity reports the Android back button as KeyCode.Escape. Any of the three keys hands
        // exit handling to the facade instead of quitting here.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown (KeyCode.Home))
        {
            TaltetixFacade.Instance.OnQuit();
        }
    }

    void OnGUI()
    {
        float width = Screen.width * 0.46f;
        float height = Screen.height * 0.06f;
        float x = 0;
        float y = 0;

        for (int i = 0; i < titles.Length; i++)
        {
            // Row k holds indices 2k−2 and 2k−1. On a 1080 by 1920 screen, height is 115.2, so
            // index 5 falls in row 3 at y = 10 + 2 × 117.2 = 244.4.
            int k = i / 2 + 1;
            y = 10 + (k - 1) * (height + 2);
            // Even indices go in the left column, 5 pixels from the edge. Odd ones are
            // right-aligned 5 pixels from the right edge, which on a 1080-wide screen is x = 1080
            // − 496.8 − 5 = 578.2.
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
