/*
 * At Start, if all five saved slots are empty strings or "null", the saved party is reset to
 * Ashigaru alone, so a party with a member is always stored.
 */
using UnityEngine;

public class PartyMemberChecker : MonoBehaviour {

    // Use this for initialization
    void Start () {
        if (isPartyEmpty()) {
            MySavedataManager.partyList0 = "Ashigaru";
            MySavedataManager.partyList1 = "null";
            MySavedataManager.partyList2 = "null";
            MySavedataManager.partyList3 = "null";
            MySavedataManager.partyList4 = "null";
        }
	}

    bool isPartyEmpty() {
        bool isEmpty = true;

        for (int i = 0; i < 5; i++) {
            
            if (MySavedataManager.GetpartyListN(i) != string.Empty && MySavedataManager.GetpartyListN(i) != "null") {
                isEmpty = false;
            }
        }

        return isEmpty;
    }
}
