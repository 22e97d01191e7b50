/*
 * Turns an Escape press on the title screen into closing one panel, or into opening the exit
 * panel. Only one panel closes per press, checked in a fixed priority order, so stacked panels
 * need several presses. While the manager reports an alert on screen, the key does nothing.
 */
using UnityEngine;

// バックキー管理
// このスクリプトはタイトル画面に貼る
public class BackKeyManagerTitle : MonoBehaviour {
	
	public TitleManager manager;//titlemanager
	
	void Update () {
		BackKeyProcess();
	}

	//BackCheck
	private void BackKeyProcess(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(manager.hasShowAlert){
				return;
			}

			if(manager.otoiawasePanel.activeInHierarchy){
				manager.DestroyOtoiawasePanel();
			}else if(manager.optionPanel.activeInHierarchy){
				manager.DestroyOptionPanel();
			}else if(manager.exitPanel.activeInHierarchy){
				manager.DestroyExitPanel();
			}else if(manager.completeConnectPanel.activeInHierarchy){
				manager.DestroyCompletePanel();
			}else if(manager.failedPanel.activeInHierarchy){
				manager.DestroyFailedPanel();
			}else if(manager.versionUpPanel.activeInHierarchy){
				manager.DestroyVesionUppanel();
			}else if(!manager.noConnectPanel.activeInHierarchy && !manager.mentenancePanel.activeInHierarchy){
				manager.ShowExitPanel();
			}		
		}
	}
}
