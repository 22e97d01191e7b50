/*
 * Static facade in which each method forwards to the same-named static method of
 * GooglePlayManager, passing its arguments through unchanged; Activation is the exception, since
 * it drops its button argument and calls the parameterless form. No state is held here, so any
 * sign-in order or panel handling happens inside GooglePlayManager.
 */
using UnityEngine; 
using UnityEngine.UI;
using Garvevik;

public class LeaderBoardRankingManager : MonoBehaviour 
{
    //BUTTONのアクティベーション
    public static void Activation(Button googleButton)
    {
        // Only the call is forwarded; the googleButton passed in never reaches GooglePlayManager.
        GooglePlayManager.Activation();

    }

    public static void SignIn(Button googleButton, GameObject connectPanel, GameObject completePanel, GameObject failedPanel)
    {
        // The three panels are handed over as they are; which one gets shown is decided by
        // GooglePlayManager.
        GooglePlayManager.SignIn(googleButton,connectPanel,completePanel,failedPanel);
    }
    public static void SignOut()
    {
        GooglePlayManager.SignOut();
    }

    public static void ShowLeaderBoard(Button googleButton, GameObject connectPanel, GameObject completePanel, GameObject failedPanel)
    {
        GooglePlayManager.ShowLeaderBoard(googleButton,connectPanel,completePanel,failedPanel);

    }
    
    //LeaderBoardスコアの登録
    public static void LeaderBoardRegister(long score)
    {
        // The score keeps its long type all the way to GooglePlayManager, so no narrowing happens
        // here.
        GooglePlayManager.LeaderBoardRegister(score);
    }

    public static void ShowAchievement(Button googleButton, GameObject connectPanel, GameObject completePanel, GameObject failedPanel)
    {
        GooglePlayManager.ShowAchievement(googleButton,connectPanel,completePanel,failedPanel);
    }

    public static void AchievementRegister(int index)
    {
        GooglePlayManager.AchievementRegister(index);
        
    }

    public static void OpenAllAchievements(){
        GooglePlayManager.OpenAllAchievements();
    }
}
