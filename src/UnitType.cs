/// <summary>
/// Normal はレーンを進軍して敵の城を目指す。Defense は出現位置を守り、近づく敵だけを迎え撃つ。
/// </summary>
public enum UnitType
{
	Normal,
	Defense
}

/// <summary>
/// Melee はその場で攻撃が当たる。Range は弾 (BulletController) を撃つ。
/// </summary>
public enum AttackType
{
	Melee,
	Range
}
