/// <summary>
/// 拠点 (SpotController) を占領している側。
/// </summary>
public enum SpotOccupant
{
	Neutral,
	Player,
	Enemy
}
