/*
 * Pulses a button's child Text between alpha 0.4 and 1 at 0.03 per frame until a caller clears
 * flushFlag, then restores opaque white.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextFlussher : MonoBehaviour {

	[HideInInspector]
	public bool flushFlag;

	public IEnumerator Blink(Button button) {
		Text text = button.transform.FindChild ("Text").GetComponent<Text>();
		float velo = 0.03f;
		float deltaVelo = velo;
		flushFlag = true;
		// Each call sets flushFlag to true, so the flag must be set false after the coroutine
		// starts in order to stop it.
		while (flushFlag) {
			if (text.color.a >= 1f) {
				deltaVelo = -velo;
			} else if (text.color.a <= 0.4f) {
				deltaVelo = velo;
			}
			text.color = new Color (text.color.r, text.color.g, text.color.b, text.color.a + deltaVelo);
			yield return null;
		}
		text.color = new Color (1f, 1f, 1f, 1f);
	}

}
