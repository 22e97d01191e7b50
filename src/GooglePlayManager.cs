/*
 * Wraps the Google Play Games sign-in, leaderboard and achievement calls as static helpers.
 * Achievements are numbered from 1, and each report also records a flag under "ACHIEVEMENT_n" in
 * the save-data store. After a successful sign-in, every locally flagged achievement is reported
 * again, so unlocks earned while signed out reach the server later. The UI helpers authenticate
 * first when needed and show the failed panel if that fails.
 */
using UnityEngine;

//GooglePlay
using GooglePlayGames;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;


public class GooglePlayManager : MonoBehaviour {
	
	//共通
	static System.Action<bool> mc;
	static System.Action<bool> md;
	public static readonly string leaderBoardID = "YOUR_LEADERBOARD_ID";		//リーダーボードID
	public static readonly string[] achievementID = {						//実績IDの配列、要素数は必ずユニットの数と同じにする
		"YOUR_ACHIEVEMENT_ID_01",												// 足軽
		"YOUR_ACHIEVEMENT_ID_02",												// 傀儡女
		"YOUR_ACHIEVEMENT_ID_03",												// 下人
		"YOUR_ACHIEVEMENT_ID_04",												// 魔女
		"YOUR_ACHIEVEMENT_ID_05",												// 守護霊
		"YOUR_ACHIEVEMENT_ID_06",												// 座敷童
		"YOUR_ACHIEVEMENT_ID_07",												// 閻魔見習い
		"YOUR_ACHIEVEMENT_ID_08",												// 吸血鬼
		"YOUR_ACHIEVEMENT_ID_09",												// 人魚
		"YOUR_ACHIEVEMENT_ID_10",												// 人狼
		"YOUR_ACHIEVEMENT_ID_11",												// 鬼
		"YOUR_ACHIEVEMENT_ID_12",												// 忍者
		"YOUR_ACHIEVEMENT_ID_13",												// 落ち武者
		"YOUR_ACHIEVEMENT_ID_14",												// 鬼姫
		"YOUR_ACHIEVEMENT_ID_15",												// 骨女
		"YOUR_ACHIEVEMENT_ID_16",												// 鬼女
		"YOUR_ACHIEVEMENT_ID_17",												// 般若
		"YOUR_ACHIEVEMENT_ID_18",												// 河童
		"YOUR_ACHIEVEMENT_ID_19",												// 雪女
		"YOUR_ACHIEVEMENT_ID_20",												// 猫又
		"YOUR_ACHIEVEMENT_ID_21",												// 天狗
	};
	
	//初期化
	public static void Activation(){
		// Makes Play Games the active Social platform, which the casts to PlayGamesPlatform below
		// depend on.
		PlayGamesPlatform.Activate();
	}
	
	//SignIn
	public static void SignIn(Button googleButton, GameObject connectPanel, GameObject completePanel, GameObject failedPanel){
		// When the user is already signed in nothing happens, so the complete panel is not shown
		// again.
		if(!Social.localUser.authenticated)
		{
			Social.localUser.Authenticate((bool isSuccess) => {
				if (isSuccess) {
					completePanel.SetActive(true);
					SendAchieveRecord();
				} else {
					failedPanel.SetActive(true);
				}
			});
		}
	}
	
	//SignOut
	public static void SignOut(){
		((PlayGamesPlatform)Social.Active).SignOut();
	}
	
	//LeaderBoards
	public static void ShowLeaderBoard(Button googleButton, GameObject connectPanel, GameObject completePanel, GameObject failedPanel){
		if(!Social.localUser.authenticated)
		{
			Social.localUser.Authenticate((bool isSuccess) => {
				if (isSuccess) {
					// ログイン成功
					googleButton.interactable  = false;
					((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderBoardID);
				} else {
					failedPanel.SetActive(true);
				}
			});
		}else{
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderBoardID);
		}
	}
	
	//LeaderBoardsに登録 statsの値をサーバーに送る
	public static void LeaderBoardRegister(long score){
		// The score is sent without an authentication check and the callback result is not used.
		Social.ReportScore(score, leaderBoardID, (bool success) => {
			if (success) {
				//ログインしていないと通らないぽ...
			}
		});	
	}
	
	//LeaderBoardsから削除（スコアに0を入れることで削除する）
	public static void LeaderBoardDelete(){
		// Reporting 0 replaces the stored score with the lowest value, per the comment above.
		Social.ReportScore(0, leaderBoardID, (bool success) =>
		                   {
			if (success) {}
		});
	}
	
	//Achievements
	public static void ShowAchievement(Button googleButton, GameObject connectPanel, GameObject completePanel, GameObject failedPanel){
		if(!Social.localUser.authenticated)
		{
			Social.localUser.Authenticate((bool isSuccess) => {
				if (isSuccess) {
					// ログイン成功
					googleButton.interactable  = false;
					Social.ShowAchievementsUI();
				} else {
					failedPanel.SetActive(true);
				}
			});
		}else{
			Social.ShowAchievementsUI();
		}
	}
	
	//Achievementsに登録
	public static void AchievementRegister(int index){
		// The index is 1-based: index 3 reports achievementID[2] and writes key "ACHIEVEMENT_3"; 0
		// or a value above the array length throws.
		Social.ReportProgress(achievementID[index - 1], 100, (bool success) => {
			if(success){
				//ログインしていないと通らないぽ...
			}
			// The local flag is written whether or not the report succeeded, so SendAchieveRecord
			// will retry it after the next sign-in.
			Garvevik.SaveDataManager.SetInt("ACHIEVEMENT_" + index, 1);
		});
	}
	
	//端末内に記録した実績をサーバーにコピー
	private static void SendAchieveRecord(){
		// Runs from 1 to the array length to match the 1-based keys that AchievementRegister
		// writes.
		for(int i = 1 ; i <= achievementID.Length ; i++){
			int f = Garvevik.SaveDataManager.GetInt("ACHIEVEMENT_" + i, 0);
			if(f == 1){
				AchievementRegister(i);
			}
		}
	}

	//ゲームが始まった時点でアンロックしていた場合に必要な処理
	public static void OpenAllAchievements(){
		// Only sets local flags; nothing reaches the server until SendAchieveRecord runs after a
		// sign-in.
		for(int i = 1 ; i <= achievementID.Length ; i++){
			Garvevik.SaveDataManager.SetInt("ACHIEVEMENT_" + i, 1);
		}
	}

}
