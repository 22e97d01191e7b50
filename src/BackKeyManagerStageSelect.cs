/*
 * On Escape, closes the stage confirm panel if it is open, otherwise the not-released panel,
 * otherwise leaves for the title screen through the scene switcher.
 */
using UnityEngine;

public class BackKeyManagerStageSelect : MonoBehaviour
{
	public SceanSwitch ss;
	public StageSelectMapManager manager;
	
	void Update () {
		BackKeyProcess();
	}

	private void BackKeyProcess(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(manager.stageConfirmPanel.activeInHierarchy){
				manager.DestroyStageConfirmPanel();
			}else if(manager.notReleasePanel.activeInHierarchy){
				manager.DestroyNotReleasePanel();
			}else{
				ss.Here2Title();
			}
			
		}
	}
}
