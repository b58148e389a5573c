/*
 * Offers the same facade test buttons as Demo, labelled in Chinese and without its last entry. It
 * calls the facade through a reference cached in Start. Start enables the FacadeListener
 * component, caches TaltetixFacade.Instance and shows the configuration data as a toast. doAction
 * and GetFreeCoin use that reference, so they need Start to have run. Exit keys quit the
 * application directly instead of going through the facade.
 */
using UnityEngine;
using GooglePlayGames;

public class Test : MonoBehaviour
{
    /// <summary>
    /// Index order must match the cases in doAction: the 24 titles map to cases 0 to 23.
    /// </summary>
    string[] titles =new string[]{
        "开始广告",     "暂停广告",
        "过关广告",     "自定义广告",
        "Banner广告",   "关闭Banner广告",
        "退出广告",      "获取语言码",
        "获取国家码",  "获取唯一识别码",
        "支付接口",   "登陆Google",
        "Goolge排行榜",  "Google成就榜",
        "Google提交分数",  "Google成就数据",
        "Google解锁成就",  "Google查看成就",
        "Google增加成就点",  "显示MoreGame","显示FreeCoin","获取FreeCoin","分享","分享截图"
    };

    /// <summary>
    /// Null until Start assigns it.
    /// </summary>
    TaltetixFacade taltetixFacade;
    
    private void doAction(int id)
    {
        switch (id)
        {
            case 0:
                taltetixFacade.ShowAd(AD_MODE.ALWAYS_SYSTEM, AD_POS.GAME_START);
                break;
            case 1:
                taltetixFacade.ShowAd(AD_MODE.ALWAYS_SYSTEM, AD_POS.GAME_PAUSE);
                break;
            case 2:
                taltetixFacade.ShowAd(AD_MODE.ALWAYS_SYSTEM, AD_POS.PASS_LEVEL);
                break;
            case 3:
                taltetixFacade.ShowAd(AD_MODE.ALWAYS_SYSTEM, AD_POS.GAME_COMPLETE);
                break;
            case 4:
                taltetixFacade.ShowAd(AD_MODE.PREFER_LOCAL, AD_POS.GAME_FLING);
                break;
            case 5:
                taltetixFacade.HideAd(AD_MODE.PREFER_LOCAL);
                break;
            case 6:
                taltetixFacade.ShowAd(AD_MODE.ALWAYS_SYSTEM, AD_POS.GAME_EXIT);
                break;
            case 7:
                taltetixFacade.Toast(taltetixFacade.GetLangCode(), true);
                break;
            case 8:
                taltetixFacade.Toast(taltetixFacade.GetCountryCode(), true);
                break;
            case 9:
                taltetixFacade.Toast(taltetixFacade.GetUniqueIdentifier(), true);
                break;
            case 10:
                taltetixFacade.DoBilling(0);
                break;
            case 11:
                taltetixFacade.SignOut(null,null);
                taltetixFacade.SignIn(null,null);
                break;
            case 12:
                taltetixFacade.ShowAllLeaderBoards();
                break;
            case 13:
                taltetixFacade.ShowAchievements();
                break;
            case 14:    //参数是GPGS后台生成的排行榜ID
                // Random.Range with int bounds excludes the maximum, giving 10000 to 99999, which
                // converts implicitly to long for SubmitScore.
                long score = Random.Range(10000, 100000);
                taltetixFacade.SubmitScore("YOUR_LEADERBOARD_ID", score);
                taltetixFacade.Toast("Submit score : " + score, true);
                break;
            case 15:
                // The lambda reads the cached field when the achievements JSON arrives, not when
                // the button is pressed.
                taltetixFacade.LoadAchievements(json => taltetixFacade.Toast(json, true));
                break;
            case 16:    //参数是GPGS后台生成的成就ID
                taltetixFacade.UnlockAchievement("YOUR_ACHIEVEMENT_ID");
                break;
            case 17:     //参数是GPGS后台生成的成就ID
                taltetixFacade.RevealAchievement("YOUR_ACHIEVEMENT_ID");
                break;
            case 18:     //参数是GPGS后台生成的成就ID
                taltetixFacade.IncrementAchievement("YOUR_ACHIEVEMENT_ID", 1);
                break;
            case 19:
                taltetixFacade.ShowMoreGame(true);
                break;
            case 20:
                taltetixFacade.ShowFreeCoin();
                break;
            case 21:
                // Detaching before attaching keeps a single subscription however often the button
                // is pressed. The handler is in place before OnResume is called.
                FacadeListener.GetFreeGoldSuccessEvent -= this.GetFreeCoin;
                FacadeListener.GetFreeGoldSuccessEvent += this.GetFreeCoin;
                taltetixFacade.OnResume();
                break;
            case 22:
                taltetixFacade.Share(false);
                break;
            case 23:
                taltetixFacade.Share(true);
                break;
        }
    }

    private void GetFreeCoin(int gold)
    {
        taltetixFacade.Toast("You have got $" + gold + ".", true);
    }

    // Use this for initialization
    void Start()
    {
        FacadeListener.Instance.enabled = true;
        taltetixFacade =  TaltetixFacade.Instance;
        taltetixFacade.Toast(taltetixFacade.GetConfData(), true);
    }

    void OnDestroy()
    {
        // GetFreeGoldSuccessEvent is static, so this removal stops it from calling into a
        // destroyed Test.
        FacadeListener.GetFreeGoldSuccessEvent -= this.GetFreeCoin;
    }

    // Update is called once per frame
    void Update()
    {
        // Any of the three keys ends the app at once; Escape also covers the Android back button.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown (KeyCode.Home))
        {
            Application.Quit();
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
            // Layout matches Demo: row k = i/2 + 1, even indices sit left at x = 5 and odd ones
            // are right-aligned. Index 23 lands in row 12 at y = 10 + 11 × (height + 2).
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
