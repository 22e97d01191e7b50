/// <summary>
/// MenuController の確認ダイアログで「はい」を押したときの行き先。
/// </summary>
public enum MenuState
{
	None,
	Retry,
	Stage,
	Title
}
