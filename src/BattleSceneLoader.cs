/*
 * On start, loads the scene named "Stage " plus the saved current stage.
 */
using UnityEngine;

public class BattleSceneLoader : MonoBehaviour 
{
	void Start ()
	{
		string levelName = "Stage " + MySavedataManager.currentStage;

		Application.LoadLevel(levelName);
	}
}
