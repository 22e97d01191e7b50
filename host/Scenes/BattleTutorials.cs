// The battle tutorials: TutorialStage1Controller, TutorialStage2Controller, TutorialStage3Controller,
// TutorialStage4Controller and TutorialStage6Controller with the objects they name (navigator, hint
// windows with their Text, hands, next button, stage 2's skill button and block panel, stage 4's panel,
// text and next cursor), added to their `Stage N` scenes as one of Battle.Additions.
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
	public static class BattleTutorials
	{
		public static void Register()
		{
			Battle.Additions.Add(Add);
		}

		static void Add(Battle.Stage s)
		{
			switch (s.number)
			{
				case 1: Stage1(s); break;
				case 2: Stage2(s); break;
				case 3: Stage3(s); break;
				case 4: Stage4(s); break;
				case 6: Stage6(s); break;
			}
		}

		/// <summary>Summoning, the field, winning; after the unlock popup, the way to the party screen.</summary>
		static void Stage1(Battle.Stage s)
		{
			Transform t = Root(s);
			TutorialStage1Controller c = t.gameObject.AddComponent<TutorialStage1Controller>();
			c.navi = Navi(t);
			c.info1 = Info(t, "Info1", "殿！いよいよ初陣でございますな\n戦の基本をお教えしますぞ");
			c.info2 = Info(t, "Info2", "左下の数字が兵糧ですぞ\n兵糧は時間とともに増えていきます");
			c.hand2 = Hand(t, "Hand2", -800f, -220f);
			c.info3 = Info(t, "Info3", "");
			c.hand3 = Hand(t, "Hand3", -400f, -380f);
			c.info4 = Info(t, "Info4", "まずは下のボタンから\n出陣させるユニットを選びましょう");
			c.hand4 = Hand(t, "Hand4", -400f, -380f);
			c.info5 = Info(t, "Info5", "次に戦場をタッチして\nユニットを配置しましょう\n配置できるのは出陣範囲の中だけですぞ");
			c.hand5 = Hand(t, "Hand5", -760f, 200f);
			c.info6 = Info(t, "Info6", "配置したユニットは\nひとりでに敵へ向かって進み\n攻撃しますぞ");
			c.info7 = Info(t, "Info7", "戦場の拠点は攻撃して奪えます\n奪った拠点の分だけ\n出陣範囲が広がりますぞ");
			c.info8 = Info(t, "Info8", "敵の城の体力を0にすれば勝ち\n味方の城の体力が0になれば負けですぞ");
			c.hand8a = Hand(t, "Hand8a", -500f, 400f);
			c.hand8b = Hand(t, "Hand8b", 500f, 400f);
			c.info9 = Info(t, "Info9", "さあ、敵の城を落としましょう！");
			c.info10 = Info(t, "Info10", "新しいユニットが使えるようになりましたな\n編成画面で部隊に加えましょう");
			c.hand11 = Hand(t, "Hand11", 0f, -60f);
			c.nextButton = Next(t);
		}

		/// <summary>A scripted wave, then the castle skill through the tutorial's own skill button.</summary>
		static void Stage2(Battle.Stage s)
		{
			Transform t = Root(s);
			TutorialStage2Controller c = t.gameObject.AddComponent<TutorialStage2Controller>();
			c.navi = Navi(t);
			c.info1 = Info(t, "Info1", "敵の大軍が押し寄せてきましたぞ！");
			c.info2 = Info(t, "Info2", "こんな時は城の大砲ですぞ\n右下の大砲ボタンは\n時間がたつと使えるようになります");
			c.hand2 = Hand(t, "Hand2", 800f, -350f);
			c.info3 = Info(t, "Info3", "大砲の準備ができました\n大砲ボタンを押して\n敵をまとめて倒しましょう！");
			c.hand3 = Hand(t, "Hand3", 800f, -350f);
			c.info4 = Info(t, "Info4", "大砲は城の前の敵に\n大きな損害を与えますぞ");
			c.info5 = Info(t, "Info5", "一度使うとしばらく使えないので\nここぞという時に使いましょう");
			c.blockPanel = Build.Inactive(Build.Cover("BlockPanel", t, 0f).gameObject);
			Button skill = Build.Button("SkillButton", t, null, null, 800f, -440f);
			skill.image.sprite = Assets.Sprite("button_skill");
			Build.Inactive(skill.gameObject);
			c.skillButton = skill;
			c.nextButton = Next(t);
		}

		/// <summary>Three paused pages on the level-up button.</summary>
		static void Stage3(Battle.Stage s)
		{
			Transform t = Root(s);
			TutorialStage3Controller c = t.gameObject.AddComponent<TutorialStage3Controller>();
			c.navi = Navi(t);
			c.info1 = Info(t, "Info1", "左下のレベルアップボタンで\n兵糧の増える速さを上げられますぞ");
			c.hand1 = Hand(t, "Hand1", -800f, -350f);
			c.info2 = Info(t, "Info2", "レベルが上がるほど\nレベルアップに要る兵糧も増えます");
			c.info3 = Info(t, "Info3", "兵糧に余裕があるときは\nレベルアップしておきましょう");
			c.nextButton = Next(t);
		}

		/// <summary>One panel whose text the script changes over four pages; the whole panel is the next button.</summary>
		static void Stage4(Battle.Stage s)
		{
			Transform t = Root(s);
			TutorialStage4Controller c = t.gameObject.AddComponent<TutorialStage4Controller>();
			c.navi = Navi(t);
			Image panel = Build.Image("Panel", t, "tutorial_window", 100f, -200f, 1000f, 300f);
			c.text = Build.Text("Text", panel.transform, "");
			c.nextCursor = Build.Inactive(Build.Image("NextCursor", panel.transform, "next_cursor", 450f, -110f, 40f, 40f).gameObject);
			c.panel = Build.Inactive(panel.gameObject);
			Button next = Build.Button("NextButton", t, null, null, 100f, -200f);
			next.image.color = new Color(1f, 1f, 1f, 0f);
			((RectTransform)next.transform).sizeDelta = new Vector2(1000f, 300f);
			c.nextButton = next;
			Build.Inactive(next.gameObject);
		}

		/// <summary>Three paused pages on the camera and the minimap.</summary>
		static void Stage6(Battle.Stage s)
		{
			Transform t = Root(s);
			TutorialStage6Controller c = t.gameObject.AddComponent<TutorialStage6Controller>();
			c.navi = Navi(t);
			c.info1 = Info(t, "Info1", "戦場は画面をスライドして\n見渡すことができますぞ");
			c.info2 = Info(t, "Info2", "二本の指でつまむようにすると\n拡大・縮小できます");
			c.info3 = Info(t, "Info3", "上のミニマップで\n戦場全体の様子がわかりますぞ");
			c.nextButton = Next(t);
		}

		/// <summary>The tutorial's layer on the HUD canvas, holding its controller.</summary>
		static Transform Root(Battle.Stage s)
		{
			return Build.Ui("Tutorial", s.canvas, 0f, 0f, 1920f, 1080f).transform;
		}

		/// <summary>The navigator, off the left edge until it slides in.</summary>
		static iTweenMoveController Navi(Transform t)
		{
			iTweenMoveController navi = Build.Image("Navi", t, "navigator", -1200f, -250f, 300f, 400f).gameObject.AddComponent<iTweenMoveController>();
			navi.moveTo = new Vector3(-750f, -250f, 0f);
			return navi;
		}

		/// <summary>An inactive hint window with its Text.</summary>
		static GameObject Info(Transform t, string name, string text)
		{
			Image window = Build.Image(name, t, "tutorial_window", 100f, -200f, 1000f, 300f);
			Build.Text("Text", window.transform, text);
			return Build.Inactive(window.gameObject);
		}

		/// <summary>An inactive pointing hand that shakes once shown.</summary>
		static GameObject Hand(Transform t, string name, float x, float y)
		{
			GameObject hand = Build.Image(name, t, "tutorial_hand", x, y, 100f, 100f).gameObject;
			hand.AddComponent<HandController>();
			return Build.Inactive(hand);
		}

		/// <summary>The inactive next button; the controller adds its listener and shows it.</summary>
		static Button Next(Transform t)
		{
			Button next = Build.Button("NextButton", t, null, "次へ", 500f, -320f);
			Build.Inactive(next.gameObject);
			return next;
		}
	}
}
