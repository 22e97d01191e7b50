// The battle's assets: for each unit of Helper.unitName a `<unit>_blue` (Player) and `<unit>_red`
// (Enemy) prefab with plain placeholder stats, the `<unit>_icon` sprites, the boss and the effects.
using UnityEngine;

namespace Host.Scenes
{
	public static class BattleUnits
	{
		/// <summary>Placeholder stats by unit (Helper.unitName order): cost, HP, attack power, seconds
		/// between attacks, attack range, guard range, speed. Take and Yagura defend, Yumi and Yagura shoot.</summary>
		static readonly float[][] stats =
		{
			new float[] { 10, 100, 30, 1.5f, 0.8f, 1.5f, 1.2f },   // Ashigaru
			new float[] { 20, 150, 40, 1.5f, 1.2f, 2f, 1f },      // Yari
			new float[] { 30, 120, 50, 1f, 0.8f, 2f, 2f },        // Kunoichi
			new float[] { 40, 600, 20, 2f, 1f, 3f, 0.8f },        // Take
			new float[] { 40, 80, 40, 2f, 4f, 4f, 1f },           // Yumi
			new float[] { 60, 200, 80, 1f, 0.8f, 2f, 2.5f },      // Ninja
			new float[] { 100, 800, 60, 2f, 6f, 6f, 0f },         // Yagura
			new float[] { 120, 400, 100, 1.5f, 1.2f, 2f, 3f },    // Uma
			new float[] { 300, 1500, 200, 2f, 1.5f, 2f, 0.8f },   // Oni
		};

		/// <summary>Seconds from the Attack trigger to the clip's AttackEvent.</summary>
		public const float AttackEventDelay = 0.3f;

		/// <summary>The boss (an Oni tagged Boss) that stages 5, 10 and 15 send; not in Resources.</summary>
		public static GameObject Boss;
		/// <summary>Effects: particles that fade and remove themselves (FadeController).</summary>
		public static GameObject SummonEffect, SkillEffect, BrokenEffect, LaunchEffect;
		static GameObject hitEffect;

		public static void Register()
		{
			SummonEffect = Effect("SummonEffect");
			SkillEffect = Effect("SkillEffect");
			BrokenEffect = Effect("BrokenEffect");
			LaunchEffect = Effect("LaunchEffect");
			hitEffect = Effect("HitEffect");
			for (int i = 0; i < Helper.unitName.Length; i++)
			{
				string name = Helper.unitName[i];
				Resources.Register(name + "_blue", Unit(i, "_blue", "Player", 1f));
				Resources.Register(name + "_red", Unit(i, "_red", "Enemy", 1f));
				Resources.Register(name + "_icon", Assets.Sprite(name + "_icon_0"));
			}
			Boss = Unit(System.Array.IndexOf(Helper.unitName, "Oni"), "_boss", "Boss", 2f);
		}

		/// <summary>The enemy prefab of a unit, as the spawn lists name it.</summary>
		public static GameObject Red(string name) { return Resources.Load<GameObject>(name + "_red"); }

		static GameObject Effect(string name)
		{
			return UnityEngine.Engine.Prefab(() =>
			{
				GameObject go = new GameObject(name);
				go.AddComponent<FadeController>().fadeTime = 0.5f;
				return go;
			});
		}

		/// <summary>A unit: UnitController on the root; a Body child with the sprite, its sorting, and the
		/// Animator whose Attack clip sends AttackEvent to AnimationEventController.</summary>
		static GameObject Unit(int index, string suffix, string tag, float strength)
		{
			string name = Helper.unitName[index];
			float[] s = stats[index];
			bool defense = name == "Take" || name == "Yagura";
			bool range = name == "Yumi" || name == "Yagura";
			return UnityEngine.Engine.Prefab(() =>
			{
				GameObject go = new GameObject(name + suffix);
				go.tag = tag;
				UnitController unit = go.AddComponent<UnitController>();
				unit.unitType = defense ? UnitType.Defense : UnitType.Normal;
				unit.attackType = range ? AttackType.Range : AttackType.Melee;
				unit.cost = (int)s[0];
				unit.MaxHP = s[1] * strength;
				unit.attackPower = s[2] * strength;
				unit.timeBetweenAttacks = s[3];
				unit.attackRange = s[4];
				unit.guardRange = s[5];
				unit.moveSpeed = s[6];
				unit.halfHeight = 0.5f;
				unit.attackSoundIndex = range ? SoundIndex.se06_battle_cannon : SoundIndex.se05_battle_attack01 + index % 4;
				unit.attackEffectOffset = new Vector3(0.5f, 0.8f, 0f);
				unit.attackEffect = range ? Bullet(name + "_bullet") : hitEffect;

				GameObject body = Build.Go("Body", go.transform);
				body.AddComponent<SpriteRenderer>().sprite = Assets.Sprite(name + suffix);
				Animator animator = body.AddComponent<Animator>();
				animator.AddEvent("Attack", "AttackEvent", AttackEventDelay);
				unit.animator = animator;
				body.AddComponent<AnimationEventController>().unitController = unit;
				SpriteController sorting = body.AddComponent<SpriteController>();
				sorting.faceToCamera = true;
				sorting.changeSortingOrderOnUpdate = true;
				return go;
			});
		}

		static GameObject Bullet(string name)
		{
			return UnityEngine.Engine.Prefab(() =>
			{
				GameObject go = new GameObject(name);
				go.AddComponent<SpriteRenderer>().sprite = Assets.Sprite(name);
				BulletController bullet = go.AddComponent<BulletController>();
				bullet.speed = 8f;
				bullet.hitEffect = hitEffect;
				return go;
			});
		}
	}
}
