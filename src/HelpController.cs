/*
 * Runs a help screen of six topics, each a content panel with a series of pages that the arrows
 * slide left or right with iTween. activePanelIndex holds the topic (1 to 6, 0 for none) and the
 * 1-based page within it, and CheckActiveHelpPanel turns that pair into the page object. Every
 * arrow press and page handler relies on this pair, so the page number is changed before a slide
 * ends and the completion handlers step it back for a moment to find the page that slid out. New
 * actions wait until the popup tween and both slides are done.
 */
using UnityEngine;
using System.Collections;

public class HelpController : MonoBehaviour
{
	public GameObject helpPanel;
	public POPUPScaleController menuPanelPop;
	public GameObject[] contentPanel;
	public GameObject[] Help1_N;
	public GameObject[] Help2_N;
	public GameObject[] Help3_N;
	public GameObject[] Help4_N;
	public GameObject[] Help5_N;
	public GameObject[] Help6_N;
	private int[] activePanelIndex;
	private Vector3 defaultPos;
	private bool isCompleteTweenRight = true;
	private bool isCompleteTweenLeft = true;
	private float slideTime = 0.5f;
	public float slidePos = 2f;

	void Start(){
		activePanelIndex = new int[2];
		// Every page is put back at the first page's position once it slides out, so all pages are
		// expected to share it.
		defaultPos = Help1_N[0].transform.localPosition;
	}

	public void ShowHelpMenu(){
		SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se10_button_show_popup); // サウンドを鳴らす
		helpPanel.SetActive(true);
	}
	public void DestroyHelpMenu(){
		SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se01_button_no); // サウンドを鳴らす
		if(CheckActiveHelpPanel() != null){
			// Hides the topic panel, but the topic and page numbers are kept until ShowHelpContent
			// sets them again.
			contentPanel[activePanelIndex[0] - 1].SetActive(false);
		}
		helpPanel.SetActive(false);
	}

	public void ShowHelpContent(int index){
		// Pressing the topic that is already open does nothing, and so does any press while a
		// tween is still running.
		if(menuPanelPop.isCompleteTween && isCompleteTweenRight && isCompleteTweenLeft && !contentPanel[index - 1].activeInHierarchy){
			SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se10_button_show_popup); // サウンドを鳴らす
			if(CheckActiveHelpPanel() != null){
				// The previous topic's page and every content panel are hidden before the new
				// topic opens on page 1.
				CheckActiveHelpPanel().SetActive(false);
				for(int i = 0 ; i < contentPanel.Length ; i++){
					contentPanel[i].SetActive(false);
				}
			}
			contentPanel[index - 1].SetActive(true);
			activePanelIndex[0] = index;
			activePanelIndex[1] = 1;
			CheckActiveHelpPanel().SetActive(true);
		}
	}

	/// <summary>
	/// Topic 2 and page 3 give Help2_N[2]; topic 0 gives null, which callers treat as no topic
	/// open.
	/// </summary>
	private GameObject CheckActiveHelpPanel(){
		GameObject obj = null;
		if (activePanelIndex[0] == 0) {
			obj = null;
		} else if (activePanelIndex [0] == 1) {
			obj = Help1_N [activePanelIndex [1] - 1];
		} else if (activePanelIndex [0] == 2) {
			obj = Help2_N [activePanelIndex [1] - 1];
		} else if (activePanelIndex [0] == 3) {
			obj = Help3_N [activePanelIndex [1] - 1];
		} else if (activePanelIndex [0] == 4) {
			obj = Help4_N [activePanelIndex [1] - 1];
		} else if (activePanelIndex [0] == 5) {
			obj = Help5_N [activePanelIndex [1] - 1];
		} else if (activePanelIndex [0] == 6) {
			obj = Help6_N [activePanelIndex [1] - 1];
		}
		return obj;
	}
	
	public void PushRightArrrow(){
		// Either slide still running blocks both arrows, since the completion handlers find
		// the old page from the shared index.
		if(isCompleteTweenRight && isCompleteTweenLeft){
			SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se02_popup); // サウンドを鳴らす
			//現在ページを左にスライド
			Hashtable ht = new Hashtable();
			// The outgoing page moves to x = -slidePos while the next page moves in from x =
			// slidePos, both over slideTime, and ignoretimescale keeps them moving when the time
			// scale is zero.
			ht.Add ("x", -slidePos);
			ht.Add("time", slideTime);
			ht.Add ("oncomplete", "CompleteHandlerRight");
			ht.Add ("oncompletetarget", this.gameObject);
			ht.Add("ignoretimescale",true);
			isCompleteTweenRight = false;
			iTween.MoveTo(CheckActiveHelpPanel(),ht);
			// The index now names the incoming page, so the two calls below act on it, not on the
			// page that is leaving.
			activePanelIndex[1] ++;//nextページを表示
			
			Hashtable ht1 = new Hashtable();
			ht1.Add ("x", slidePos);
			ht1.Add("time", slideTime);
			ht1.Add("ignoretimescale",true);
			CheckActiveHelpPanel().SetActive(true);
			iTween.MoveFrom(CheckActiveHelpPanel(),ht1);
		}
	}
	
	public void PushLeftArrrow(){
		if(isCompleteTweenRight && isCompleteTweenLeft){
			SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se02_popup); // サウンドを鳴らす
			//現在ページを右にスライド
			Hashtable ht = new Hashtable();
			ht.Add ("x", slidePos);
			ht.Add ("time", slideTime);
			ht.Add ("oncomplete", "CompleteHandlerLeft");
			ht.Add ("oncompletetarget", this.gameObject);
			ht.Add("ignoretimescale",true);
			isCompleteTweenLeft = false;
			iTween.MoveTo(CheckActiveHelpPanel(), ht);
			// The mirror of the right arrow: the page number goes down before the outgoing page's
			// slide ends.
			activePanelIndex[1] --;//previousページを表示
			
			Hashtable ht1 = new Hashtable();
			ht1.Add ("x", -slidePos);
			ht1.Add("time", slideTime);
			ht1.Add("ignoretimescale",true);
			CheckActiveHelpPanel().SetActive(true);
			iTween.MoveFrom(CheckActiveHelpPanel(),ht1);
		}
	}
	
	private void CompleteHandlerRight(){
		isCompleteTweenRight = true;
		// Steps back to the page that slid out, puts it at the default position and hides it, then
		// restores the index to the page now on screen.
		activePanelIndex[1] --;
		CheckActiveHelpPanel().transform.localPosition = defaultPos;
		CheckActiveHelpPanel().SetActive(false);
		activePanelIndex[1] ++;
	}
	
	private void CompleteHandlerLeft(){
		isCompleteTweenLeft = true;
		// The left slide lowered the page number, so the page that slid out is one page higher.
		activePanelIndex[1] ++;
		CheckActiveHelpPanel().transform.localPosition = defaultPos;
		CheckActiveHelpPanel().SetActive(false);
		activePanelIndex[1] --;
	}
}
