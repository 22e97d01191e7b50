/*
 * Spawns enemy units over time from a list of SpawnInfo entries, running one coroutine per entry.
 * It keeps four index lists of battle lines sorted by live statistics, so an entry can pick a line
 * by rank. LineStatsUpdater re-sorts one list per frame in rotation, so each ranking can be a few
 * frames stale. Each Spawner waits for the game timer to reach its start time and resolves a line.
 * It then checks an optional condition on that line. On success it uses up one count, schedules
 * the next spawn and asks the game controller for a unit. AddSpawnInfo starts further entries at
 * runtime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UnitSpawner : MonoBehaviour {
    public enum LineComparerType {Player, Enemy, Difference, CloseToEnemyCastle}

    public List<SpawnInfo> infoList;
    
    private GameController gameController;
    private SummonRangeController summonRangeController;
    /// <summary>
    /// Each list starts as 0..linesCount-1 and is only permuted by sorting, so it always holds
    /// every line index once, smallest key first.
    /// </summary>
    private List<int> playerLine;
    private List<int> enemyLine;
    private List<int> differenceLine;
    private List<int> closeLine;
    private LineComparer playerComparer;
    private LineComparer enemyComparer;
    private LineComparer differenceComparer;
    private LineComparer closeComparer;

    void Awake()
    {
        // Registered in Awake so other components can reach it through Helper from their Start
        // methods.
        Helper.unitSpawner = this;
    }
    
    void Start()
    {
        gameController = Helper.gameController;
        summonRangeController = Helper.summonRangeController;
        playerLine = new List<int>();
        enemyLine = new List<int>();
        differenceLine = new List<int>();
        closeLine = new List<int>();
        for(int i = 0; i < gameController.linesCount; i++)
        {
            playerLine.Add(i);
            enemyLine.Add(i);
            differenceLine.Add(i);
            closeLine.Add(i);
        }
        playerComparer = new LineComparer(LineComparerType.Player);
        enemyComparer = new LineComparer(LineComparerType.Enemy);
        differenceComparer = new LineComparer(LineComparerType.Difference);
        closeComparer = new LineComparer(LineComparerType.CloseToEnemyCastle);
        StartCoroutine(LineStatsUpdater());
        foreach(var info in infoList)
        {
            StartCoroutine(Spawner(info));
        }
    }
    
    private IEnumerator LineStatsUpdater()
    {
        while(true)
        {
            yield return null;
            // Each sort is spread over its own frame, so one full refresh of all four rankings
            // takes four frames.
            playerLine.Sort(playerComparer);
            yield return null;
            enemyLine.Sort(enemyComparer);
            yield return null;
            differenceLine.Sort(differenceComparer);
            yield return null;
            closeLine.Sort(closeComparer);
        }
    }

    private IEnumerator Spawner(SpawnInfo info)
    {
        yield return null;
        // Only a count that reaches exactly zero ends the loop, so a negative count keeps spawning
        // forever.
        while(info.count != 0)
        {
            if(gameController.timer >= info.startTime)
            {
                // Stays -1 when no line type matches, which later forces the condition true and
                // picks a random y.
                int line = -1;
                if(info.lineType == LineType.Exact)
                {
                    line = info.line;
                }
                else if(info.lineType == LineType.Random)
                {
                    line = Random.Range(0, gameController.linesCount);
                }
                else if(info.lineType == LineType.LeastPlayer)
                {
                    // For ranked types info.line is a rank, not a line: 0 is the line with the
                    // fewest player units. The Most variants count from the end, so with 5 lines
                    // rank 0 reads index 4.
                    line = playerLine[info.line];
                }
                else if(info.lineType == LineType.MostPlayer)
                {
                    line = playerLine[gameController.linesCount - 1 - info.line];
                }
                else if(info.lineType == LineType.LeastEnemy)
                {
                    line = enemyLine[info.line];
                }
                else if(info.lineType == LineType.MostEnemy)
                {
                    line = enemyLine[gameController.linesCount - 1 - info.line];
                }
                else if(info.lineType == LineType.MostPlayerThanEnemy)
                {
                    // differenceLine is sorted by enemy minus player count, so its head is the
                    // line where player units most outnumber enemies.
                    line = differenceLine[info.line];
                }
                else if(info.lineType == LineType.MostEnemyThanPlayer)
                {
                    line = differenceLine[gameController.linesCount - 1 - info.line];
                }
                else if(info.lineType == LineType.ClosestToEnemyCastle)
                {
                    // closeLine puts first the line whose first listed player unit has the largest
                    // x; lines without player units score 32767 and rank last.
                    line = closeLine[info.line];
                }
                
                // Always spawns without checks; every other condition must be evaluated below.
                bool condition = info.condition == SpawnCondition.Always;
                if(line < 0)
                {
                    condition = true;
                }
                // An out-of-range line skips evaluation with condition still false, so nothing
                // spawns and the entry retries next frame.
                if(!condition && line >= 0 && line < gameController.linesCount)
                {
                    bool isValid = true;
                    float value = 0f;
                    if(info.condition == SpawnCondition.PlayerCount)
                    {
                        value = gameController.playerOffenseLines[line].Count;
                    }
                    else if(info.condition == SpawnCondition.EnemyCount)
                    {
                        value = gameController.enemyOffenseLines[line].Count;
                    }
                    else if(info.condition == SpawnCondition.Difference)
                    {
                        value = gameController.enemyOffenseLines[line].Count -
                            gameController.playerOffenseLines[line].Count;
                    }
                    else if(info.condition == SpawnCondition.DistanceToEnemyCastle &&
                            gameController.playerOffenseLines[line].Count > 0)
                    {
                        // Example: castle distance 10 and unit x 7 give 3, which spawns under Less
                        // with conditionValue 4.
                        value = gameController.castleDistanceFromCenter -
                            gameController.playerOffenseLines[line][0].position.x;
                    }
                    else
                    {
                        isValid = false;
                    }
                    if(isValid)
                    {
                        if(info.conditionOperator == SpawnConditionOperator.Less)
                        {
                            condition = value < info.conditionValue;
                        }
                        else if(info.conditionOperator == SpawnConditionOperator.Greater)
                        {
                            condition = value > info.conditionValue;
                        }
                    }
                }
                
                if(condition)
                {
                    --info.count;
                    // The next spawn time is measured from the current timer, not the previous
                    // start time, so delays never accumulate as a backlog.
                    info.startTime = gameController.timer + info.interval;
                    Vector3 position = Vector3.zero;
                    // Lines sit one world unit apart starting at lowerBound; a random line picks
                    // any y between the bounds.
                    position.y = line < 0 ? Random.Range(gameController.lowerBound, gameController.upperBound) :
                        line + gameController.lowerBound;
                    float left = summonRangeController.enemyRange;
                    float right = 2f + gameController.castleDistanceFromCenter;
                    // info.position 0 maps to right and 1 to left, and a negative value picks a
                    // random x. With enemyRange 4 and castle distance 10, right is 12 and 0.5
                    // gives (4 - 12) × 0.5 + 12 = 8.
                    position.x = info.position < 0f ? Random.Range(left, right) : (left - right) * info.position + right;
                    gameController.NewUnit(info.prefab, position, true);
                }
            }
            yield return null;
        }
    }
    
    public void AddSpawnInfo(SpawnInfo info)
    {
        infoList.Add(info);
        StartCoroutine(Spawner(info));
    }
    
    public class LineComparer : Comparer<int>
    {
        private LineComparerType lineComparerType;
    
        public LineComparer(LineComparerType type)
        {
            lineComparerType = type;
        }
        
        /// <summary>
        /// List.Sort is unstable, so lines with equal keys may swap order between refreshes.
        /// </summary>
        public override int Compare(int a, int b)
        {
            return LineCounter(a).CompareTo(LineCounter(b));
        }
        
        private int LineCounter(int i)
        {
            int value = 32767;
            if(lineComparerType == LineComparerType.Player)
            {
                value = Helper.gameController.playerOffenseLines[i].Count;
            }
            else if(lineComparerType == LineComparerType.Enemy)
            {
                value = Helper.gameController.enemyOffenseLines[i].Count;
            }
            else if(lineComparerType == LineComparerType.Difference)
            {
                value = Helper.gameController.enemyOffenseLines[i].Count - Helper.gameController.playerOffenseLines[i].Count;
            }
            else if(lineComparerType == LineComparerType.CloseToEnemyCastle)
            {
                if(Helper.gameController.playerOffenseLines[i].Count > 0)
                {
                    // Scaling by -100 before rounding keeps centimetre precision in an int and
                    // makes larger x rank first.
                    value = Mathf.RoundToInt(Helper.gameController.playerOffenseLines[i][0].position.x * -100f);
                }
            }
            return value;
        }
    }
}
