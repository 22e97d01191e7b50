/*
 * At scene start, when tutorialFlag equals 4, each button listed in unableObj is made
 * non-interactable; otherwise they keep their scene state.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSelect1ConfirmManager : MonoBehaviour {

    public GameObject[] unableObj;

	void Start () {
        if (MySavedataManager.tutorialFlag == 4)
        {
            for (int i = 0; i < unableObj.Length; i++)
            {
                Button btn = unableObj[i].GetComponent<Button>();
                btn.interactable = false;
            }
        }
	}
}
