using UnityEngine;
using UnityEngine.UI;

public class Otameshi : MonoBehaviour {

	Text stageText; //ステージ名を表示するText
	string currentStageNum;

	// Use this for initialization
	void Start () {
		stageText = GameObject.Find("Panel/Text").GetComponent<Text>();
		currentStageNum = MySavedataManager.currentStage.ToString ();
		stageText.text = "バトル(ステージ" + currentStageNum + ")";
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
