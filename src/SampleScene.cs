using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using CodeStage.AntiCheat.ObscuredTypes;
using Garvevik;

using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using Debug = UnityEngine.Debug;
using SampleSoundManager = MySampleSoundManager;

/// <summary>
/// Sample scene.
/// </summary>
public class SampleScene : MonoBehaviour {

    private const string BackButtonLabel = "<Back";

    public GUISkin Skin;

    public GUIText TimestampText;

    public GUIText GarvevikFWVerText;
    public GUIText AppVerText;
    public GUIText IDText;
    
    public TextAsset VersionText;

    enum MenuDepth
    {
        Top,
        Splash,
        LogTest,
        Dialog,
        ChangeTouchEffect,
        Sound,
        SNSShare,
        GameCenter,
        ServerAPI,
        Battery,
        Kamcord,
    }

    /// <summary>
    /// The cursor particle.
    /// </summary>
    public GameObject CursorParticle;

    /// <summary>
    /// The cursor animation.
    /// </summary>
    public GameObject CursorAnim;

    private bool isCursorParticle = false;

    private SocialManager socialManager;

    private int achievementsIdx = 0;

    /// <summary>
    /// The menu deep.
    /// </summary>
    MenuDepth menuDeep;

    private GarvevikWWWERROR mGarvevikWWWError;

