/*
 * Shared static hub for the game: scene and tag names, per-unit and per-level lookup tables, and
 * slots where each scene controller registers itself in Awake so other scripts can reach it.
 * Player level and leftover experience are derived on demand from the saved experience total and
 * cached until that total changes. Geometry helpers measure who is ahead of whom along x by tag
 * and how far a unit is from another unit or a capture spot. TransformComparer orders Transforms
 * by x so BinarySearch can find insertion points in x-sorted lists.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Helper
{
	public static string version = "1.0.0";
	public static bool shareable = false;
	public static bool omotenashiConversionSent = false;
	
	public const string battleScene = "Battle";
	public const string stageSelectScene = "StageSelect0";
	public const string titleScene = "Title";
	public const string partyScene = "Party0";
	public const string playerTag = "Player";
	public const string enemyTag = "Enemy";
	public const string spotTag = "Spot";
	public const string bossTag = "Boss";
	public const string castleSkill = "CastleSkill";
	public const float epsilon = 0.01f;
	
	/// <summary>
	/// These four arrays each hold nine entries and are read with the same unit index.
	/// </summary>
	public static string[] unitName = {"Ashigaru", "Yari", "Kunoichi", "Take", "Yumi", "Ninja", "Yagura", "Uma", "Oni"};
	public static int[] unitAchievementIndex = {-1, 7, 8, 9, 10, 11, 12, 13, 14};
	public static string[] unitDisplayName = {"足軽", "槍兵", "くノ一", "竹束兵", "弓兵", "忍者", "やぐら砲台", "騎馬兵", "大鬼"};
	public static int[] unlockStage = {0, 1, 2, 3, 4, 5, 7, 10, 15};
	
	public static int[] stageExp = {0, 10, 20, 30, 50, 100, 60, 70, 80, 90, 200, 100, 110, 120, 130, 300};
	public static int[] levelUpExp = {0, 10, 30, 60, 100, 150, 200, 300, 600, 1000};
	public static int[] castleMaxHP = {0, 2000, 2500, 3000, 3500, 4000, 4500, 5000, 5500, 6000, 7000};
	
	/// <summary>
	/// Cache filled by UpdateExp; lastTotalExp holds the saved total they were computed from, and
	/// -1 means nothing has been computed yet.
	/// </summary>
	private static int _level = -1;
	private static int _exp = -1;
	private static int lastTotalExp = -1;
	
	/// <summary>
	/// Sentinel position far outside the play area; SpriteController starts from its y so the first
	/// real position always counts as a change.
	/// </summary>
	public static Vector3 invalidPosition = new Vector3(-99999, -99999, -99999);
	
	public static GameController gameController = null;
	public static GUIController guiController = null;
	public static MenuController menuController = null;
	public static TouchController touchController = null;
	public static SummonRangeController summonRangeController = null;
	public static UnitSpawner unitSpawner = null;
	public static UnitUnlocker unitUnlocker = null;
	public static ShellHolder shellHolder = null;
	public static MiniMapController miniMapController = null;
	
	/// <summary>
	/// Both Level and Exp recompute only when the saved total differs from the cached one, so
	/// reading them is cheap after the first call.
	/// </summary>
	public static int Level
	{
		get
		{
			UpdateExp();
			
			return _level;
		}
	}
	
	public static int Exp
	{
		get
		{
			UpdateExp();
			
			return _exp;
		}
	}
	
	/// <summary>
	/// Walks levelUpExp as per-level costs, subtracting each cost that the remainder still covers.
	/// Example with a total of 45: cost 0 gives level 1, cost 10 leaves 35 at level 2, cost 30
	/// leaves 5 at level 3, and 5 &lt; 60 stops, so Level is 3 and Exp is 5.
	/// </summary>
	private static void UpdateExp()
	{
		if (lastTotalExp != MySavedataManager.exp)
		{
			lastTotalExp = MySavedataManager.exp;
			_level = 0;
			_exp = MySavedataManager.exp;
			
			// Because levelUpExp[0] is 0, any non-negative total passes level 0 and reaches at
			// least level 1.
			while (_level < levelUpExp.Length && levelUpExp[_level] >= 0 && _exp >= levelUpExp[_level])
			{
				_exp -= levelUpExp[_level];
				_level++;
			}
			
			// Passing every entry (a total of 2450 or more) gives level 10, and Exp becomes -1 to
			// mark the maximum.
			if (_level >= levelUpExp.Length)
			{
				_exp = -1; // full
			}
		}
	}
	
	/// <summary>
	/// Players advance toward +x and enemies or bosses toward -x, so "in front" means the target
	/// lies more than interval ahead in that direction. Example: a player at x 2 with target x 5
	/// and interval 1 gives 2 &lt; 4, which is true. Any other tag gives false.
	/// </summary>
	public static bool IsInFrontOf(Transform unit, Transform target, float interval = 0)
	{
		bool ret = false;
		if (unit.CompareTag(Helper.playerTag))
		{
			ret = unit.position.x < target.position.x - interval;
		}
		else if (unit.CompareTag(Helper.enemyTag) || unit.CompareTag(Helper.bossTag))
		{
			ret = target.position.x + interval < unit.position.x;
		}
		return ret;
	}
	
	/// <summary>
	/// Per-axis check, so it tests a cube of half-width threshold rather than a sphere; the bounds
	/// are inclusive.
	/// </summary>
	public static bool IsCloseEnough(Vector3 position1, Vector3 position2, float threshold = Helper.epsilon)
	{
		Vector3 delta = position1 - position2;
		return (Mathf.Abs(delta.x) <= threshold && Mathf.Abs(delta.y) <= threshold && Mathf.Abs(delta.z) <= threshold);
	}
	
	/// <summary>
	/// Returns Mathf.Infinity to mean "not a valid target": a null argument, a spot already held by
	/// the unit's own side, a spot not ahead by more than spotWidth, or a normal unit on another
	/// line.
	/// </summary>
	public static float DistanceBetween(Transform unit, Transform unitOrSpot)
	{
		float distance = Mathf.Infinity;
		if (unit != null && unitOrSpot != null)
		{
			Vector3 diff = unitOrSpot.position - unit.position;
			if (unitOrSpot.CompareTag(Helper.spotTag))
			{
				SpotController spot = unitOrSpot.GetComponent<SpotController>();
				// Distance to a spot is measured from the spot's near edge, so the gap along x is
				// reduced by spotWidth.
				if (spot.occupant != Tag2SpotOccupant(unit.tag) && IsInFrontOf(unit, unitOrSpot, gameController.spotWidth))
				{
					distance = Mathf.Abs(diff.x) - gameController.spotWidth;
					if (distance < 0)
					{
						distance = Mathf.Infinity;
					}
				}
			}
			else
				if (unit.GetComponent<UnitController>().unitType == UnitType.Normal)
			{
				// Normal units only engage along their own line, so only x separation counts and
				// units on other lines are unreachable.
				if (gameController.GetLineNumber(unit.position) == gameController.GetLineNumber(unitOrSpot.position))
				{
					distance = Mathf.Abs(diff.x);
				}

			}
			else
			{
				// Any other unit type uses the straight-line distance in x and y; casting to
				// Vector2 drops z.
				distance = ((Vector2)diff).magnitude;
			}
		}
		return distance;
	}
	
	public static float XOffset(float y)
	{
		return y * 0.5f;
	}
	
	/// <summary>
	/// Bosses count as the enemy side, and any unknown tag maps to Neutral.
	/// </summary>
	public static SpotOccupant Tag2SpotOccupant(string tag)
	{
		return (tag == playerTag) ? SpotOccupant.Player : ((tag == enemyTag || tag == bossTag) ? SpotOccupant.Enemy : SpotOccupant.Neutral);
	}
	
	/// <summary>
	/// Tilts x to the main camera's pitch so the sprite faces the camera, then spins it randomly
	/// about z.
	/// </summary>
	public static Quaternion RandomRotation2D(bool faceToCamera = true)
	{
		return Quaternion.Euler(
			faceToCamera ? Camera.main.transform.eulerAngles.x : 0,
			0,
			UnityEngine.Random.Range(0f, 360f)
		);
	}

	/// <summary>
	/// The list must already be sorted with the same comparer. A miss returns the bitwise
	/// complement of the insertion point, which is undone here. Example: x values 1, 3 and 5 with a
	/// target at 4 give ~2 and then index 2. With duplicate x values, any matching index may come
	/// back.
	/// </summary>
	public static int BinarySearch(List<Transform> list, Transform target, TransformComparer comparer)
	{
		int index = list.BinarySearch(target, comparer);
		if (index < 0)
		{
			index = ~index;
		}
		return index;
	}
	
	/// <summary>
	/// Counts real time, so the wait still ends while Time.timeScale is 0, for example during a
	/// pause.
	/// </summary>
	public static IEnumerator WaitForUnscaledTime(float unscaledTime)
	{
		float timer = Time.unscaledTime + unscaledTime;
		while (timer > Time.unscaledTime)
		{
			yield return null;
		}
	}
}

/// <summary>
/// Orders Transforms by world x only, ascending by default or descending when reverse is set;
/// objects with equal x compare as equal.
/// </summary>
public class TransformComparer : Comparer<Transform>
{
	private bool inReverseOrder;
	
	public TransformComparer(bool reverse = false)
	{
		this.inReverseOrder = reverse;
	}
	
	public override int Compare(Transform a, Transform b)
	{
		return inReverseOrder ? b.position.x.CompareTo(a.position.x) : a.position.x.CompareTo(b.position.x);
	}
}

/// <summary>
/// Serializable so spawn entries can be filled in through Unity's inspector on the component that
/// holds them.
/// </summary>
[Serializable]
public class SpawnInfo
{
	public GameObject prefab = null;
	public LineType lineType;
	public int line = 0;
	public SpawnCondition condition;
	public SpawnConditionOperator conditionOperator;
	public float conditionValue = 0;
	public float position = 0;
	public float startTime = 0;
	public float interval = 0;
	public int count = 0;
}
