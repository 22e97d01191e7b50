// The stages' spawn lists (UnitSpawner.infoList): plain placeholder waves that grow with the stage
// number, using UnitSpawner's lane (LineType) and condition (SpawnCondition) rules.
using System.Collections.Generic;
using UnityEngine;

namespace Host.Scenes
{
	public static class BattleWaves
	{
		/// <summary>A new list each time: UnitSpawner counts its entries down as they spawn.</summary>
		public static List<SpawnInfo> For(int stage)
		{
			// Later stages send their streams sooner and more often.
			float pace = 1f - (stage - 1) * 0.03f;
			List<SpawnInfo> list = new List<SpawnInfo>
			{
				// A steady stream on random lanes: unanswered, it takes the castle.
				Entry("Ashigaru", LineType.Random, 0, 2f, 4f * pace, -1),
				// Answers the lane holding the most player units once it holds more than two.
				When(Entry("Yari", LineType.MostPlayer, 0, 15f, 6f * pace, -1), SpawnCondition.PlayerCount, SpawnConditionOperator.Greater, 2),
				// Fills the lane with the fewest enemies.
				Entry(stage >= 3 ? "Kunoichi" : "Ashigaru", LineType.LeastEnemy, 0, 25f, 10f * pace, -1),
				// Guards the castle when the leading player unit of the closest lane comes within 12.
				When(Entry(stage >= 4 ? "Yumi" : "Yari", LineType.ClosestToEnemyCastle, 0, 30f, 8f, -1),
					SpawnCondition.DistanceToEnemyCastle, SpawnConditionOperator.Less, 12f),
			};
			if (stage >= 6)
			{
				// Bamboo shields halfway, where enemies are outnumbered.
				list.Add(When(Entry("Take", LineType.MostPlayerThanEnemy, 0, 40f, 20f, 3, 0.5f), SpawnCondition.Difference, SpawnConditionOperator.Less, 0f));
			}
			if (stage >= 8)
			{
				// Raiders on the lane with the fewest player units while it holds fewer than two.
				list.Add(When(Entry("Ninja", LineType.LeastPlayer, 0, 50f, 15f * pace, -1), SpawnCondition.PlayerCount, SpawnConditionOperator.Less, 2));
			}
			if (stage >= 11)
			{
				list.Add(When(Entry("Uma", LineType.MostEnemy, 0, 60f, 20f, -1), SpawnCondition.EnemyCount, SpawnConditionOperator.Greater, 1));
			}
			if (stage % 5 == 0)
			{
				// The boss walks the middle lane.
				SpawnInfo boss = Entry("Oni", LineType.Exact, 2, 20f, 0f, 1);
				boss.prefab = BattleUnits.Boss;
				list.Add(boss);
			}
			return list;
		}

		static SpawnInfo Entry(string unit, LineType lineType, int line, float start, float interval, int count, float position = 0f)
		{
			return new SpawnInfo
			{
				prefab = BattleUnits.Red(unit), lineType = lineType, line = line, position = position,
				startTime = start, interval = interval, count = count,
			};
		}

		static SpawnInfo When(SpawnInfo info, SpawnCondition condition, SpawnConditionOperator op, float value)
		{
			info.condition = condition;
			info.conditionOperator = op;
			info.conditionValue = value;
			return info;
		}
	}
}
