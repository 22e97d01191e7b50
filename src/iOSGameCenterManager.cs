/*
 * Static Game Center helpers built on Unity's Social API. Showing the leaderboard or achievements
 * authenticates first when needed and shows failedPanel on failure. Scores go to one leaderboard
 * id. Achievements are reported through GKAchievementReporter and mirrored as save keys
 * "ACHIEVEMENT_n", which SendAchieveRecord replays after a successful sign-in.
 */
using UnityEngine; 
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using Garvevik;
 
public class IOSGameCenterManager : MonoBehaviour 
{    
    /// <summary>
    /// Both LeaderBoardRegister and LeaderBoardDelete report to this single id.
    /// </summary>
    public static readonly string leaderBoardID = "YOUR_LEADERBOARD_ID";

    /// <summary>
    /// Achievement number n, from 1 to 21, maps to element n-1 here and to the save key
    /// "ACHIEVEMENT_n".
    /// </summary>
    public static readonly string[] achievementID = new []
    {
        "YOUR_ACHIEVEMENT_ID_01",
        "YOUR_ACHIEVEMENT_ID_02",
        "YOUR_ACHIEVEMENT_ID_03",
        "YOUR_ACHIEVEMENT_ID_04",
        "YOUR_ACHIEVEMENT_ID_05",
        "YOUR_ACHIEVEMENT_ID_06",
        "YOUR_ACHIEVEMENT_ID_07",
        "YOUR_ACHIEVEMENT_ID_08",
        "YOUR_ACHIEVEMENT_ID_09",
        "YOUR_ACHIEVEMENT_ID_10",
        "YOUR_ACHIEVEMENT_ID_11",
        "YOUR_ACHIEVEMENT_ID_12",
        "YOUR_ACHIEVEMENT_ID_13",
        "YOUR_ACHIEVEMENT_ID_14",
        "YOUR_ACHIEVEMENT_ID_15",
        "YOUR_ACHIEVEMENT_ID_16",
        "YOUR_ACHIEVEMENT_ID_17",
        "YOUR_ACHIEVEMENT_ID_18",
        "YOUR_ACHIEVEMENT_ID_19",
        "YOUR_ACHIEVEMENT_ID_20",
        "YOUR_ACHIEVEMENT_ID_21"
    };
 
    //BUTTONのアクティベーション
    public static void Activation(Button googleButton)
    {
        // Leaves the button both non-interactable and hidden.
        googleButton.interactable = false;
        googleButton.gameObject.SetActive(false);

    }

    /// <summary>
    /// ログイン
    /// ログインに成功した場合のみ、結果反映の処理を行う
    /// </summary>
    public static void SignIn(GameObject connectPanel, GameObject completePanel, GameObject failedPanel)
    {
    // コールバックが読み出されたかどうかのフラグ
    bool isCallbackCalled = false;

    // GameCenterに未ログインの場合のみ、認証を行う
    if (!Social.localUser.authenticated)
    {
        // GameCenterの認証を行う
        Social.localUser.Authenticate(
            // 認証完了時に読み出されるコールバック関数
            (bool isSuccess) =>
            {
                // このコールバック関数はメインスレッドで呼ばれているとは限らないので、
                // Object.Destroy() やUI操作は行わないこと。
                // 詳しくは、http://docs.unity3d.com/ja/current/Manual/ComponentBasedPrograming.html
                // の「ゲームのメインスレッドで動作していない場合の対応方法」を参照のこと。

                // 既にコールバック関数が読み出されている場合は何もしない
                if (isCallbackCalled)
                {
                    return;
                }

                // このコールバック関数が読み出された場合、
                // コールバック関数が読み出されたことを記憶する。
                isCallbackCalled = true;

                // 認証結果が成功の場合
                if (isSuccess)
                {   
                    // Runs only after a fresh authentication; when the user is already
                    // authenticated SignIn does nothing, so saved achievements are not sent again.
                    SendAchieveRecord();
                }
            });
        }

    }

