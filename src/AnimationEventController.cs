/*
 * Receives animation events and forwards them to the linked unit: the attack event calls the
 * unit's attack, and the three extra events play the unit's matching extra attack sound.
 */
using UnityEngine;

public class AnimationEventController : MonoBehaviour
{
	public UnitController unitController;

	public void AttackEvent()
	{
		// When no unit is linked, each event does nothing.
		if(unitController != null)
		{
			unitController.Attack();
		}
	}

	public void ExtraSE1()
	{
		if(unitController != null)
		{
			SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(unitController.attackSoundIndexExtra1);
		}
	}
	public void ExtraSE2()
	{
		if(unitController != null)
		{
			SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(unitController.attackSoundIndexExtra2);
		}
	}
	public void ExtraSE3()
	{
		if(unitController != null)
		{
			SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(unitController.attackSoundIndexExtra3);
		}
	}
}
