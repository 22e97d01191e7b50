/*
 * Makes the start prompt fade in and out forever. Each frame Blink steps the alpha by velo and
 * reverses at 1 and at 0, so at 0.05 one fade takes 20 frames; the RGB is forced to white every
 * step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Tap2StartController : MonoBehaviour {

	public Text startText;

	float deltaVelo = 0f;
	public float velo = 0.05f;

	void Start () {
		StartCoroutine ("Blink");
	}

	void Update () {
	
	}

	IEnumerator Blink () {
		while (true) {
			if (startText.color.a >= 1f) {
				deltaVelo = -velo;
			} else if (startText.color.a <= 0f) {
				deltaVelo = velo;
			}
			startText.color = new Color (1f, 1f, 1f, startText.color.a + deltaVelo);
			yield return null;
		}
	}

}
