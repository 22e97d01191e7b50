/// <summary>
/// ステージ選択画面の SE。int にキャストして PlaySE に渡す (値は SoundIndex)。
/// </summary>
public enum MySamples
{
	stageselect = SoundIndex.se09_title_husuma,	// ふすまが開く
	showPopup = SoundIndex.se10_button_show_popup,
	cancel = SoundIndex.se01_button_no,
	waiwai = SoundIndex.se11_read_message
}
