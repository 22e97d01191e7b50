/*
 * Raises MySavedataManager.exp by 10 every 0.1 seconds, starting from zero and never stopping.
 */
using UnityEngine;
using System.Collections;

using CodeStage.AntiCheat.ObscuredTypes;

public class Tester : MonoBehaviour
{
	IEnumerator Start ()
    {
        int exp = 0;
        while (true)
        {
            MySavedataManager.exp = exp;
            yield return new WaitForSeconds(0.1f);
            exp += 10;
        }
	}
}
