/// <summary>
/// GameController で鳴らす SE の番号 (SoundIndex)。
/// </summary>
public class SoundSE
{
	/// <summary>
	/// Each constant is an int alias of a SoundIndex value, named for the game event it marks.
	/// </summary>
	public const int StartBattle = SoundIndex.jingle02_departure;
	public const int CastleBreak = SoundIndex.se05_battle_castle_dead;
	public const int WinBattle = SoundIndex.jingle00_win;
	public const int LoseBattle = SoundIndex.jingle01_lose;
	public const int ClearConditionAcquired = SoundIndex.se08_result_koban;
	public const int Click = SoundIndex.se00_button_yes;
	public const int UnitSummon = SoundIndex.se04_battle_put;
	public const int AttackCastle = SoundIndex.se07_battle_damage_building;
	public const int LevelUp = SoundIndex.jingle04_levelup;
	public const int CastleShellAttack = SoundIndex.se07_battle_explosion;
}

/// <summary>
/// GameController で流す BGM の番号 (SoundIndex)。
/// </summary>
public class SoundBGM
{
	/// <summary>
	/// The only BGM alias, kept as an int like the SE constants above.
	/// </summary>
	public const int BattleBGM = SoundIndex.bgm01_battle;
}
