/*
 * Drives the battle HUD. It registers itself with Helper and fills the unit buttons from the saved
 * party. Each LateUpdate it copies the game controller's timer, money, level-up and skill
 * readiness, and each unit's affordability into the UI. Clicks go back to the game controller or
 * the menu controller. Start reads Helper.gameController and Helper.menuController, so both must
 * be set before it runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GUIController : MonoBehaviour
{
	#region Inspectors
	public Canvas subCanvas;

	public Slider playerCastleHPSlider;
	public Slider enemyCastleHPSlider;

	public Text timeText;

	public Button pauseButton;
	public Button PauseButtonRange;

	public Text moneyText;
	public Button levelUpButton;
	public Text levelUpText;
	public Text levelText;
	public GameObject levelUpButtonBlock;
	public Animator levelUpButtonAnim;

	public Button skillButton;
	public RectTransform skillButtonBlock;
	public Animator skillButtonAnim;

	public List<Button> unitButtons;

	public GameObject fullBlockPanel;

	public Text centerText;

	public GameObject win;
	public GameObject lose;

	public List<Image> medals;

	public ColorBlock summonableColors;
	public ColorBlock unsummonableColors;

	public Vector3 pressedScale;
	#endregion

	#region Privates
	private GameController gameController;
	private MenuController menuController;
	private List<UnitController> unitControllers;

	/// <summary>
	/// The resting y position of the unit buttons; a selected button moves to the negative of this
	/// value.
	/// </summary>
	private float unitButtonYOffset;

	/// <summary>
	/// The count of party slots whose prefab loaded. Below this count, unitButtons and
	/// unitControllers share indices.
	/// </summary>
	private int validButtonCount;
	#endregion

	#region Timings
	/// <summary>
	/// Each value is paired with the last one shown, so the text is rewritten only when the floored
	/// value changes.
	/// </summary>
	private int timer;
	private int lastTimer;

	private int money;
	private int lastMoney;

	private bool levelUpButtonIsReady;

	private bool skillButtonIsReady;
	#endregion

	void Awake()
	{
		// Registers this instance so other code can reach the HUD through Helper.
		Helper.guiController = this;

		GetComponent<Canvas>().worldCamera = Camera.main;
		subCanvas.sortingLayerName = "UI";
	}

	// Use this for initialization
	void Start ()
	{
		// setup events
		pauseButton.onClick.AddListener(ClickOnPauseButton);
		PauseButtonRange.onClick.AddListener(ClickOnPauseButton);
		levelUpButton.onClick.AddListener(ClickOnLevelUpButton);
		skillButton.onClick.AddListener(ClickOnSkillButton);

		// Get Helper
		gameController = Helper.gameController;
		menuController = Helper.menuController;

		// set unit buttons
		unitControllers = new List<UnitController>(unitButtons.Count);
		// Takes the first button's y as the shared offset, so unitButtons needs at least one
		// entry.
		unitButtonYOffset = unitButtons[0].GetComponent<RectTransform>().anchoredPosition.y;

		validButtonCount = 0;

		for(int i = 0, length = unitButtons.Count; i < length; i++)
		{
			string unitPrefabName = MySavedataManager.GetpartyListN(i);
			// Slots with no prefab are skipped, and later units take the next free button. For
			// example, if slot 1 fails, slot 2's unit goes on button 1.
			GameObject unitPrefab = Resources.Load(unitPrefabName + "_blue") as GameObject;

			if(unitPrefab != null)
			{
				unitControllers.Add(unitPrefab.GetComponent<UnitController>());

				Button button = unitButtons[validButtonCount];
				// The first sprite of the icon resource becomes the button image, and the child
				// named Text shows the unit's cost.
				button.image.sprite = Resources.LoadAll<Sprite>(unitPrefabName + "_icon")[0];
				button.transform.Find("Text").GetComponent<Text>().text = unitControllers[validButtonCount].cost.ToString();

				validButtonCount++;
			}
		}

		// Hides the buttons left over after every loaded unit is placed.
		for(int i = validButtonCount; i < unitButtons.Count; i++)
		{
			unitButtons[i].gameObject.SetActive(false);
		}

		// reset timings
		lastTimer  = -1;
		// Starting at -1 makes the first LateUpdate write both texts, unless the floored value is
		// itself -1.
		lastMoney  = -1;

		const float fullScreenMargin = 0f;

		// With the margin at 0, both insets are 0, so playerInset and enemyInset are 25 and
		// topInset is 10.
		float verticalInset = fullScreenMargin * GetComponent<RectTransform>().sizeDelta.y / Screen.height;
		float horizontalInset = fullScreenMargin * GetComponent<RectTransform>().sizeDelta.x / Screen.width;

		const float slideMargin = 25f;
		float playerInset = slideMargin + horizontalInset;
		float enemyInset = slideMargin + horizontalInset;

		const float timeInset = 10f;
		float topInset = timeInset + verticalInset;

		RectTransform hpRectTransform;
		Vector2 size;

		hpRectTransform = playerCastleHPSlider.transform.parent.GetComponent<RectTransform>();
		size = hpRectTransform.offsetMax;
		size.x = -playerInset;
		hpRectTransform.offsetMax = size;
			
		hpRectTransform = enemyCastleHPSlider.transform.parent.GetComponent<RectTransform>();
		size = hpRectTransform.offsetMin;
		size.x = enemyInset;
		hpRectTransform.offsetMin = size;

		RectTransform timeRectTransform = timeText.GetComponent<RectTransform>();

		size = timeRectTransform.anchoredPosition;
		
		// Moves the timer down to at least topInset below its anchor; text that is already lower
		// stays where it is.
		if (size.y > -topInset)
		{
			size.y = -topInset;
			timeRectTransform.anchoredPosition = size;
		}
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		timer = Mathf.FloorToInt(gameController.timer);

		if(lastTimer != timer)
		{
			lastTimer = timer;

			// Shows whole seconds as minutes:seconds; for example, 125 becomes 2:05.
			timeText.text = (timer / 60) + ":" + (timer % 60).ToString("00");
		}

		money = Mathf.FloorToInt(gameController.money);

		if(lastMoney != money)
		{
			lastMoney = money;

			moneyText.text = money.ToString();
		}

		// update button active
		if(levelUpButton.isActiveAndEnabled)
		{
			levelUpButtonIsReady = gameController.money >= gameController.levelUpMoney;

			levelUpButtonBlock.SetActive(!levelUpButtonIsReady);

			levelUpButtonAnim.SetBool("IsReady", levelUpButtonIsReady);
		}

		if(skillButton.isActiveAndEnabled)
		{
			skillButtonIsReady = gameController.CastleSkillIsReady();

			Vector2 anchorMin = skillButtonBlock.anchorMin;
			// Sizes the cooldown block by the fraction of time elapsed. With 5 seconds left of a
			// 20 second cooldown, the y anchor is 1 - 5/20 = 0.75, clamped to 0..1.
			anchorMin.y = Mathf.Clamp01(1.0f - (gameController.castleSkillReadyTime - Time.time) / gameController.castleSkillCooldown);
			skillButtonBlock.anchorMin = anchorMin;

			skillButtonBlock.gameObject.SetActive(!skillButtonIsReady);

			skillButtonAnim.SetBool("IsReady", skillButtonIsReady);
		}

		// update unit buttons
		for(int i = 0; i < validButtonCount; i++)
		{
			if(unitControllers[i] != null)
			{
				// Compares with the unfloored money, so affordability can differ from the floored
				// amount shown.
				unitButtons[i].colors = gameController.money >= unitControllers[i].cost ? summonableColors : unsummonableColors;
			}
		}
	}

	public void ClickOnUnitButton(GameObject selectButton)
	{
		for(int i = 0; i < validButtonCount; i++)
		{
			RectTransform rt = unitButtons[i].GetComponent<RectTransform>();
			Vector2 pos = rt.anchoredPosition;

			// Makes the clicked unit the one to summon and lowers its button by negating its y
			// offset. Every other button goes back to the resting offset.
			if(unitControllers[i] != null && unitButtons[i].gameObject == selectButton)
			{
				gameController.currentPrefab = unitControllers[i].gameObject;

				pos.y = -unitButtonYOffset;
			}
			else
			{
				pos.y = unitButtonYOffset;
			}

			rt.anchoredPosition = pos;
		}
	}

	private void ClickOnPauseButton()
	{
		menuController.Pause();
	}

	private void ClickOnLevelUpButton()
	{
		gameController.LevelUp();
	}

	private void ClickOnSkillButton()
	{
		gameController.CastleSkill();
	}

	public void UpdateCastleHP()
	{
		playerCastleHPSlider.value = gameController.playerCastleHP / gameController.playerCastleMaxHP;

		enemyCastleHPSlider.value = gameController.enemyCastleHP / gameController.enemyCastleMaxHP;
	}

	public void BlockInput(bool block)
	{
		if(fullBlockPanel != null)
		{
			fullBlockPanel.SetActive(block);
		}
	}

	public void PointerDown(GameObject sender)
	{
		if(sender != null)
		{
			SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se07_battle_button);
			// Plays the button sound and shrinks the pressed object; PointerUp sets its scale back
			// to one.
			sender.transform.localScale = pressedScale;
		}
	}
	public void PointerUp(GameObject sender)
	{
		if(sender != null)
		{
			sender.transform.localScale = Vector3.one;
		}
	}

	public void SetPauseButtonEnabled(bool sw)
	{
		pauseButton.gameObject.SetActive(sw);
		PauseButtonRange.gameObject.SetActive(sw);
	}
}
