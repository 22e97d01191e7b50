using UnityEngine;
using System.Collections.Generic;

public class ButtonScaler : MonoBehaviour
{
	public Vector3 pressedScale = Vector3.one * 1.1f;//サイズアップ
	public Vector3 pressedPathScale = Vector3.one * 0.9f;//タッピングスケールがどのくらい変わるか
	private Vector3 defaultPos;
	private Dictionary<int, Vector3> defaultButtonScales = new Dictionary<int, Vector3>();

	public void PointerDown(Transform sender)
	{
		// マルチタップに対応していないのでここで引っかかった場合はreturn
		if (Input.touchCount > 1)
			return;
		// Removing first lets a second press on the same button overwrite the stored scale instead
		// of throwing on a duplicate key.
		defaultButtonScales.Remove (sender.GetInstanceID ());
		defaultButtonScales.Add (sender.GetInstanceID (), sender.localScale);
		// Uses a fixed 1.1 factor; pressedScale and pressedPathScale are not read here.
		sender.localScale =  defaultButtonScales[sender.GetInstanceID()] * 1.1f;
	}

	public void PointerUp(Transform sender)
	{
		// A press that PointerDown skipped during a multi-touch stored no scale, so there is
		// nothing to restore.
		Vector3 defaultScale;
		if (defaultButtonScales.TryGetValue (sender.GetInstanceID (), out defaultScale))
			sender.localScale = defaultScale;
	}
}
