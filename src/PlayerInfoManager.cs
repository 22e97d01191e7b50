/*
 * Shows the castle level, the experience progress and the castle HP worked out from saved
 * experience, and stores that level's HP and cost in MySavedataManager. Start fills three parallel
 * ten-entry tables, indexed by level minus one, and then runs ChangeByPlayerPrefs once.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfoManager : MonoBehaviour {

	private int exp;
	private int[] needExp;
	private int[] castleHP;
	private int[] cost;

	// Use this for initialization
	void Start () {
		needExp   = new int[] {0, 10, 40, 100, 200, 350, 550, 850, 1450, 2450};
		castleHP  = new int[] {2000, 2500, 3000, 3500, 4000, 4500, 5000, 5500, 6000, 7000};
		cost      = new int[] {300, 500, 700, 1000, 1300, 1500, 1700, 2000, 2300, 2500};
		exp = MySavedataManager.exp;
		ChangeByPlayerPrefs();
	}

	//メインメニューに戻ってきたときに変更を反映
	void ChangeByPlayerPrefs() {
		Text txtLevelValue = GameObject.Find("Castle/Value").GetComponent<Text>();
		Text txtExpValue   = GameObject.Find("Exp/Value").GetComponent<Text>();
		Text txtHPValue    = GameObject.Find("HP/Value").GetComponent<Text>();

		int level = 0;
		string txtExpProgress = null;

		//レベル最大値に達していたら
		if (needExp[needExp.Length - 1] <= exp) {
			level = needExp.Length;
			txtExpProgress = "MAX";
		} else { //まだ最大値に達していなかったら
			for (int i = 0; i < needExp.Length; i++) {
				//expが何以上か何未満かを判定
				if (needExp[i] <= exp && needExp[i + 1] > exp) {
					level = i + 1;
					txtExpProgress = (exp - needExp[i]) + "/" + (needExp[i + 1] - needExp[i]);
				}
			}
		}

		txtLevelValue.text = level.ToString();
		txtExpValue.text   = txtExpProgress;
		txtHPValue.text    = castleHP[level - 1].ToString();
		MySavedataManager.castleHP = castleHP[level - 1];
		MySavedataManager.cost 	 = cost[level - 1];
	}
}
