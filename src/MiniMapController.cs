/*
 * Shows the battlefield as a scaled UI minimap: its size comes from the castle distance and the
 * line count, and world positions map to icon positions by multiplying by mapScale. A camera
 * window follows the camera's x and widens as the camera moves back.
 */
using UnityEngine;

public class MiniMapController : MonoBehaviour {
	public GameObject miniPlayer;
	public GameObject miniEnemy;
	public GameObject miniBoss;
	public GameObject miniSpot;
	public RectTransform cameraWindow;
	public float mapScale = 30.0f;
	private GameController gameController;
	private TouchController touchController;

	void Awake() {
		Helper.miniMapController = this;
	}
	
	void Start () {
		gameController = Helper.gameController;
		touchController = Helper.touchController;
		RectTransform rectTransform = GetComponent<RectTransform>();
		// Width spans both castles plus 5 units of margin on each side, and height spans one unit
		// per line. Example: a castle distance of 20 with 3 lines gives (50, 3) * 30 = (1500, 90).
		Vector2 size = new Vector2(
			(gameController.castleDistanceFromCenter + 5) * 2,
			gameController.linesCount);
		rectTransform.sizeDelta = size * mapScale;
	}
	
	void Update () {
		cameraWindow.anchoredPosition = Vector2.right * touchController.mainCamera.position.x * mapScale;
		// Width is 300 at maxZ and grows by 90 for each unit the camera sits behind it; 2 units
		// back gives 480.
		cameraWindow.sizeDelta = Vector2.right * (300 + 90 * (touchController.maxZ - Camera.main.transform.position.z));
	}
	
	public RectTransform NewMiniUnit(Transform unit) {
		// Tags other than Player, Enemy or Boss give no prefab, so the method returns null;
		// UpdateMiniUnit accepts that null.
		GameObject prefab = unit.CompareTag("Player") ? miniPlayer : unit.CompareTag("Enemy") ? miniEnemy : unit.CompareTag("Boss") ? miniBoss : null;
		RectTransform miniUnit = NewObjectOnMiniMap(prefab);
		UpdateMiniUnit(miniUnit, unit);
		return miniUnit;
	}
	
	public UnityEngine.UI.Image NewMiniSpot(Transform spot) {
		RectTransform miniUnit = NewObjectOnMiniMap(miniSpot);
		Vector2 position = spot.position;
		// Snaps y to the middle of the spot's line. Example: y 2.3 becomes 2.5. The spot's icon is
		// placed once and never moved.
		position.y = Mathf.Floor(position.y) + 0.5f;
		miniUnit.anchoredPosition3D = position * mapScale;
		return miniUnit.GetComponent<UnityEngine.UI.Image>();
	}
	
	private RectTransform NewObjectOnMiniMap(GameObject prefab) {
		RectTransform miniUnit = null;
		if (prefab != null) {
			 miniUnit = Instantiate(prefab).GetComponent<RectTransform>();
			if (miniUnit != null) {
				miniUnit.SetParent(transform);
				// Rotation and scale are reset after parenting so the icon keeps the minimap's
				// orientation and size.
				miniUnit.localEulerAngles = Vector3.zero;
				miniUnit.localScale = Vector3.one;
			}
		}
		return miniUnit;
	}
	
	public void MiniUnitDie(RectTransform miniUnit) {
		Destroy(miniUnit.gameObject);
	}
	
	public void UpdateMiniUnit(RectTransform miniUnit, Transform unit) {
		if (miniUnit != null && unit != null) {
			// Uses the full 3D position, so z is scaled into the anchored depth as well.
			miniUnit.anchoredPosition3D = unit.position * mapScale;
		}
	}
}
