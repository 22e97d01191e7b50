/*
 * Adds press and release sound effects to UI buttons chosen in the inspector. Start builds one
 * pair of pointer-down and pointer-up trigger entries per sound kind. It then gives each button in
 * buttons a new EventTrigger and attaches the pair selected by the code at the same index in
 * seNum. Each handler only asks the shared sound manager to play one effect.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class UISoundManager : MonoBehaviour {

	/// <summary>
	/// Parallel to seNum. seNum needs at least as many entries as buttons, or the loop throws when
	/// it indexes past its end.
	/// </summary>
	public List<Button> buttons = new List<Button>();
	public List<int> seNum = new List<int>();

	void Start () {
		// The same Entry objects are shared by every button with that code, so all of those
		// buttons call the same handlers.
		EventTrigger.Entry down = new EventTrigger.Entry();
		down.eventID = EventTriggerType.PointerDown;
		down.callback.AddListener((eventData) => {
			onPointerDownPositive ();
		});

		EventTrigger.Entry up = new EventTrigger.Entry();
		up.eventID = EventTriggerType.PointerUp;
		up.callback.AddListener((eventData) => {
			onPointerUpPositive ();
		});

		EventTrigger.Entry downNegative = new EventTrigger.Entry();
		downNegative.eventID = EventTriggerType.PointerDown;
		downNegative.callback.AddListener((eventData) => {
			onPointerDownNegative ();
		});

		EventTrigger.Entry upNegative = new EventTrigger.Entry();
		upNegative.eventID = EventTriggerType.PointerUp;
		upNegative.callback.AddListener((eventData) => {
			onPointerUpNegative ();
		});

		EventTrigger.Entry downStart = new EventTrigger.Entry();
		downStart.eventID = EventTriggerType.PointerDown;
		downStart.callback.AddListener((eventData) => {
			onPointerDownTouchStart ();
		});

		EventTrigger.Entry upStart = new EventTrigger.Entry();
		upStart.eventID = EventTriggerType.PointerUp;
		upStart.callback.AddListener((eventData) => {
			onPointerUpTouchStart ();
		});

		EventTrigger.Entry downPopUp = new EventTrigger.Entry();
		downPopUp.eventID = EventTriggerType.PointerDown;
		downPopUp.callback.AddListener((eventData) => {
			onPointerDownPopUp ();
		});

		EventTrigger.Entry upPopUp= new EventTrigger.Entry();
		upPopUp.eventID = EventTriggerType.PointerUp;
		upPopUp.callback.AddListener((eventData) => {
			onPointerUpPopUp();
		});

		EventTrigger.Entry downSlide = new EventTrigger.Entry();
		downSlide.eventID = EventTriggerType.PointerDown;
		downSlide.callback.AddListener((eventData) => {
			onPointerDownSlide ();
		});

		EventTrigger.Entry upSlide= new EventTrigger.Entry();
		upSlide.eventID = EventTriggerType.PointerUp;
		upSlide.callback.AddListener((eventData) => {
			onPointerUpSlide();
		});

		EventTrigger.Entry down_start = new EventTrigger.Entry();
		down_start.eventID = EventTriggerType.PointerDown;
		down_start.callback.AddListener((eventData) => {
			onPointerDownStart ();
		});

		EventTrigger.Entry up_start= new EventTrigger.Entry();
		up_start.eventID = EventTriggerType.PointerUp;
		up_start.callback.AddListener((eventData) => {
			onPointerUpStart();
		});



		for (int i = 0; i < buttons.Count; i++) {
			// AddComponent runs for every button, even one whose code matches no case; that button
			// then gets an empty EventTrigger.
			buttons [i].gameObject.AddComponent<EventTrigger> ();
			// Codes 0 to 5 each pick one pair of entries, and any other value attaches nothing.
			switch (seNum[i]) {
			case 0:
				buttons [i].GetComponent<EventTrigger> ().triggers.Add (down);
				buttons [i].GetComponent<EventTrigger> ().triggers.Add (up);
				break;
			case 1:
				buttons [i].GetComponent<EventTrigger> ().triggers.Add (downNegative);
				buttons [i].GetComponent<EventTrigger> ().triggers.Add (upNegative);
				break;
			case 2:
				buttons [i].GetComponent<EventTrigger> ().triggers.Add (downStart);
				buttons [i].GetComponent<EventTrigger> ().triggers.Add(upStart);
				break;
			case 3:
				buttons [i].GetComponent<EventTrigger> ().triggers.Add (downPopUp);
				buttons [i].GetComponent<EventTrigger> ().triggers.Add (upPopUp);
				break;
			case 4:
				buttons [i].GetComponent<EventTrigger> ().triggers.Add (downSlide);
				buttons [i].GetComponent<EventTrigger> ().triggers.Add (upSlide);	
				break;
			case 5:
				buttons [i].GetComponent<EventTrigger> ().triggers.Add (down_start);
				buttons [i].GetComponent<EventTrigger> ().triggers.Add (up_start);	
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Code 0 plays the yes sound on both press and release.
	/// </summary>
	public void onPointerDownPositive() {
		MySampleSoundManager.Instance.PlaySE (SoundIndex.se00_button_yes);
	}
	public void onPointerUpPositive() {
		MySampleSoundManager.Instance.PlaySE (SoundIndex.se00_button_yes);
	}

	/// <summary>
	/// Code 1 pairs the yes sound on press with the no sound on release.
	/// </summary>
	public void onPointerDownNegative() {
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se00_button_yes);
	}
	/// <summary>
	/// Press plays the yes sound on every kind; the release sound is what tells them apart, SE 1
	/// to 5 by code.
	/// </summary>
	public void onPointerUpNegative() {
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se01_button_no);
	}

	/// <summary>
	/// Code 2 is silent on press and plays the popup sound on release.
	/// </summary>
	public void onPointerDownTouchStart() {
	}
	public void onPointerUpTouchStart() {
		MySampleSoundManager.Instance.PlaySE (SoundIndex.se02_popup);
	}


	/// <summary>
	/// Codes 3, 4 and 5 share the yes sound on press and differ only on release: form_set,
	/// battle_put and battle_attack01.
	/// </summary>
	public void onPointerDownPopUp() {
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se00_button_yes);
	}
	public void onPointerUpPopUp() {
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se03_form_set);
	}

	public void onPointerDownSlide() {
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se00_button_yes);
	}
	public void onPointerUpSlide() {
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se04_battle_put);
	}

	public void onPointerDownStart() {
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se00_button_yes);
	}
	public void onPointerUpStart() {
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se05_battle_attack01);
	}

}