    void Awake()
    {
        menuDeep = MenuDepth.Top;
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Init());
    }

    IEnumerator Init()
    {
        yield return 0;
        Debug.Log("SampleScene Init");

        // バージョン表記
        SetAppVersion();
        SetCFVersion();

        if (GarvevikSystem.UseScreenDebugLog)
        {
            // Debug Init
            Garvevik.Debug.Instance.Init();
            // Debug Log on Screen OFF
            Garvevik.Debug.SetDebugLogOnScreen(false);
            // 画面上のLog最大行数
            Garvevik.Debug.SetLogOnScreenMaxCapacity(20);
            // 画面上のLog文字の濃さ
            Garvevik.Debug.SetLogOnScreenFontAlpha(0.7f);
        }

        // Cursor particle on
        ChangeTouchEffect();

        // SampleサウンドデータのPrefab Load
        if (GarvevikSystem.UseSoundManager)
        {
            SampleSoundID.Init();
        }
        
        // アンドロイド　戻るボタン
        GarvevikSystem.Instance.SetAndroidBackKeyAction(BackKeyAction);

        // FPS表示
        gameObject.AddComponent<FPSDisplay>();


        Garvevik.Debug.Log("SampleLocalData.user_id " + SaveDataManager.user_id);
        Debug.Log(SaveDataManager.user_id);

        // SignUp
        if (string.IsNullOrEmpty(SaveDataManager.user_id))
        {
            ServerAPI.SignUp(new ServerManager.Response(OnSignUp));
        }
        else
        {
            IDText.text = SaveDataManager.user_id;
        }
    }
    
    // Update is called once per frame
    void Update ()
    {
    }

    void OnGUI()
    {
        // skin
        GUI.skin = Skin;

        int menuIndex = 1;

        switch (menuDeep)
        {
        case MenuDepth.Top:
            if (GarvevikSystem.UseScreenDebugLog)
            {
                if (GUI.Button(GetRect(menuIndex, 1), (menuIndex++) + " DebugLog"))
                {
                    menuDeep = MenuDepth.LogTest;
                }
            }

            if (GUI.Button(GetRect(menuIndex, 1), (menuIndex++) + " Dialog"))
            {
                menuDeep = MenuDepth.Dialog;
            }

            if (GUI.Button(GetRect(menuIndex, 1), (menuIndex++) + " Change Effect"))
            {
                menuDeep = MenuDepth.ChangeTouchEffect;
            }

            if (GarvevikSystem.UseSoundManager)
            {
                if (GUI.Button(GetRect(menuIndex, 1), (menuIndex++) + " Sound"))
                {
                    menuDeep = MenuDepth.Sound;
                }
            }

            if (GUI.Button(GetRect(menuIndex, 1), (menuIndex++) + " SNSShare"))
            {
                menuDeep = MenuDepth.SNSShare;
            }

            if (GUI.Button(GetRect(menuIndex, 1), (menuIndex++) + " GameCenter"))
            {
                menuDeep = MenuDepth.GameCenter;
                socialManager = SingletonMonoBehaviour<SocialManager>.Instance;
                KDebug.ASSERT(socialManager != null, string.Empty);
            }

            if (GarvevikSystem.UseServerAPI)
            {
                if (GUI.Button(GetRect(menuIndex, 1), (menuIndex++) + " ServerAPI"))
                {
                    menuDeep = MenuDepth.ServerAPI;
                }
            }

            if (GUI.Button(GetRect(menuIndex, 1), (menuIndex++) + " Battery"))
            {
                menuDeep = MenuDepth.Battery;
            }


            if (GUI.Button(GetRect(menuIndex, 1), (menuIndex++) + " Kamcord"))
            {
                menuDeep = MenuDepth.Kamcord;
                Application.LoadLevel("KamcordTest");
            }

            break;
        case MenuDepth.LogTest:
            if (GUI.Button(GetRectSmall(1, 1), BackButtonLabel))
            {
                menuDeep = MenuDepth.Top;
            }
            if (GUI.Button(GetRect(2, 1), "Log Test"))
            {
                Garvevik.Debug.SetDebugLogOnScreen(true);
                
                Garvevik.Debug.Log("Log Normal Test");
                Garvevik.Debug.LogWarning("Log Warning Test");
                Garvevik.Debug.LogError("Log Error Test");
            }

            if (GUI.Button(GetRect(3, 1), "Log Clear"))
            {
                Garvevik.Debug.SetLogOnScreenClear();
            }

            bool isOnScreenLog = Garvevik.Debug.GetDebugLogOnScreen();
            if (GUI.Button(GetRect(4, 1), "Log " + (isOnScreenLog?"On":"Off")))
            {
                Garvevik.Debug.SetDebugLogOnScreen(!isOnScreenLog);
            }
            break;
        case MenuDepth.Splash:
            if (GUI.Button(GetRectSmall(1, 1), BackButtonLabel))
            {
                menuDeep = MenuDepth.Top;
            }
            if (GUI.Button(GetRect(2, 1), "Splash 1"))
            {
                #if UNITY_ANDROID && !DEVELOPMENT_BUILD
                    Application.LoadLevel("Splash2_Black_or");
                #else
                    Application.LoadLevel("Splash2_Black_v");
                #endif
            }
            if (GUI.Button(GetRect(3, 1), "Splash 2"))
            {
                #if UNITY_ANDROID && !DEVELOPMENT_BUILD
                    Application.LoadLevel("Splash4_White_or");
                #else
                    Application.LoadLevel("Splash4_White_v");
                #endif
            }
        break;
        case MenuDepth.Dialog:
            if (GUI.Button(GetRectSmall(1, 1), BackButtonLabel))
            {
                menuDeep = MenuDepth.Top;
            }
            if (GUI.Button(GetRect(2, 1), "Dialog"))
            {
                Native.ShowDialog("Title", "Text Msg !");
            }

            if (GUI.Button(GetRect(3, 1), "Dialog 2"))
            {
                Native.ShowDialogWithOKCacel("Title", "Text Msg ! And callback.", gameObject, "CallbackNative");
            }

            break;
        case MenuDepth.ChangeTouchEffect:
            if (GUI.Button(GetRectSmall(1, 1), BackButtonLabel))
            {
                menuDeep = MenuDepth.Top;
            }

            String buttonMsg = "Effect Particle";
            if (!isCursorParticle) buttonMsg = "Effect Animation";
            if (GUI.Button(GetRect(2, 1), buttonMsg))
            {
                ChangeTouchEffect();
            }
            break;
        case MenuDepth.Sound:
            if (GUI.Button(GetRectSmall(1, 1), BackButtonLabel))
            {
                menuDeep = MenuDepth.Top;
            }

            if (GUI.Button(GetRect(2, 1), "BGM")) {
                SingletonMonoBehaviour<SampleSoundManager>.Instance.PlayBGM(1, true);
            }

            if (GUI.Button(GetRect(2, 2), "STOP BGM")) {
                SingletonMonoBehaviour<SampleSoundManager>.Instance.StopBGM();
            }

            if (GUI.Button(GetRect(2, 3), "FadeOut BGM")) {
                SingletonMonoBehaviour<SampleSoundManager>.Instance.FadeBGM(1, SampleSoundManager.BgmFade.Out);
            }

            if (GUI.Button(GetRect(2, 4), "FadeIn BGM")) {
                SingletonMonoBehaviour<SampleSoundManager>.Instance.FadeBGM(1, SampleSoundManager.BgmFade.In);
            }

            if (GUI.Button(GetRect(3, 1), "SE1")) {
                SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(1);
            }

            if (GUI.Button(GetRect(3, 2), "SE2")) {
                SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(2);
            }

            if (GUI.Button(GetRect(3, 3), "BGM2")) {
                SingletonMonoBehaviour<SampleSoundManager>.Instance.PlayBGM(2, true);
            }
            GUI.Label(GetRect(5, 1),"BGM = " + SingletonMonoBehaviour<SampleSoundManager>.Instance.volume.IsBGMOn);
            if (GUI.Button(GetRect(5, 2), SingletonMonoBehaviour<SampleSoundManager>.Instance.volume.IsBGMOn ? "ON":"OFF"))
            {
                SingletonMonoBehaviour<SampleSoundManager>.Instance.TurnBGMOnOff();
            }
            GUI.Label(GetRect(6, 1)," SE = " + SingletonMonoBehaviour<SampleSoundManager>.Instance.volume.IsSEOn);
            if (GUI.Button(GetRect(6, 2), SingletonMonoBehaviour<SampleSoundManager>.Instance.volume.IsSEOn ? "ON":"OFF"))
            {
                SingletonMonoBehaviour<SampleSoundManager>.Instance.TurnSEOnOff();
            }
            break;
        case MenuDepth.GameCenter:
            if (GUI.Button(GetRectSmall(1, 1), BackButtonLabel))
            {
                menuDeep = MenuDepth.Top;
            }
            if (GUI.Button(GetRect(2, 1), "LeadrBoard CB"))
            {
                if (!socialManager.isLogin)
                {
                    socialManager.Login((bool isSuccessed) => {
                        if (isSuccessed)
                        {
                            // show leaderboard
                            socialManager.ShowLeaderBoard();
                        }
                        else
                        {
                            Garvevik.Debug.Log("FAILED to login CANT show leaderboard !!!");
                        }
                    });
                }
                else
                {
                    // show leaderboard
                    socialManager.ShowLeaderBoard();
                }

            }

            if (GUI.Button(GetRect(2, 2), "LeadboardLoginCheck"))
            {
                // show leaderboard
                socialManager.ShowLeaderBoardWithLogin();
            }

            if (GUI.Button(GetRect(2, 3), "Achievements CB"))
            {
                if (!socialManager.isLogin)
                {
                    socialManager.Login((bool isSuccessed) =>
                    {
                        if (isSuccessed)
                        {
                            // show achievements
                            socialManager.ShowAchievements();
                        }
                        else
                        {
                            Garvevik.Debug.Log("FAILED to login CANT show leaderboard !!!");
                        }
                    });
                }
                else
                {
                    // show achievements
                    socialManager.ShowAchievements();
                }
            }

            if (GUI.Button(GetRect(2, 4), "AchievLoginCheck"))
            {
                // show achievements
                socialManager.ShowAchievementsWithLogin();
            }
            
            if (GUI.Button(GetRect(3, 1), "Login"))
            {
                socialManager.Login();
            }

            if (GUI.Button(GetRect(3, 2), "LogOut"))
            {
                socialManager.LogOut();
            }

            if (GUI.Button(GetRect(4, 1), "Report Socre"))
            {
                socialManager.ReportScore(SampleGameCenterID.leaderboard00, 1);
            }

            if (GUI.Button(GetRect(4, 2), "Report Socre with CB"))
            {
                socialManager.ReportScore(SampleGameCenterID.leaderboard00, 1, (bool isSuccessed) => {
                    if (isSuccessed) Garvevik.Debug.Log("Score reported(This msg is from out side CB)");
                });
            }
            
            if (GUI.Button(GetRect(5, 1), "Report Achievement"))
            {
                string[] achievID = new string[]{SampleGameCenterID.achievement00,SampleGameCenterID.achievement01};
                socialManager.ReportProgress(achievID[achievementsIdx] ,100);
                if (++achievementsIdx >= achievID.Length) achievementsIdx--;
            }

            if (GUI.Button(GetRect(5, 2), "Report Achiev with CB"))
            {
                string[] achievID = new string[]{SampleGameCenterID.achievement00,SampleGameCenterID.achievement01};
                socialManager.ReportProgress(achievID[achievementsIdx] ,100, (bool isSuccessed) => {
                    if (isSuccessed) Garvevik.Debug.Log("Score reported(This msg is from out side CB)");
                });
                if (++achievementsIdx >= achievID.Length) achievementsIdx--;
            }

            GUI.Label(GetRect(6, 1),"isLogin = " + socialManager.isLogin);

            if (GUI.Button(GetRect(7, 1), "Log"))
            {
                Garvevik.Debug.SetDebugLogOnScreen(true);
                Garvevik.Debug.Log("isLogin = " + socialManager.isLogin);
            }
            break;
        case MenuDepth.SNSShare:
            if (GUI.Button(GetRectSmall(1, 1), BackButtonLabel))
            {
                menuDeep = MenuDepth.Top;
            }
            if (GUI.Button(GetRect(2, 1), "Tweet"))
            {
                SNSShare.GetInstance().TwitterShare("twitter", "http://twitter.com/", "dortedor,garvevik");
            }

            if (GUI.Button(GetRect(2, 2), "TwitterSS"))
            {
                SNSShare.GetInstance().TwitterShareWithScreenshot("twitter", "http://twitter.com/", "dortedor,garvevik");
            }

            if (GUI.Button(GetRect(2, 3), "TwitterImg"))
            {
                SNSShare.GetInstance().ShareResourcesImgToTwitter("twitter", "http://twitter.com/", "dortedor,garvevik", "TestShareResourcesImgToTwitter");
            }

            if (GUI.Button(GetRect(3, 1), "LINE"))
            {
                SNSShare.GetInstance().LineShare("LINE", "http://line.me/");
            }

            if (GUI.Button(GetRect(3, 2), "LINESS"))
            {
                SNSShare.GetInstance().LineShareOnlyScreenshot();
            }

            if (GUI.Button(GetRect(3, 3), "LineImg"))
            {
                SNSShare.GetInstance().ShareResourcesImgToLine("TestShareResourcesImgToTwitter");
            }

            if (GUI.Button(GetRect(4, 1), "Google"))
            {
                SNSShare.GetInstance().GooglePlusShare("google", "http://www.google.co.jp/");
            }

            if (GUI.Button(GetRect(4, 2), "GoogleSS"))
            {
                SNSShare.GetInstance().GooglePlusShareWithScreenshot("google", "http://www.google.co.jp/");
            }

            break;
        case MenuDepth.ServerAPI:
            if (GUI.Button(GetRectSmall(1, 1), BackButtonLabel))
            {
                menuDeep = MenuDepth.Top;
            }
            if (GUI.Button(GetRect(2, 1), "Sign Up"))
            {
                ServerAPI.SignUp(new ServerManager.Response(OnSignUp), new ServerManager.ResponseOnError(OnError));
            }

            if (GUI.Button(GetRect(2, 2), "StatusCheck"))
            {
                ServerAPI.StatusCheck(new ServerManager.Response(OnComplete), new ServerManager.ResponseOnError(OnError_StatusCheck));
            }

            if (GUI.Button(GetRect(2, 3), "ErrorReport"))
            {
                ServerAPI.ErrorReport("2", string.Empty, string.Empty, new ServerManager.Response(OnComplete), new ServerManager.ResponseOnError(OnError));
            }

            if (GUI.Button(GetRect(2, 4), "PlayerLoad"))
            {
                ServerAPI.PlayerLoad(new ServerManager.Response(OnComplete), new ServerManager.ResponseOnError(OnError));
            }

            if (GUI.Button(GetRect(3, 1), "PlayerName"))
            {
                string playerName = "garvevik";
                int plusValue = UnityEngine.Random.Range( 0, 100 );
                string playerNameAndValue = playerName + plusValue.ToString();
                ServerAPI.PlayerName(playerNameAndValue,
                                     new ServerManager.Response(OnComplete), new ServerManager.ResponseOnError(OnError));
            }

            if (GUI.Button(GetRect(3, 2), "PaymentStart"))
            {
                ServerAPI.PaymentStart("garvevik_chogefw2_vmoney_000000", 3, 100, 
                                       new ServerManager.Response(OnComplete), new ServerManager.ResponseOnError(OnError));
            }

            if (GUI.Button(GetRect(3, 3), "PaymentCancel"))
            {
                ServerAPI.PaymentCancel("garvevik_chogefw2_vmoney_000000", 3, 100,
                                        new ServerManager.Response(OnComplete), new ServerManager.ResponseOnError(OnError));
            }

            if (GUI.Button(GetRect(3, 4), "PaymentFinish"))
            {
                string b = "{  \"signature\" = \"AgIY8O6fGDeFOFWmId7cx2CFgaojIOFGJOGeagj\";  \"purchase-info\" = \"ewoJIm9yaWdpbmFsLXB1cmNoYXNlLWgaIJEGlkjgao\";  \"pod\" = \"100\";  \"environment\" = \"Sandbox\";  \"signing-status\" = \"0\";}";
                b = WWW.EscapeURL(b);

                string a = "{  \"original-purchase-date-pst\" = \"2012-01-23 17:40:02 America/Los_Angeles\";  \"purchase-date-ms\" = \"1329099896305\";  \"transaction-id\" = \"1000001234567890\";  \"original-transaction-id\" = \"1000001234567890\";  \"expires-date\" = \"1329100196305\";  \"original-purchase-date-ms\" = \"1327369202000\";  \"web-order-line-item-id\" = \"1000000012540922\";  \"bvrs\" = \"2.0.0\";  \"expires-date-formatted-pst\" = \"2012-02-12 18:29:56 America/Los_Angeles\";  \"item-id\" = \"496801672\";  \"expires-date-formatted\" = \"2012-02-13 02:29:56 Etc/GMT\";  \"product-id\" = \"garvevik_chogefw2_vmoney_999999\";  \"purchase-date\" = \"2012-02-13 02:24:56 Etc/GMT\";  \"original-purchase-date\" = \"2012-01-24 01:40:02 Etc/GMT\";  \"bid\" = \"jp.co.dortedor\";  \"purchase-date-pst\" = \"2012-02-12 18:24:56 America/Los_Angeles\";  \"quantity\" = \"1\";}";
                a = WWW.EscapeURL(a);
                ServerAPI.PaymentFinish(9, 1, "garvevik_chogefw2_vmoney_000000", 3, 100, a, b, new ServerManager.Response(OnComplete), new ServerManager.ResponseOnError(OnError));
            }

            if (GUI.Button(GetRect(4, 1), "StageStart"))
            {
                ServerAPI.StageStart(2, new ServerManager.Response(OnComplete), new ServerManager.ResponseOnError(OnError));
            }

            if (GUI.Button(GetRect(4, 2), "StageRetry"))
            {
                ServerAPI.StageRetry(2, 10, new ServerManager.Response(OnComplete), new ServerManager.ResponseOnError(OnError));
            }

            if (GUI.Button(GetRect(4, 3), "StaminaHeal"))
            {
                ServerAPI.StaminaHeal(20, 10, new ServerManager.Response(OnComplete), new ServerManager.ResponseOnError(OnError));
            }

            if (GUI.Button(GetRect(4, 4), "Twitter"))
            {
                ServerAPI.SNSPostedNotify(1, new ServerManager.Response(OnComplete), new ServerManager.ResponseOnError(OnError));
            }

            if (GUI.Button(GetRect(5, 1), "Line"))
            {
                ServerAPI.SNSPostedNotify(3, new ServerManager.Response(OnComplete), new ServerManager.ResponseOnError(OnError));
            }

            if (GUI.Button(GetRect(5, 2), "Facebook"))
            {
                ServerAPI.SNSPostedNotify(2, new ServerManager.Response(OnComplete), new ServerManager.ResponseOnError(OnError));
            }
            
            if (GUI.Button(GetRect(6, 1), "Hight Score++"))
            {
                SampleLocalData.high_score++;
                Garvevik.Debug.Log("Hight Score " + SampleLocalData.high_score);
            }

            if (GUI.Button(GetRect(7, 1), "Delete Highscore"))
            {
                SampleLocalData.DeleteHighScore();
                SaveDataManager.DeleteUUID();
                SaveDataManager.DeleteUserId();
                IDText.text = SaveDataManager.user_id;
            }
            break;
        case MenuDepth.Battery:
            if (GUI.Button(GetRectSmall(1, 1), BackButtonLabel))
            {
                menuDeep = MenuDepth.Top;
            }
            if (GUI.Button(GetRect(2, 1), "GetBattery"))
            {
                Garvevik.Debug.Log("GetBatteryState " + Native.GetBatteryState() + "  GetBatteryLevel " + Native.GetBatteryLevel());
            }

            break;
        }
    }

    public void OnSignUp(IDictionary jsonList)
    {
        Debug.Log("OnSignUp ...");
        bool isSuccess = (jsonList != null && jsonList["result_code"].ToString().Equals("0"));
        if (isSuccess)
        {
            SaveDataManager.user_id = jsonList["user_id"].ToString();

            IDText.text = SaveDataManager.user_id;
        }
        else
        {
            Debug.LogError("error");
        }
    }

    public void OnComplete(IDictionary json)
    {
        Native.ShowDialog("Sucess JSON", Json.Serialize(json));
    }

    public void OnError(GarvevikWWWERROR err)
    {
        Native.ShowDialog("Error", err.message);
        Debug.Log(err.message);
    }

    public void OnError_StatusCheck(GarvevikWWWERROR err)
    {
        if (err.url_flg)
        {
            Native.ShowDialogWithOKCacelCustomButtonLabel(string.Empty, err.message, gameObject, "CB_OnError_StatusCheck", err.url_button, err.cancel_button);
            mGarvevikWWWError = err;
        }
        else
        {
            Native.ShowDialog("Error", err.message);
        }
        Debug.Log(err.message);
    }

    public void CB_OnError_StatusCheck(string param)
    {
        if ("1".Equals(param))
        {
            if (!string.IsNullOrEmpty(mGarvevikWWWError.url))
            {
                Application.OpenURL(mGarvevikWWWError.url);
            }
            
        }
    }

    public void CallbackResetAchievements(string param)
    {
        if ("1".Equals(param))
        {
            GameCenterPlatform.ResetAllAchievements(
                delegate (bool resetResult) {
                    Garvevik.Debug.Log(resetResult ? "Reset done." : "Reset failed.");
                }
            );
        }
    }

    /// <summary>
    /// Callbacks the native.
    /// </summary>
    /// <param name="param">Parameter.</param>
    public void CallbackNative(string param)
    {
        Garvevik.Debug.Log("CallbackNative param = " + param);
    }

    void ChangeTouchEffect()
    {
        isCursorParticle = !isCursorParticle;
        
        if (isCursorParticle)
        {
            CursorParticle.SetActive(true);
            CursorAnim.SetActive(false);
        }
        else
        {
            CursorParticle.SetActive(false);
            CursorAnim.SetActive(true);
        }
    }

    Rect GetRect(int row, int col)
    {

        int left = 10;
        int bottom = 10;

        //ボタンサイズ
        int buttonWidth = (Screen.width / 10);
        int buttonHeight = (Screen.height / 10 / 2);
        if (Screen.orientation == ScreenOrientation.Portrait)
        {
            buttonWidth *= 2;
        }

        //ボタン間ギャップ
        int buttonWidthGap = 10;
        int buttonHeightGap = 10;

        return new Rect(left + (buttonWidth + buttonWidthGap) * (col - 1), bottom + (buttonHeight + buttonHeightGap) * (row - 1), buttonWidth, buttonHeight);

    }

    Rect GetRectSmall(int row, int col)
    {

        int left = 10;
        int bottom = 10;

        //ボタンサイズ
        int buttonWidth = (Screen.width / 10);
        int buttonHeight = (Screen.height / 10 / 2);
        if (Screen.orientation == ScreenOrientation.Portrait)
        {
            buttonWidth *= 2;
        }

        //ボタン間ギャップ
        int buttonWidthGap = 10;
        int buttonHeightGap = 10;

        return new Rect(left + (buttonWidth + buttonWidthGap) * (col - 1), bottom + (buttonHeight + buttonHeightGap) * (row - 1), buttonWidth * 0.5f, buttonHeight);

    }

    private void BackKeyAction () {
        Native.ShowDialogWithOKCacel("Quit Game ?", string.Empty, gameObject, "CallbackBackKey");
    }

    public void CallbackBackKey (string param) {
        if ("1".Equals(param)) {
            Application.Quit();
        }
    }
         
    // バージョン表示設定
    void SetAppVersion () {
        AppVerText.text = "Version:" + Native.GetAppVersion();
    }

    void SetCFVersion () {
        string[] ver = VersionText.text.Split(',');
        if (ver.Length >= 2)
        {
            GarvevikFWVerText.text = "v" + ver[0] + " " + ver[1];
        }
    }

    string GetScreenshotImageName(string baseName, string extension)
    {
        string now = DateTime.Now.ToString("yyyyMMddHHmmss");
        return baseName + "_" + now + "." + extension;
    }
}