    //Leader Boardの表示
    public static void ShowLeaderBoard(GameObject connectPanel, GameObject completePanel, GameObject failedPanel)
    {   

    // コールバックが読み出されたかどうかのフラグ
    bool isCallbackCalled = false;

    // GameCenterに未ログインの場合のみ、認証を行う
    if (!Social.localUser.authenticated)
    {
        // GameCenterの認証を行う
        Social.localUser.Authenticate(
            // 認証完了時に読み出されるコールバック関数
            (bool isSuccess) =>
            {
                // このコールバック関数はメインスレッドで呼ばれているとは限らないので、
                // Object.Destroy() やUI操作は行わないこと。
                // 詳しくは、http://docs.unity3d.com/ja/current/Manual/ComponentBasedPrograming.html
                // の「ゲームのメインスレッドで動作していない場合の対応方法」を参照のこと。

                // 既にコールバック関数が読み出されている場合は何もしない
                if (isCallbackCalled)
                {
                    return;
                }

                // このコールバック関数が読み出された場合、
                // コールバック関数が読み出されたことを記憶する。
                isCallbackCalled = true;
    
                // 認証結果が成功の場合
                if (isSuccess)
                {   
                    Social.ShowLeaderboardUI(); // ランキングUIを表示
                }
                else
                {   
                    failedPanel.SetActive(true);
                }
            });
        }
        else
        {
            // Already authenticated, so the UI opens with no callback.
            Social.ShowLeaderboardUI(); // ランキングUIを表示
        }
    }

    //LeaderBoardスコアの登録
    public static void LeaderBoardRegister(long score)
    {
        Social.ReportScore (score, leaderBoardID, (bool success) => {
        });
    }
    
    //LeaderBoardスコアの初期化
    public static void LeaderBoardDelete()
    {
        // Reports a score of 0 to the same leaderboard; the callback ignores the result.
        Social.ReportScore (0, leaderBoardID, (bool success) => {
        });
    }

    //Achievementの表示
    public static void ShowAchievement(GameObject connectPanel, GameObject completePanel, GameObject failedPanel)
    {
        // コールバックが読み出されたかどうかのフラグ
    bool isCallbackCalled = false;

    // GameCenterに未ログインの場合のみ、認証を行う
    if (!Social.localUser.authenticated)
    {
        // GameCenterの認証を行う
        Social.localUser.Authenticate(
            // 認証完了時に読み出されるコールバック関数
            (bool isSuccess) =>
            {
                // このコールバック関数はメインスレッドで呼ばれているとは限らないので、
                // Object.Destroy() やUI操作は行わないこと。
                // 詳しくは、http://docs.unity3d.com/ja/current/Manual/ComponentBasedPrograming.html
                // の「ゲームのメインスレッドで動作していない場合の対応方法」を参照のこと。

                // 既にコールバック関数が読み出されている場合は何もしない
                if (isCallbackCalled)
                {
                    return;
                }

                // このコールバック関数が読み出された場合、
                // コールバック関数が読み出されたことを記憶する。
                isCallbackCalled = true;

                // 認証結果が成功の場合
                if (isSuccess)
                {   
                    Social.ShowAchievementsUI();
                }
                else
                {   
                    failedPanel.SetActive(true);
                }
            });

        }
        else
        {
            Social.ShowAchievementsUI();
        }
    }

    public static void AchievementRegister(int index, bool showBanner = true)
    {
        // Numbering is 1-based: index 1 maps to achievementID[0], and 0 or anything above 21
        // throws IndexOutOfRangeException. A value of 100 reports the achievement as complete.
        GKAchievementReporter.ReportAchievement(achievementID[index-1], 100.0f, showBanner);
        // The flag is set whatever the report's outcome, and SendAchieveRecord relies on it.
        SaveDataManager.SetInt("ACHIEVEMENT_"+index,1);
    }

    /// <summary>
    /// ログインしたときに実績を送る
    /// </summary>
    private static void SendAchieveRecord(){
        // Walks numbers 1 to 21 and resends each saved one without a banner.
        for(int i = 1; i <= achievementID.Length; i++){
            var isExist = Garvevik.SaveDataManager.GetInt("ACHIEVEMENT_" + i,0);

            if(isExist == 1){
            AchievementRegister(i,false);
            }
        }
    }

    public static void OpenAllAchievements(){
        for(int i = 1; i <= achievementID.Length; i++){
            // Marks every achievement locally without reporting any; they are sent at the next
            // sign-in through SendAchieveRecord.
            SaveDataManager.SetInt("ACHIEVEMENT_"+i,1);
        }
    }
}
