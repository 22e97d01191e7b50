/// <summary>
/// SpawnInfo.line の読み方。Exact はレーン番号そのもの (負ならランダムな y)、
/// それ以外は条件で並べたレーンの順位。先頭が SpawnInfo の既定値。
/// </summary>
public enum LineType
{
	Exact,
	Random,
	LeastPlayer,
	MostPlayer,
	LeastEnemy,
	MostEnemy,
	MostPlayerThanEnemy,
	MostEnemyThanPlayer,
	ClosestToEnemyCastle
}

/// <summary>
/// 出現の条件。Always は無条件 (SpawnInfo の既定値)、それ以外はレーンの値を conditionValue と比べる。
/// </summary>
public enum SpawnCondition
{
	Always,
	PlayerCount,
	EnemyCount,
	Difference,
	DistanceToEnemyCastle
}

public enum SpawnConditionOperator
{
	Less,
	Greater
}
