/*
 * Models a capturable spot whose owner changes when tagged units damage it. TakeDamage drains a
 * separate HP pool for each side and only queues the new occupant when a pool empties. The next
 * Update applies the change, refills both pools, swaps the sprite and minimap colour, and asks the
 * summon range controller to recompute.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpotController : MonoBehaviour
{
	public float HP = 300.0f;
	public SpotOccupant occupant = SpotOccupant.Neutral;
  public float HPForPlayer;
  public float HPForEnemy;

	public Sprite neutralSpotImage;
  public Sprite playerSpotImage;
  public Sprite enemySpotImage;

  public Color neutralColor;
  public Color playerColor;
  public Color enemyColor;

  private SummonRangeController summonRangeController;
  private SpriteRenderer spriteRenderer;
  private SpotOccupant newOccupant;
  private bool needRefresh;
  private Image miniSpot;

  void Awake()
  {
    spriteRenderer = GetComponent<SpriteRenderer>();
  }

	void Start()
	{
    summonRangeController = Helper.summonRangeController;
    // Matching newOccupant to occupant makes the first Refresh keep the inspector-set occupant.
    newOccupant = occupant;
    needRefresh = false;
		Refresh();

    miniSpot = Helper.miniMapController.NewMiniSpot(transform);
    RefreshMiniSpot();
	}

  void Update()
  {
    if (needRefresh)
    {
      needRefresh = false;
      Refresh();
      RefreshMiniSpot();
      summonRangeController.UpdateRange();
    }
  }

	void Refresh()
	{
    occupant = newOccupant;
    // Both pools refill on every change, so partial damage from either side is lost once the spot
    // changes hands.
    HPForPlayer = HP;
    HPForEnemy = HP;
		spriteRenderer.sprite = (occupant == SpotOccupant.Player) ? playerSpotImage : ((occupant == SpotOccupant.Enemy) ? enemySpotImage : neutralSpotImage);
	}

	void RefreshMiniSpot()
	{
    if (miniSpot != null)
    {
			miniSpot.color = (occupant == SpotOccupant.Player) ? playerColor : ((occupant == SpotOccupant.Enemy) ? enemyColor : neutralColor);
    }
  }

  public void TakeDamage(float damage, Transform unit)
  {
    // While a capture waits for Update, further hits are ignored, so only one change happens per
    // frame.
    if (needRefresh)
    {
      return;
    }

		if (occupant != SpotOccupant.Player && unit.CompareTag("Player"))
		{
			// With HP 300, three hits of 100 bring the pool to 0, below Epsilon, so the player
			// captures the spot.
			HPForPlayer -= damage;
			if (HPForPlayer < Mathf.Epsilon) {
        newOccupant = SpotOccupant.Player;
        needRefresh = true;
			}
		}
		else if (occupant != SpotOccupant.Enemy && (unit.CompareTag("Enemy") || unit.CompareTag("Boss")))
		{
			HPForEnemy -= damage;
			if (HPForEnemy < Mathf.Epsilon) {
        newOccupant = SpotOccupant.Enemy;
        needRefresh = true;
			}
		}
  }
}
