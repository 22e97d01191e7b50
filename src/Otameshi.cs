using UnityEngine;
using UnityEngine.UI;

public class Otameshi : MonoBehaviour {

	Text stageText; //ステージ名を表示するText
	string currentStageNum;

	// Use this for initialization
	void Start () {
		stageText = GameObject.Find("Panel/Text").GetComponent<Text>();
		// GetInt returns 0 when the key has never been saved, so a fresh install shows stage 0.
		currentStageNum = PlayerPrefs.GetInt("currentStageNum").ToString ();
		stageText.text = "バトル(ステージ" + currentStageNum + ")";
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
