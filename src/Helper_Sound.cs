/*
 * Integer indices handed to the sound manager's PlaySE and FadeBGMTo, plus the lowercase hashtable
 * keys used for iTween arguments.
 */
using UnityEngine;



/// <summary>
/// BGM and sound effects are numbered separately, each starting at 0. The two-digit prefix in a
/// name does not follow numeric order: several se05 entries sit at 17 to 21 and 28 to 33, mixed in
/// with later groups.
/// </summary>
public class SoundIndex
{
	//BGM
	public const int bgm00_title = 0;
	public const int bgm01_battle = 1;
	
	//SE
	public const int se00_button_yes = 0;
	public const int se01_button_no = 1;
	public const int se02_popup = 2;
	public const int se03_form_set = 3;
	public const int se04_battle_put = 4;
	public const int se05_battle_attack01 = 5;
	public const int se05_battle_attack02 = 6;
	public const int se05_battle_attack03 = 7;
	public const int se05_battle_attack04 = 8;
	public const int se06_battle_damage = 9;
	public const int se06_battle_cannon = 10;
	public const int se07_battle_explosion = 11;
	public const int se07_battle_damage_building = 12;
	public const int se07_battle_food = 13;
	public const int se07_battle_button = 14;
	public const int se08_result_expup = 15;
	public const int se08_result_koban = 16;
	public const int se05_battle_boss_attack01_1 = 17;
	public const int se05_battle_boss_attack02_1 = 18;
	public const int se05_battle_boss_attack03_1 = 19;
	public const int se05_battle_dead = 20;
	public const int se05_battle_attack05 = 21;
	public const int se09_title_husuma = 22;
	
	//JINGLE
	public const int jingle00_win = 23;
	public const int jingle01_lose = 24;
	public const int jingle02_departure = 25;
	public const int jingle03_gamestart = 26;
	public const int jingle04_levelup = 27;
	public const int se05_battle_boss_dead = 28;
	public const int se05_battle_castle_dead = 29;
	public const int se05_battle_boss_attack01_2 = 30;
	public const int se05_battle_boss_attack02_2 = 31;
	public const int se05_battle_boss_attack03_2 = 32;
	public const int se05_battle_boss_attack02_3 = 33;
	public const int se10_button_show_popup = 34;
	public const int se11_read_message = 35;
	
}

/// <summary>
/// iTween matches its hashtable argument names in lowercase, so these constants spell the keys
/// exactly as it expects.
/// </summary>
public class iTweenHelper
{
	public const string x = "x";
	public const string y = "y";
	public const string z = "z";
	public const string space = "space";
	public const string isLocal = "islocal";
	public const string time = "time";
	public const string delay = "delay";
	public const string easeType = "easetype";
	public const string loopType = "looptype";
	public const string onStart = "onstart";
	public const string onStartTarget = "onstarttarget";
	public const string onComplete = "oncomplete";
	public const string onCompleteTarget = "oncompletetarget";
	public const string ignoreTimeScale = "ignoretimescale";
}
