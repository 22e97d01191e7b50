using UnityEngine;

/// <summary>
/// ナビなどを iTween で moveTo (ローカル座標) へスライドさせ (Execute)、元の位置へ戻す (MoveBack)。
/// ポーズ中 (timeScale 0) も動く。元の位置は最初の呼び出しまでに覚える。
/// </summary>
public class iTweenMoveController : MonoBehaviour
{
	public Vector3 moveTo;
	public float time = 0.5f;
	public iTween.EaseType easeType = iTween.EaseType.easeOutBack;

	private Vector3 homePosition;
	private bool hasHomePosition;

	void Awake()
	{
		SaveHomePosition();
	}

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

	// 他のスクリプトの Awake から先に呼ばれることがあるので、ここでも覚える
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
			iTweenHelper.time, time,
			iTweenHelper.easeType, easeType,
			iTweenHelper.isLocal, true,
			iTweenHelper.ignoreTimeScale, true));
	}
}
