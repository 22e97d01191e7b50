/*
 * Runs one lane battle between a player side and an enemy side: it tracks the game state, both
 * castle HP values, money, level and the castle skill, and finishes the stage by saving stars,
 * experience and achievements. Awake builds the per-line unit lists and registers itself in
 * Helper. Start then pulls the other controllers from Helper and starts two coroutines side by
 * side: Ready plays the intro and switches to Play, and TargetSystem keeps re-sorting the lines
 * and assigning each unit a target keyed by instance id. NewUnit and UnitDie keep those lists and
 * counters current. TakeDamage, PlayerWin or PlayerLose leads to GameOver, which runs the End
 * sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;


#region ゲーム全体の状態
/// <summary>
/// Win and Lose both count as over in IsGameOver, which ends the TargetSystem loop. Play and Pause
/// are switched only by PauseGame and ResumeGame.
/// </summary>
public enum GameState {
	Ready,
	Play,
	Pause,
	Win,
	Lose,
}
#endregion

/// <summary>
/// ゲーム
/// </summary>
public class GameController : MonoBehaviour
{
	public GameObject summonEffect;//出撃エフェクト
	public GameObject skillEffect;//城スキルのエフェクト
	public GameObject brokenEffect;//城の破壊エフェクト
	public Sprite goldenMedal;

	public bool ________________________________;

	public GameState gameState;//ゲーム全体の状態
	public GameObject currentPrefab;//現在選択されているPlayer任意のユニットのPrefab
	public float playerCastleHP;//自城１（プレイヤーの城）の残り体力
	public float enemyCastleHP;//自城２（エネミーの城）の残り体力
	public float castleSkillReadyTime;//城スキルインターバル
	public float timer;//プレイ時間
	public float money;//手持ちのお金
	public int level;//レベル
	public int levelUpMoney;//レベルアップに必要なお金
	public int lowerBound;//レーンの下限
	public int upperBound;//レーンの上限
	public bool bossDead;//ボスを倒したかどうか
	public bool castleLevelUp;//城がレベルアップしたことがあるかどうか

	/// <summary>
	/// moneyMax is the ceiling for income in Update, and levelMax is the last level LevelUp can
	/// reach.
	/// </summary>
	public int moneyMax = 999;
	public int levelMax = 10;
	public float playerCastleMaxHP = 3000f;//自城１（プレイヤーの城）最大体力値
	public float enemyCastleMaxHP = 3000f;//自城２（エネミーの城）最大体力値
	public float castleSkillPower = 300f;//城のスキル威力
	public float castleSkillRange = 7f;//城のスキル有効範囲
	public float castleSkillCooldown = 30f;//城スキルのクールダウン
	public float castleDistanceFromCenter = 20f;//城のスポーン位置
	public float spotWidth = .5f;//ユニットライン上のスポットの幅の半分のサイズ
	public float unitSummonBlur = .2f;//ユニット出撃時のぶれ具合
	public int linesCount = 5;//ユニットラインの個数
	/// <summary>
	/// The count runs across every line of one search, so 120 offense units on one side take three
	/// frames at the default of 50.
	/// </summary>
	public int yieldCountForOffenseUnit = 50;//どんだけ攻撃ユニットを検索しながら待たら次のyieldするか
	public int yieldCountForDefenseUnit = 50;//どんだけ防御ユニットを検索しながら待たら次のyieldするか

	private TouchController touchController;
	private GUIController guiController;
	private MenuController menuController;
	private SummonRangeController summonRangeController;
	private Transform parentOfNewUnit;//すべての出撃ユニットの親
	private List<ShellController> shellControllers;//シェルのスクリプトのリスト
	/// <summary>
	/// Filled by SearchTargetsFor and read through GetTarget; a null value means no candidate was
	/// found for that unit in the last pass.
	/// </summary>
	private Dictionary<int, Transform> targetDictionary;//key = ユニットのインスタンスID、value = ユニットのターゲット
	/// <summary>
	/// Holds the best distance so far while one unit's candidates are compared, so later candidates
	/// replace the target only when strictly nearer.
	/// </summary>
	private Dictionary<int, float> distanceDictionary;//key = ユニットのインスタンスID、value = ユニットのターゲットの距離
	//spotと城以外のユニット種類は、ユニットスクリプトにユニットタイプを設置するけど、
	//spotはスクリプトで表示するより、今のままタグで付けて見る地点にしたほうが良い。
	public List<GameObject> spots;//ユニットを置けるspotsのリスト。
	/// <summary>
	/// The outer index is the line number, 0 to linesCount-1. TargetSystem fills it once, before
	/// its main loop.
	/// </summary>
	public List<List<Transform>> spotLines;//spotsを、ユニットラインによって分けて保管する
	/// <summary>
	/// The inner lists are re-sorted by TargetSystem with the matching comparer, so
	/// Helper.BinarySearch and the index walks in CastleSkillExecute rely on that order.
	/// </summary>
	public List<List<Transform>> playerOffenseLines;//プレイヤーの攻撃ユニットを、ユニットラインによって分けて保管する
	public List<List<Transform>> enemyOffenseLines;//エネミー攻撃ユニットを、ユニットラインによって分けて保管する
	/// <summary>
	/// These counters change only through the changeCount argument of GetHolder.
	/// </summary>
	public int playerOffenseUnitCount;//プレイヤーの攻撃ユニットのカウント
	public int enemyOffenseUnitCount;//エネミーの攻撃ユニットのカウント
	public List<Transform> playerDefenseUnits;//プレイヤーの防御ユニットのリスト。
	public List<Transform> enemyDefenseUnits;//エネミーの防御ユニットのリスト。
	private TransformComparer playerComparer;//ユニット配列検索用、プレイヤーの攻撃ユニットの比較クラス
	private TransformComparer enemyComparer;//ユニット配列検索用、エネミーの攻撃ユニットの比較クラス
	/// <summary>
	/// Uses the keys "Player", "Enemy" and "CastleSkill". Each key is inserted the first time it is
	/// assigned, and "CastleSkill" is first assigned in Ready.
	/// </summary>
	private Dictionary<string, bool> coroutineIsRunning;//ターゲットシステムのコルーチンフラグ。
	/// <summary>
	/// Has no component of its own here; CastleSkillExecute moves it to the skill's reach and uses
	/// it as the search key for the enemy lines.
	/// </summary>
	private GameObject castleSkillDummy;

	void Awake() {
		Helper.gameController = this;//ゲームコントローラースクリプトを代入
		// The saved castle HP replaces the default maximum only when it is positive. Start copies
		// this maximum into playerCastleHP.
		if (MySavedataManager.castleHP > 0) {
			playerCastleMaxHP = MySavedataManager.castleHP;
		}
		// Because of this, CastleSkillIsReady stays false until Ready sets a real time.
		castleSkillReadyTime = float.PositiveInfinity;//ゲーム始まる前にスキル使えないように、クールダウンタイムを無限に設定する。
		level = 1;
		#region ライン管理
		lowerBound = -linesCount / 2;
		upperBound = lowerBound + linesCount;		
		#endregion
		#region GameController.Awake() 初期化アルゴリズム
		targetDictionary = new Dictionary<int, Transform>();//ターゲットDic初期化
		distanceDictionary = new Dictionary<int, float>();//距離DIC初期化
		//ユニット配置可能点をスポットのタグにより取得する
		spots = new List<GameObject>(GameObject.FindGameObjectsWithTag("Spot"));
		spotLines = new List<List<Transform>>(linesCount);
		//LinesのサイズによってPlayerOffensesLinesList,EnemyOffensesLinesListの各々のサイズを調整する
		playerOffenseLines = new List<List<Transform>>(linesCount);
		enemyOffenseLines = new List<List<Transform>>(linesCount);
		//各listを初期化する
		for (int i = 0; i < linesCount; ++i) {
			spotLines.Add(new List<Transform>());
			playerOffenseLines.Add(new List<Transform>());
			enemyOffenseLines.Add(new List<Transform>());
		}
		//ユニット数初期化
		playerOffenseUnitCount = 0;
		enemyOffenseUnitCount = 0;
		playerDefenseUnits = new List<Transform>();
		enemyDefenseUnits = new List<Transform>();
		// The flag selects the ordering for each side; the player lists are sorted with
		// playerComparer and the enemy lists with enemyComparer.
		playerComparer = new TransformComparer(true);
		enemyComparer = new TransformComparer(false);
		coroutineIsRunning = new Dictionary<string, bool>();
		castleSkillDummy = new GameObject("CastleSkillDummy");//ダミー作る
		#endregion
	}

	void Start() {
		SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundSE.StartBattle);//戦闘開始のSE再生
		touchController = Helper.touchController;//タッチするとカメラ動くスクリプトを代入
		guiController = Helper.guiController;//ゲームのメーターなどと繋がっているスクリプトを代入
		menuController = Helper.menuController;//ポーズ画面のスクリプトを代入
		summonRangeController = Helper.summonRangeController;//ユニット出撃範囲のスクリプトを代入
		parentOfNewUnit = Helper.unitSpawner.transform;//出撃ユニットの親を代入
		shellControllers = Helper.shellHolder.shellControllers;//全てのシェルのスクリプトの集合のリストを代入		
		Vector3 position = new Vector3(castleDistanceFromCenter, -1.5f, -13f);//ゲーム開始時のカメラ位置
		touchController.MoveCameraTo(position, false);//ここでカメラ位置にセット
		guiController.BlockInput(true);//ゲームのメーターの操作とユニット出撃を無効
		gameState = GameState.Ready;//ゲーム開始準備中
		playerCastleHP = playerCastleMaxHP;//プレイヤーの城の耐久値を規定値に戻す。
		enemyCastleHP = enemyCastleMaxHP;//エネミーの城の耐久値を規定置に戻す。
		bossDead = false;
		castleLevelUp = false;
		// Must run after guiController is fetched above, because it writes to that controller's
		// texts.
		UpdateLevelUpMoney();
		// Both coroutines start in the same frame. TargetSystem waits a frame first, and its
		// searches run while the intro is still playing.
		StartCoroutine(Ready());//準備中の演出
		StartCoroutine(TargetSystem());//ターゲットシステムのコルーチンを実行する		
	}

	void Update() {
		if (IsPlaying()) {
			timer += Time.deltaTime;
			// Income per second is level*5+10: 15 at level 1 and 60 at level 10. It stops at
			// moneyMax and only grows while in Play.
			money = Mathf.Min(money + (level * 5 + 10) * Time.deltaTime, moneyMax);
		}
	}

	#region ゲーム終了画面
	public void GameOver(GameState state) {

		gameState = state;

		int stageNo = MySavedataManager.currentStage;
		int star =  0;
		bool allStageClear = false;

		// The stars form a bit mask: bit 0 for the win, bit 1 for the stage condition and bit 2
		// for keeping half the castle HP. A normal stage won at 100 s with 1600/3000 HP scores
		// 1|2|4 = 7.
		if (gameState == GameState.Win) {

			// ★1 敵城を壊せばスターゲット
			star |= 1 << 0;

			// Stages 5, 10 and 15 award bit 1 for bossDead. Every other stage awards it for a
			// timer under 121 seconds, and the timer only advances in Play.
			if (stageNo == 5 || stageNo == 10 || stageNo == 15) {
				// ボスステージでボスを倒せば★2をゲット
				if (bossDead) {
					star |= 1 << 1;

				}
			} else {
				if (timer < 121) {//タイマーをかける
					star |= 1 << 1;
				}
			}

			// ★3 自城の耐久50%以上の状態で勝てばゲット
			if (playerCastleHP >= playerCastleMaxHP * .5f) {
				star |= 1 << 2;
			}

			// ORing with the saved value keeps stars from earlier clears, so a weaker replay never
			// removes bits.
			MySavedataManager.SetStageClearN(stageNo, star | MySavedataManager.GetStageClearN(stageNo));
			MySavedataManager.tutorialFlag = 99;

			// レベルアップしたかどうか
			int previousLevel = Helper.Level;
			// Helper.Level is read before and after experience is added, so castleLevelUp is set
			// only when this win raises it.
			MySavedataManager.exp += Helper.stageExp[stageNo];

			if (previousLevel < Helper.Level) {
				castleLevelUp = true;
			}

			// Winning the stage whose number is the last index of Helper.stageExp shows the
			// all-clear menu instead of the normal clear menu.
			if (stageNo == Helper.stageExp.Length - 1) {
				allStageClear = true;
			}

			MySavedataManager.winCounter += 1;
			UpdateAchievement();
		} else if (gameState == GameState.Lose) {
			MySavedataManager.loseCounter += 1;
		}

		StartCoroutine(End(star, allStageClear));
	}

	/// <summary>
	/// Counts the set bits of stages 1 to 15, so the total is between 0 and 45. It then registers
	/// the total and every achievement whose threshold has been reached.
	/// </summary>
	private void UpdateAchievement() {
		int stars = 0;
		for (int i = 1; i <= 15; ++i) {
			int s =  MySavedataManager.GetStageClearN(i);
			for (int j = 0; j < 3; ++j) {
				if ((s & (1 << j)) != 0) {
					stars += 1;
				}
			}
		}

		LeaderBoardRankingManager.LeaderBoardRegister(stars);
		if (Helper.Level >= 3) {
			LeaderBoardRankingManager.AchievementRegister(4);
		}
		if (Helper.Level >= 5) {
			LeaderBoardRankingManager.AchievementRegister(5);
		}
		if (Helper.Level >= 10) {
			LeaderBoardRankingManager.AchievementRegister(6);
		}
		if (stars >= 5) {
			LeaderBoardRankingManager.AchievementRegister(15);
		}
		if (stars >= 15) {
			LeaderBoardRankingManager.AchievementRegister(16);
		}
		if (stars >= 30) {
			LeaderBoardRankingManager.AchievementRegister(17);
		}
		if (stars >= 45) {
			LeaderBoardRankingManager.AchievementRegister(18);
		}
		if (MySavedataManager.winCounter >= 10) {
			LeaderBoardRankingManager.AchievementRegister(19);
		}
		if (MySavedataManager.winCounter >= 30) {
			LeaderBoardRankingManager.AchievementRegister(20);
		}
		if (MySavedataManager.winCounter >= 50) {
			LeaderBoardRankingManager.AchievementRegister(21);
		}
	}

	//準備中
	private IEnumerator Ready() {
		//画面中央にステージ番号(第◯◯陣)を表示し、「出陣」を表示する直前までの一連の演出の制御
		guiController.centerText.text = "ステージ " + MySavedataManager.currentStage;
		guiController.centerText.gameObject.SetActive(true);
		yield return new WaitForSeconds(.3f);//0.3秒待つ
		
		Vector3 position = touchController.mainCamera.position;
		Vector3 shutsujinPosition = position;
		position.x = castleDistanceFromCenter;
		position.z = -5f;
		shutsujinPosition.x = 0f;
		// The final zoom depth depends on the stage: stages 1–5 use z -8, 6–10 use -10 and 11–15
		// use -12. Any other stage keeps the camera's current z.
		if (MySavedataManager.currentStage > 0 && MySavedataManager.currentStage <= 5) {
			shutsujinPosition.z = -8f;
		}
		else if (MySavedataManager.currentStage > 5 && MySavedataManager.currentStage <= 10) {
			shutsujinPosition.z = -10f;
		}
		else if (MySavedataManager.currentStage > 10 && MySavedataManager.currentStage <= 15) {
			shutsujinPosition.z = -12f;
		}
		//プレイヤー城の位置までズームアウトする
		while (Mathf.Abs(touchController.mainCamera.position.z - position.z) > .01f) {
			// Moves at most 30 units per second toward the target. Only z is tested to end the
			// loop, at within 0.01 of -5.
			touchController.MoveCameraTo(Vector3.MoveTowards(touchController.mainCamera.position, position, 30f * Time.deltaTime), false);
			yield return null;
		}

		//ここで０．３秒待つ。
		yield return new WaitForSeconds(.3f);

		position = touchController.mainCamera.position;
		position.x = 2f - castleDistanceFromCenter;

		//エネミー城の位置までスクロールする
		while (!Helper.IsCloseEnough(touchController.mainCamera.position, position, 1f)) {
			// Each frame closes 5% of the remaining gap, so the motion slows as it nears the
			// target; Helper.IsCloseEnough with tolerance 1 ends it.
			touchController.MoveCameraTo(Vector3.Lerp(touchController.mainCamera.position, position, .05f), true);
			yield return null;
		}

		//ここで０．３秒待つ。
		yield return new WaitForSeconds(.3f);

		//プレイヤー城とエネミー城を確認するためにもどったら、敵陣営からズームアウトで「出陣」を表示するタイミングでゲームスタート
		float zoomOutTimestamp = Time.realtimeSinceStartup;
		// This zoom is also capped at one second of real time, so it ends even if z never gets
		// within 0.01.
		while (Mathf.Abs(touchController.mainCamera.position.z - shutsujinPosition.z) > .01f 
		       && Time.realtimeSinceStartup - zoomOutTimestamp < 1f) {
			touchController.MoveCameraTo(Vector3.MoveTowards(touchController.mainCamera.position, shutsujinPosition, 30f * Time.deltaTime), false);
			yield return null;
		}
		SingletonMonoBehaviour<MySampleSoundManager>.Instance.StopBGM(SoundBGM.BattleBGM);
		SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlayBGM(SoundBGM.BattleBGM, true);
		guiController.centerText.text = "出陣！";
		yield return new WaitForSeconds(.7f);
		guiController.centerText.gameObject.SetActive(false);
		guiController.BlockInput(false);
		gameState = GameState.Play;//ゲーム開始
		if (!menuController.focus) {
			menuController.Pause();
		}
		// The key is set in the same step as gameState = Play, with no yield between, so
		// CastleSkill (which tests IsPlaying first) can only look up the key once it exists.
		coroutineIsRunning["CastleSkill"] = false;//コルーチンフラグ解除
		// The first skill becomes usable castleSkillCooldown seconds after the battle starts, 30
		// by default.
		castleSkillReadyTime = Time.time + castleSkillCooldown;//スキルゲーム開始してクールダウンタイム追加する
		yield break;
	}

	//戦闘終了
	private IEnumerator End(int star, bool allStageClear) {
		touchController.cameraLock = true;
		guiController.BlockInput(true);

		// These run alongside End and are not awaited; End carries on after its own 0.5 s wait.
		StartCoroutine(MoveCameraToCastle());//カメラを城に近づく
		StartCoroutine(CastleBrokenEffect());//城の破片飛び散りのコルーチン始動

		SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundSE.CastleBreak);//城の破片飛び散りのSE始動

		yield return new WaitForSeconds(.5f);//0.5秒待つ

		// 第◯◯陣を完遂した
		if (gameState == GameState.Win) {
			SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundSE.WinBattle);//戦闘勝利SE始動
			guiController.win.SetActive(true);
		} else if (gameState == GameState.Lose) {
			SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundSE.LoseBattle);//戦闘負けSE始動
			guiController.lose.SetActive(true);
		}

		if (gameState == GameState.Win) {
			//現在あるすべてのメダルをActiveにする
			List<Image> medals = guiController.medals;
			for (int i = 0; i < medals.Count; ++i) {
				medals[i].gameObject.SetActive(true);
			}

			yield return new WaitForSeconds(.5f);
			for (int i = 0; i < medals.Count; ++i) {
				// Medal i turns gold when star bit i is set. star only uses bits 0 to 2, so only
				// the first three medals can change.
				if ((star & (1 << i)) != 0) {
					SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundSE.ClearConditionAcquired);
					//取ったスターがあるなら、ゴールドメダルに変換する演出
					while (medals[i].rectTransform.localEulerAngles.y < 90) {
						medals[i].rectTransform.Rotate(0, Time.deltaTime * 360, 0);
						yield return null;
					}
					medals[i].sprite = goldenMedal;//画像を金メダルに変更
					// After the reverse turn passes 0, localEulerAngles.y wraps to a value near
					// 360. The `< 180` test ends the loop there, and the next line snaps the angle
					// back to 0.
					while (medals[i].rectTransform.localEulerAngles.y > 0 && medals[i].rectTransform.localEulerAngles.y < 180) {
						medals[i].rectTransform.Rotate(0, -Time.deltaTime * 360, 0);
						yield return null;
					}
					medals[i].rectTransform.localEulerAngles = Vector3.zero;
				}
			}
		}

		yield return new WaitForSeconds(1.5f);

		menuController.StopRecord(false);//録画終了
		SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundSE.Click);//決定音のSE再生

		if (gameState == GameState.Win) {
			Helper.unitUnlocker.Enable();
			if (allStageClear) {
				menuController.stageAllClearMenu.SetActive(true);
			} else {
				menuController.stageClearMenu.SetActive(true);
			}
		}
		if (gameState == GameState.Lose)
			menuController.stageFailedMenu.SetActive(true);
	}

	//カメラが自動で城に近づくコルーチン
	private IEnumerator MoveCameraToCastle() {
		//負けた場合、プレイヤー城の位置、勝った場合、エネミー城の位置
		Vector3 finalCameraPosition = new Vector3((castleDistanceFromCenter - 2f) * (gameState == GameState.Win ? 1f : -1f), -1f, -5f);
		// The target x is castleDistanceFromCenter-2, giving +18 on a win and -18 on a loss. The
		// camera moves toward it for three seconds of scaled time.
		float stopTime = Time.time + 3f;
		while (Time.time < stopTime) {
			touchController.MoveCameraTo(Vector3.MoveTowards(touchController.mainCamera.position, finalCameraPosition, 30f * Time.deltaTime), true);
			yield return null;
		}
		yield break;
	}

	//城の破壊エフェクトのコルーチン
	private IEnumerator CastleBrokenEffect() {
		Vector3 position = Vector3.zero;
		// Debris is centred at x = +25 on a win and -25 on a loss, scattered ±3 in x and from -2
		// to +5 in y.
		position.x = (castleDistanceFromCenter + 5f) * (gameState == GameState.Win ? 1f : -1f);
		Vector3 offset = Vector3.zero;
		// Has no exit of its own and keeps spawning one effect every 0.1 seconds.
		while (true) {
			offset.x = Random.Range(-3f, 3f);
			offset.y = Random.Range(-2f, 5f);
			Instantiate(brokenEffect, position + offset, Quaternion.identity);
			yield return new WaitForSeconds(.1f);
		}
	}
	#endregion
	//ターゲットシステムのコルーチン
	private IEnumerator TargetSystem() {
		// Waits one frame after Start before reading spots, which Awake collected.
		yield return null;
		Transform spot;
		int iSize = spots.Count;
		for (int i = 0; i < iSize; ++i) {
			//spotを、そのy座標に当たるラインに追加する。
			spot = spots[i].transform;
			TryAddToSpotLine(Mathf.FloorToInt(spot.position.y) - lowerBound, spot);
			TryAddToSpotLine(Mathf.CeilToInt(spot.position.y) - lowerBound, spot);
		}
		yield return null;
		// Each pass sorts every line, then runs both searches, and waits for both to finish before
		// the next pass.
		while (!IsGameOver()) {
			for (int i = 0; i < linesCount; ++i) {
				//プレイヤーから見て、レーンごとにプレイヤーの方が後ろ、相手側の方が前に並び直す
				playerOffenseLines[i].Sort(playerComparer);
				yield return null;
				//プレイヤーから見て、レーンごとにエネミーの方が後ろ、プレイヤーの方が前に並び直す
				enemyOffenseLines[i].Sort(enemyComparer);
				yield return null;
			}
			//Playerユニットのターゲットを探す作業
			coroutineIsRunning["Player"] = true;
			// The flag is set before StartCoroutine because a search with no yields runs to
			// completion inside the call and clears its flag at once.
			StartCoroutine(
				SearchTargetsFor("Player", 
			                 playerOffenseLines, playerDefenseUnits,
			                 enemyOffenseLines, enemyDefenseUnits, enemyComparer)
				);
			//Enemyユニットのターゲットを探す作業
			coroutineIsRunning["Enemy"] = true;
			StartCoroutine(
				SearchTargetsFor("Enemy",
			                 enemyOffenseLines, enemyDefenseUnits,
			                 playerOffenseLines, playerDefenseUnits, playerComparer)
				);
			//２つのユニットの作業が終了したかどうか
			while (coroutineIsRunning["Player"] || coroutineIsRunning["Enemy"]) {
				yield return null;
			}
		}
	}

	//ターゲットを探すコルーチン
	private IEnumerator SearchTargetsFor(string tag, List<List<Transform>> selfOffenseLines, List<Transform> selfDefenseUnits,
	                                     List<List<Transform>> rivalOffenseLines, List<Transform> rivalDefenseUnits, TransformComparer rivalComparer) {
		// One counter covers both the offense and the defense pass, so the frame budget is shared
		// across all lines.
		int yieldCount = 0;
		//全てラインの攻撃ユニットのリストを検索する
		for (int currentLineNumber = 0; currentLineNumber < linesCount; ++currentLineNumber) {
			List<Transform> line = selfOffenseLines[currentLineNumber];
			List<Transform> rivalLine = rivalOffenseLines[currentLineNumber];
			//ラインのリストから、１つの攻撃ユニットを見つける
			for (int i = 0; i < line.Count; ++i) {
				Transform unit = line[i];
				int id = unit.GetInstanceID();
				//配列を検索する!
				int index = Helper.BinarySearch(rivalLine, unit, rivalComparer);
				
				//さっき見つけた攻撃ユニットが、ターゲットは
				if (index < rivalLine.Count) {
					//x座標が相手側オフェンシブユニットと自分のオフェンシブユニットとの距離が最短のをターゲットにする。距離もセット。
					targetDictionary[id] = rivalLine[index];
					distanceDictionary[id] = Mathf.Abs(targetDictionary[id].position.x - unit.position.x);
				} else {
					
					//相手のオフェンシブユニットがいない場合
					//プレイヤーのオフェンシブユニットの近くに相手のオフェンシブユニットがいない場合、ターゲットはnull、距離は無限大にして初期化
					targetDictionary[id] = null;
					distanceDictionary[id] = Mathf.Infinity;
				}
				//相手の防御ユニットと、自分たちの攻撃ユニットとの距離を計算して、ターゲットを割り当てする
				foreach (Transform rivalDefenseUnit in rivalDefenseUnits) {
					// Rival defense units are matched to this line by rounding their y. Units off
					// the grid get -1 and never match.
					if (GetLineNumber(rivalDefenseUnit.position) == currentLineNumber) { // 同じ場所にずれることがあるのでyをさらにスナップさせて、y値を基準にインデックスを与えて代用
						//防御ユニットと同じラインにいるユニットがいるなら、
						//防御ユニットの下のユニット（自陣の攻撃ユニット？それ以外のユニットの防御ユニットは関係ない）
						if (Helper.IsInFrontOf(unit, rivalDefenseUnit, 0f)) {//防御ユニットが前にある場合
							//攻撃ユニットと相手の防御ユニットとの計算
							float distance = Helper.DistanceBetween(unit, rivalDefenseUnit);
							//これまで、設置されてある全てのユニットとの距離より、最短距離の場合のみ、最短距離を変更し、ターゲットは防御ユニットにする
							if (distance < distanceDictionary[id]) {
								// A defense unit must first pass Helper.IsInFrontOf, and it
								// replaces the current target only when strictly nearer.
								distanceDictionary[id] = distance;
								targetDictionary[id] = rivalDefenseUnit;
							}
						}
					}
				}
				
				//相手spotとの距離を単純に計算して、ターゲットを割り当てする。
				foreach (Transform spot in spotLines[currentLineNumber]) {
					// Spots on the same line are checked last against the best distance so far, so
					// a spot wins only if nothing nearer was found.
					float distance = Helper.DistanceBetween(unit, spot);
					if (distance < distanceDictionary[id]) {
						targetDictionary[id] = spot;
						distanceDictionary[id] = distance;
					}
				}
				
				// After every yieldCountForOffenseUnit units, the search hands control back for a
				// frame.
				if (++yieldCount >= yieldCountForOffenseUnit) {
					yieldCount = 0;
					yield return null;
				}
			}
		}
		//自陣の防御ユニットが、相手の攻撃ユニットをターゲットにする場合
		for (int i = 0; i < selfDefenseUnits.Count; ++i) {
			Transform unit = selfDefenseUnits[i];
			// A defense unit starts with no target and searches every line, not just its own.
			int id = unit.GetInstanceID();
			//ターゲット情報を０に設定する。
			targetDictionary[id] = null;
			distanceDictionary[id] = Mathf.Infinity;
			for (int currentLineNumber = 0; currentLineNumber < linesCount; ++currentLineNumber) {
				List<Transform> rivalLine = rivalOffenseLines[currentLineNumber];
				int index = Helper.BinarySearch(rivalLine, unit, rivalComparer);
				// Only the entries beside the search index are checked. For index 4 in a list of
				// 10 that means entries 3, 4 and 5, and for index 0 it means entries 0 and 1.
				int jSize = Mathf.Min(index + 2, rivalLine.Count);
				for (int j = Mathf.Max(index - 1, 0); j < jSize; ++j) {
					//防御ユニットと、敵攻撃ユニットとの距離を考察して、ターゲットにする
					float distance = Helper.DistanceBetween(unit, rivalLine[j]);
					if (distance < distanceDictionary[id]) {
						targetDictionary[id] = rivalLine[j];
						distanceDictionary[id] = distance;
					}
				}
			}
			if (++yieldCount >= yieldCountForDefenseUnit) {
				yieldCount = 0;
				yield return null;
			}
		}
		// Clearing this flag is what ends TargetSystem's wait loop for this side.
		coroutineIsRunning[tag] = false;
		yield break;
	}

	//ラインごとに、ラインの数字でスポットをセットする
	private void TryAddToSpotLine(int lineNumber, Transform spot) {
		// Line numbers outside 0 to linesCount-1 are dropped without error.
		if (0 <= lineNumber && lineNumber < linesCount) {
			spotLines[lineNumber].Add(spot);
		}
	}
	
	public int GetLineNumber(Vector3 position) {
		int lineNumber = Mathf.RoundToInt(position.y) - lowerBound;
		if (lineNumber < 0 || lineNumber >= linesCount) {
			lineNumber = -1;
		}
		return lineNumber;
	}

	//ユニットを、ユニットスクリプトから、ユニットの場所を取る処理
	private List<Transform> GetHolder(Transform unit, int changeCount = 0) {
		List<Transform> holder = null;
		if (unit != null) {
			// The list is chosen by the unit's current y. It returns null when the unit is null,
			// off the grid, has no UnitController, or has another tag or unit type.
			int lineNumber = GetLineNumber(unit.position);
			if (0 <= lineNumber) {
				UnitController unitController = unit.GetComponent<UnitController>();
				if (unitController != null) {
					if (unit.CompareTag("Player")) {
						if (unitController.unitType == UnitType.Normal) {
							holder = playerOffenseLines[lineNumber];
							// Only offense units change the counters; defense units never do.
							playerOffenseUnitCount += changeCount;
						} else if (unitController.unitType == UnitType.Defense) {
							holder = playerDefenseUnits;
						}
					} else if (unit.CompareTag("Enemy") || unit.CompareTag("Boss")) {
						if (unitController.unitType == UnitType.Normal) {
							holder = enemyOffenseLines[lineNumber];
							enemyOffenseUnitCount += changeCount;
						} else if (unitController.unitType == UnitType.Defense) {
							holder = enemyDefenseUnits;
						}
					}
				}
			}
		}
		return holder;
	}

	#region ユニット出撃
	public bool NewUnit(GameObject prefab, Vector3 position, bool enforce = false) {
		bool success = false;
		if (prefab != null) {
			// enforce skips the range check and the money and state check below, but not the line
			// check.
			if (enforce || summonRangeController.IsInRange(prefab, position)) {//出撃範囲検査
				// Only Player-tagged prefabs cost money; enemy summons are free.
				int price = prefab.CompareTag("Player") ? prefab.GetComponent<UnitController>().cost : 0;//プレイヤーユニットなら、出撃価格をセットする
				int lineNumber = GetLineNumber(position);//ラインの番号。
				if (0 <= lineNumber) {
					// && binds tighter than ||, so this reads enforce || (money >= price &&
					// IsPlaying()).
					if (enforce || money >= price && IsPlaying()) {//出撃価格が足りてるか
						if (prefab.CompareTag("Player")) {
							SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundSE.UnitSummon);//出撃SE再生
						}
						success = true;
						money -= price;
						#region 出撃処理
						position.Set(position.x, lowerBound + lineNumber + Random.Range(-unitSummonBlur, unitSummonBlur), 0);//出撃場所をセットする
						Transform newUnit = (Instantiate(prefab, position, Quaternion.identity) as GameObject).transform;//プレファブから出撃ユニットをつくる処理
						if (parentOfNewUnit != null) {
							newUnit.SetParent(parentOfNewUnit);//ユニットの親を、親ユニットにする
						}
						// Passing 1 raises the offense counter as the unit is filed into its list.
						GetHolder(newUnit, 1).Add(newUnit);//ユニットのスクリプト(UnitController)からユニットの種類を見て、攻撃ユニットか、城ユニットでリストを変えて、そのラインを検索して出撃ユニットを入れる
						#endregion
						//出撃エフェクト発動する。
						if (summonEffect != null) {
							Instantiate(summonEffect, position, Quaternion.identity);
						}
					}
				}
			}
		}
		return success;
	}
	#endregion

	#region ユニット死亡時の処理
	public void UnitDie(Transform unit) {
		// The first call with 0 only checks that a list exists. The second call with -1 lowers the
		// counter, so the counter changes only when there is a list to remove from.
		List<Transform> holder = GetHolder(unit, 0);
		if (holder != null) {
			GetHolder(unit, -1).Remove(unit);//ユニットが死んだらそのリストから対象のユニットを削除する。
		}
	}
	#endregion

	public Transform GetTarget(int id) {
		Transform value = null;
		// An id that no search has seen yet returns null.
		targetDictionary.TryGetValue(id, out value);
		return value;
	}

	#region ゲームポーズ機能--ここでタイムスケールを１にしたり、０にしたりする
	public void PauseGame() {
		if (gameState == GameState.Play) {
			gameState = GameState.Pause;
			// Timing based on Time.deltaTime, such as the Update income and scaled waits, stops
			// while the time scale is 0.
			Time.timeScale = 0f;
		}
	}

	public void ResumeGame() {
		if (gameState == GameState.Pause) {
			gameState = GameState.Play;
			Time.timeScale = 1f;
		}
	}
	#endregion

	#region ゲーム状態による分岐処理がある関数
	//ポーズ機能、state==playの場合は、trueを返す
	public bool IsPlaying() {
		return gameState == GameState.Play;
	}

	public bool IsPaused() {
		return gameState == GameState.Pause;
	}

	public bool IsGameOver() {
		return gameState == GameState.Win || gameState == GameState.Lose;
	}
	#endregion

	//相手の城のダメージを与える。
	public void TakeDamage(float damage, Transform unit) {
		// Hits outside Play are ignored, so damage landing after Win or Lose cannot call GameOver
		// again.
		if (IsPlaying()) {
			SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundSE.AttackCastle);//城攻撃しているSE再生
			if (unit.CompareTag("Player")) {
				enemyCastleHP -= damage;
				// HP at or below Mathf.Epsilon counts as destroyed and is clamped to 0 before the
				// result is decided.
				if (enemyCastleHP < Mathf.Epsilon) {
					enemyCastleHP = 0;
					GameOver(GameState.Win);//攻撃ユニットが相手の城に攻撃し、削りきった場合、GameOver関数へ
				}
			} else if (unit.CompareTag("Enemy") || unit.CompareTag("Boss")) {
				playerCastleHP -= damage;
				if (playerCastleHP < Mathf.Epsilon) {
					playerCastleHP = 0;
					GameOver(GameState.Lose);//相手の攻撃ユニットが、プレイヤーの城に攻撃して、削りきった場合、GameOver関数へ
				}
			}
			guiController.UpdateCastleHP();//城の残りHPを表示する。
		}
	}

	private void UpdateLevelUpMoney() {
		// The cost to reach the next level is level²×10: 10 at level 1 and 90 at level 3. At
		// levelMax the label shows MAX.
		levelUpMoney = level * level * 10;
		guiController.levelUpText.text = level >= levelMax ? "<color=red>MAX</color>" : "食" + levelUpMoney;
		guiController.levelText.text = "Lv " + level;
	}

	public void LevelUp() {
		// All three conditions must hold; otherwise nothing is charged and no sound plays.
		if (IsPlaying() && level < levelMax && money >= levelUpMoney) {
			SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundSE.LevelUp);//レベルアップのSE再生
			money -= levelUpMoney;
			level++;
			UpdateLevelUpMoney();
		}
	}

	#region 城スキル
	public bool CastleSkillIsReady() {
		// Stays false while castleSkillReadyTime is infinite, which is the case until Ready
		// finishes.
		return Time.time >= castleSkillReadyTime;
	}

	public void CastleSkill() {
		// IsPlaying is tested first, so the dictionary lookup happens only after Ready has
		// inserted the key.
		if (IsPlaying() && CastleSkillIsReady() && !coroutineIsRunning["CastleSkill"]) {
			//城スキルのクールダウンタイム設定
			castleSkillReadyTime = Time.time + castleSkillCooldown;
			//コルーチンフラグ設定
			coroutineIsRunning["CastleSkill"] = true;
			//シェルを打つコルーチン開始する。
			StartCoroutine(LaunchShells());
		}
	}

	//シェルを打つコルーチン開始する（シェルオブジェクトを、１つ１つ呼び出す）
	private IEnumerator LaunchShells() {
		yield return null;
		// Launches one shell every 0.2 seconds of scaled time.
		for (int i = 0; i < shellControllers.Count; ++i) {
			shellControllers[i].Launch();
			yield return new WaitForSeconds(.2f);//シェルオブジェクトを、１つ止まって打つ
		}
		yield break;
	}

	//スキルのエフェクトを出すコルーチン
	public IEnumerator CastleSkillEffect() {
		SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundSE.CastleShellAttack);//城から出てくる2m砲弾の攻撃SE再生
		StartCoroutine(CastleSkillExecute());//実際に、城のスキルを発動するコルーチンを開始する
		Vector3 position = Vector3.zero;
		for (int i = 0; i < 25; ++i) {
			//center is 0
			position.y = Random.Range(lowerBound * 1f, lowerBound * -1f);
			// The upper x bound is castleSkillRange - castleDistanceFromCenter - 1, which is -14
			// with the defaults.
			position.x = Random.Range(Helper.XOffset(position.y) - castleDistanceFromCenter, castleSkillRange - castleDistanceFromCenter - 1f);
			Instantiate(skillEffect, position, Quaternion.identity);
			
			
			yield return new WaitForSeconds(.02f);
		}
		yield break;
	}

	//実際に、城のスキルを発動するコルーチン
	private IEnumerator CastleSkillExecute() {
		// With the defaults the probe sits at x = 7-20 = -13.
		castleSkillDummy.transform.position = (castleSkillRange - castleDistanceFromCenter) * Vector3.right;//攻撃対象を探す時は、castleskillrange(7f) - 20fの距離に探す
		for (int i = 0; i < enemyOffenseLines.Count; ++i) {
			// Enemy units at indices below the probe's search index get castleSkillPower damage.
			// Walking downwards keeps the remaining indices valid if an element at or after j
			// leaves the list.
			int index = Helper.BinarySearch(enemyOffenseLines[i], castleSkillDummy.transform, enemyComparer);
			//ここでは攻撃城オブジェクトにてすべての敵攻撃オブジェクトを検し、攻撃城オブジェクトより前にあるすべての敵攻撃オブジェクトの
			//ヘルスユニットスクリプトにアクセスし、TakeDamage関数で攻撃を与える
			
			for (int j = index - 1; j >= 0; --j) {
				Transform unit = enemyOffenseLines[i][j];
				if (unit != null) {
					UnitController enemyUnitController = unit.GetComponent<UnitController>();
					if (enemyUnitController != null) {
						enemyUnitController.TakeDamage(castleSkillPower);
					}
				}
			}
			// Hits one line per frame.
			yield return null;
		}
		//最後に敵防御ユニットも同じような演出で攻撃を与える。
		//シールド、相手の城、相手の城より手前にあった効果ユニットも同じく攻撃を与える
		for (int i = enemyDefenseUnits.Count - 1; i >= 0; --i) {
			Transform unit = enemyDefenseUnits[i];
			if (unit != null) {
				// Enemy defense units are hit when their x is at or below the probe's x.
				if (unit.position.x <= castleSkillDummy.transform.position.x) {
					UnitController enemyUnitController = unit.GetComponent<UnitController>();
					if (enemyUnitController != null) {
						enemyUnitController.TakeDamage(castleSkillPower);
					}
				}
			}
		}
		// The "CastleSkill" flag is cleared only here and in Ready, so CastleSkill cannot fire
		// again until this coroutine ends.
		coroutineIsRunning["CastleSkill"] = false;//フラグリセットする
		yield break;
	}
	#endregion
	
	#region 勝敗の強制設定
	public void PlayerWin() {
		// Calls GameOver whatever the current state, so stars, saves and the End sequence follow
		// the same path as a destroyed castle.
		GameOver(GameState.Win);
	}
	
	public void PlayerLose() {
		GameOver(GameState.Lose);
	}
	#endregion
}
