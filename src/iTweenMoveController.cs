using UnityEngine;

/// <summary>
/// ナビなどを iTween で moveTo (ローカル座標) へスライドさせ (Execute)、元の位置へ戻す (MoveBack)。
/// ポーズ中 (timeScale 0) も動く。
/// </summary>
public class iTweenMoveController : MonoBehaviour
{
	public Vector3 moveTo;

	private Vector3 homePosition;
	private bool hasHomePosition;

	public void Execute()
	{
		SaveHomePosition();
		Move(moveTo);
	}

	public void MoveBack()
	{
		SaveHomePosition();
		Move(homePosition);
	}

	// 元の位置は最初の呼び出しで覚える (他のスクリプトの Awake から呼ばれることもある)
	private void SaveHomePosition()
	{
		if (!hasHomePosition)
		{
			homePosition = transform.localPosition;
			hasHomePosition = true;
		}
	}

	private void Move(Vector3 position)
	{
		iTween.MoveTo(gameObject, iTween.Hash(
			iTweenHelper.x, position.x,
			iTweenHelper.y, position.y,
			iTweenHelper.time, 0.5f,
			iTweenHelper.easeType, iTween.EaseType.easeOutBack,
			iTweenHelper.isLocal, true,
			iTweenHelper.ignoreTimeScale, true));
	}
}
