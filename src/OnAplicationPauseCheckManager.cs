/*
 * Handles the no-connection popup buttons: one hides the panel with a cancel sound, the other
 * signs out of the leaderboard and quits.
 */
using UnityEngine;

public class OnAplicationPauseCheckManager : MonoBehaviour {

	public GameObject noConnectPanel;

	void OnApplicationPause(bool isPause) {
	}

	public void GameExit() {
        LeaderBoardRankingManager.SignOut();
        MySampleSoundManager.Instance.PlaySE(SoundIndex.se01_button_no);
        Application.Quit();
	}

	public void DestroyNoConncetPanel() {
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se01_button_no);
		noConnectPanel.SetActive(false);
	}
}
