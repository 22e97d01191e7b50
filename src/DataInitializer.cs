/*
 * Sets fixed values on the static save fields of MySavedataManager, with no logic beyond plain
 * assignment. Start calls DataInit whenever the first stage-clear field is 0, so every field below
 * is reset each time this component starts in that state, not only on a first launch. PowerUp
 * writes a different fixed set, and DeleteUserAndUUID asks the save-data store to drop its stored
 * user id and UUID.
 */
using UnityEngine;

public class DataInitializer : MonoBehaviour
{
	void Start () {
		if(MySavedataManager.stageClear1 == 0){
			DataInit();
		}
	}
	public void DataInit(){
		MySavedataManager.tutorialFlag = 1;
		// Empty party slots hold the text "null", not a null reference, so readers of these fields
		// must compare against that string.
		MySavedataManager.partyList0 = "Ashigaru";
		MySavedataManager.partyList1 = "null";
		MySavedataManager.partyList2 = "null";
		MySavedataManager.partyList3 = "null";
		MySavedataManager.partyList4 = "null";
		MySavedataManager.stageClear1 = 0;
		MySavedataManager.stageClear2 = 0;
		MySavedataManager.stageClear3 = 0;
		MySavedataManager.stageClear4 = 0;
		MySavedataManager.stageClear5 = 0;
		MySavedataManager.stageClear6 = 0;
		MySavedataManager.stageClear7 = 0;
		MySavedataManager.stageClear8 = 0;
		MySavedataManager.stageClear9 = 0;
		MySavedataManager.stageClear10 = 0;
		MySavedataManager.stageClear11 = 0;
		MySavedataManager.stageClear12 = 0;
		MySavedataManager.stageClear13 = 0;
		MySavedataManager.stageClear14 = 0;
		MySavedataManager.stageClear15 = 0;
		MySavedataManager.unitReleaseFlag1 = 2;
		MySavedataManager.unitReleaseFlag2 = 0;
		MySavedataManager.unitReleaseFlag3 = 0;
		MySavedataManager.unitReleaseFlag4 = 0;
		MySavedataManager.unitReleaseFlag5 = 0;
		MySavedataManager.unitReleaseFlag6 = 0;
		MySavedataManager.unitReleaseFlag7 = 0;
		MySavedataManager.unitReleaseFlag8 = 0;
		MySavedataManager.unitReleaseFlag9 = 0;
		MySavedataManager.exp = 0;
		MySavedataManager.currentStage = 0;
		MySavedataManager.isCompletedPartyTutorial = 0;
		// Only DataInit sets the map position; PowerUp leaves it as it was.
		MySavedataManager.charaPosInMap = 1;
	}
	/// <summary>
	/// Writes the same party as DataInit but sets all fifteen stage-clear fields to 7, the eight
	/// later unit flags to 1, exp to 9999999 and the tutorial fields to their completed-looking
	/// values; the first unit flag stays 2 in both methods.
	/// </summary>
	public void PowerUp(){
		MySavedataManager.tutorialFlag = 99;
		MySavedataManager.partyList0 = "Ashigaru";
		MySavedataManager.partyList1 = "null";
		MySavedataManager.partyList2 = "null";
		MySavedataManager.partyList3 = "null";
		MySavedataManager.partyList4 = "null";
		MySavedataManager.stageClear1 = 7;
		MySavedataManager.stageClear2 = 7;
		MySavedataManager.stageClear3 = 7;
		MySavedataManager.stageClear4 = 7;
		MySavedataManager.stageClear5 = 7;
		MySavedataManager.stageClear6 = 7;
		MySavedataManager.stageClear7 = 7;
		MySavedataManager.stageClear8 = 7;
		MySavedataManager.stageClear9 = 7;
		MySavedataManager.stageClear10 = 7;
		MySavedataManager.stageClear11 = 7;
		MySavedataManager.stageClear12 = 7;
		MySavedataManager.stageClear13 = 7;
		MySavedataManager.stageClear14 = 7;
		MySavedataManager.stageClear15 = 7;
		MySavedataManager.unitReleaseFlag1 = 2;
		MySavedataManager.unitReleaseFlag2 = 1;
		MySavedataManager.unitReleaseFlag3 = 1;
		MySavedataManager.unitReleaseFlag4 = 1;
		MySavedataManager.unitReleaseFlag5 = 1;
		MySavedataManager.unitReleaseFlag6 = 1;
		MySavedataManager.unitReleaseFlag7 = 1;
		MySavedataManager.unitReleaseFlag8 = 1;
		MySavedataManager.unitReleaseFlag9 = 1;
		MySavedataManager.exp = 9999999;
		MySavedataManager.currentStage = 0;
		MySavedataManager.isCompletedPartyTutorial = 1;
	}
	/// <summary>
	/// The two deletions run in this order and nothing here catches a failure from either call.
	/// </summary>
	public void DeleteUserAndUUID(){
		Garvevik.SaveDataManager.DeleteUserId();
		Garvevik.SaveDataManager.DeleteUUID();
	}
}
