/*
 * Shows one character's stats on a panel and keeps a live copy of that character displayed inside
 * it. Start fills the Text fields from the inspector values once, tints the three grade letters
 * and picks an attack or defence icon. OnEnable spawns a copy of chara under mainPanel and
 * OnDisable destroys it, so each enable/disable cycle owns one copy held in obj.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusPanelManager : MonoBehaviour {
	GameObject obj;
	public string name;
	public bool isAttack;
	public int cost;
	public int attackPower;
	public int HP;
	public string moveSpeed;
	public string attackSpeed;
	public string attackRanege;
	public GameObject chara;
	public Vector3 position = new Vector3(0, 0, 0);
	public Vector3 scale = new Vector3(30, 30, 0);
	public SpriteRenderer isAttackImage;
	public Text nameText;
	public Text costText;
	public Text HPText;
	public Text attackPowerText;
	public Text moveSpeedText;
	public Text attackSpeedText;
	public Text attackRanegeText;
	public GameObject me;
	public GameObject mainPanel;

	void Start () {
		nameText.text = name;
		costText.text = cost.ToString ();
		HPText.text = HP.ToString ();
		attackPowerText.text = attackPower.ToString ();
		moveSpeedText.text = moveSpeed;
		attackSpeedText.text = attackSpeed;
		attackRanegeText.text = attackRanege;
		ColoringText (moveSpeedText);
		ColoringText (attackSpeedText);
		ColoringText (attackRanegeText);
		if (isAttack) {
			// LoadAll returns every sprite under that Resources folder, and Find keeps the first
			// one whose name matches exactly. If none matches, the icon sprite is set to null and
			// shows blank.
			Sprite[] images = Resources.LoadAll<Sprite>("Attack");
			isAttackImage.sprite = System.Array.Find (images, sprite => sprite.name.Equals("Attack"));
		} else {
			Sprite[] images = Resources.LoadAll<Sprite>("Deffence");
			isAttackImage.sprite = System.Array.Find (images, sprite => sprite.name.Equals("Deffence"));
		}
	}

	/// <summary>
	/// Hides me rather than destroying it. If me is this object or one of its parents, OnDisable
	/// then removes the spawned copy.
	/// </summary>
	public void DestroyMe () {
		me.SetActive (false);
	}

	void OnEnable () {
		obj = Instantiate (chara, transform.position, transform.rotation) as GameObject;
		obj.transform.SetParent (mainPanel.transform, true);
		obj.transform.localPosition = position;
		obj.transform.localScale = scale;
	}

	void OnDisable () {
		Destroy (obj);
	}

	/// <summary>
	/// Grades map to colors: S is yellow, A red, B light blue and C white. Any other text keeps the
	/// color it already has.
	/// </summary>
	private void ColoringText(Text text) {
		if (text.text == "S") {
			text.color = Color.yellow;
		} else if (text.text == "A") {
			text.color = new Color(255f / 255f, 0f / 255f, 10f / 255f, 1f);
		} else if (text.text == "B") {
			text.color = new Color(0f / 255f, 202f / 255f, 255f / 255f, 1f);
		} else if (text.text == "C") {
			text.color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 1f);
		}
	}
}
