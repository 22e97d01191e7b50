/*
 * Announces a newly unlocked unit on this Text. Awake finds the lowest unit number from 2 to 9
 * still flagged as not released, writes its unlock message, marks it released in save data and
 * stops, so each load announces at most one unit.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitReleaseController : MonoBehaviour {
	Text text;
	public GameObject obj;

	public StageSelectManager ss;

	void Awake () {
		text = GetComponent<Text> ();

		CheckUnitN ();
	}

	void CheckUnitN(){
		for (int i = 2; i < 10; i++) {
			if (MySavedataManager.GetUnitReleaseFlagN (i) == (int)MySavedataManager.UnitReleaseFlag_N.Not_Release) {
				ModifyText (i);
				// Saving the flag here means the same unit is never announced twice. When every
				// unit is already released, the text is left unchanged.
				MySavedataManager.SetUnitReleaseFlagN (i, (int)MySavedataManager.UnitReleaseFlag_N.Release);
				break;
			}
		}
	}

	void ModifyText(int i) {
		switch (i) {
		case 2:
			text.text = "<color=red>槍兵</color>\nが使えるようになりました！";
			break;
		case 3:
			text.text = "<color=red>弓兵</color>\nが使えるようになりました！";
			break;
		case 4:
			text.text = "<color=red>竹束盾兵</color>\nが使えるようになりました！";
			break;
		case 5:
			text.text = "<color=red>くノ一</color>\nが使えるようになりました！";
			break;
		case 6:
			text.text = "<color=red>騎馬兵</color>\nが使えるようになりました！";
			break;
		case 7:
			text.text = "<color=red>忍者</color>\nが使えるようになりました！";
			break;
		case 8:
			text.text = "<color=red>やぐら砲台</color>\nが使えるようになりました！";
			break;
		case 9:
			text.text = "<color=red>巨大鎧</color>\nが使えるようになりました！";
			break;
		default:
			break;
		}
	}

	public void DestroyMe() {
		Destroy (obj);
	}
}
