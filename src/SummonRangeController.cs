/*
 * Holds the x limits for placing player and enemy units and slides this object toward the player
 * limit. Start gathers the GameController's spots, sorts them and computes both limits with
 * UpdateRange; UpdateRange is public and rescans spot occupants whenever it is called. Update then
 * eases this object's x toward the latest playerRange while the game is playing. A coroutine
 * mirrors the play state into the Animator, and IsInRange tests a position against these limits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SummonRangeController : MonoBehaviour
{
    public float speed = 10f;
    public float spotRangeOffset = 1f;
	public float castleRangeOffset = 5f;

    public float playerRange;
    public float enemyRange;
    
    private GameController gameController;
    
    private Animator anim;
    
    private List<Transform> spots;

    private Vector3 position;

    void Awake()
    {
        Helper.summonRangeController = this;

        anim = GetComponent<Animator>();
        spots = new List<Transform>();
    }

	void Start()
	{
        gameController = Helper.gameController;

        foreach (GameObject spot in gameController.spots)
        {
            spots.Add(spot.transform);
        }

        // UpdateRange relies on this fixed order, since which spot ends a run depends on the walk
        // order.
        spots.Sort(new TransformComparer(false));

        UpdateRange();

        // Starting at playerRange means Update has nothing to slide on the first frames.
        position = transform.position;
        position.x = playerRange;

        StartCoroutine(UpdateAnimator());
	}

    void Update()
    {
        if (gameController.IsPlaying())
        {
            // MoveTowards never overshoots: with speed 10 at 60 frames a second, x moves at most
            // about 0.17 per frame.
            position.x = Mathf.MoveTowards(position.x, playerRange, speed * Time.deltaTime);
            transform.position = position;
        }
    }

    private IEnumerator UpdateAnimator()
    {
        // Stops once anim compares equal to null; the bool is refreshed once a second rather than
        // every frame.
        while (anim != null)
        {
            anim.SetBool("IsPlaying", gameController.IsPlaying());
            yield return new WaitForSeconds(1f);
        }
    }
    
    public void UpdateRange()
    {
        // Falls back to the castle edge when no leading Player spot is found.
        playerRange = castleRangeOffset - gameController.castleDistanceFromCenter; 

        bool isPlayerRangeChecked = true;
        bool isEnemyRangeChecked = false;

        // playerRange follows each Player spot until the first Enemy or Neutral spot ends that
        // run. enemyRange is taken at the first spot of each run of Enemy spots, and a later
        // Player or Neutral spot clears the flag so the castle fallback applies. Example:
        // castleDistanceFromCenter 20 and castleRangeOffset 5, with spots at x -10 Player, -5
        // Player, 0 Neutral and 5 Enemy, give playerRange -4 and enemyRange 4. With no occupied
        // spots they stay -15 and 15.
        foreach (Transform spot in spots)
        {
            SpotOccupant occupant = spot.GetComponent<SpotController>().occupant;
            if (occupant == SpotOccupant.Player)
            {
                if (isPlayerRangeChecked)
                {
                    playerRange = spot.position.x + spotRangeOffset;
                }
                isEnemyRangeChecked = false;
            }
            else if (occupant == SpotOccupant.Enemy)
            {
                isPlayerRangeChecked = false;
                if (!isEnemyRangeChecked)
                {
                    isEnemyRangeChecked = true;
                    enemyRange = spot.position.x - spotRangeOffset;    
                }
            }
            else if (occupant == SpotOccupant.Neutral)
            {
                isPlayerRangeChecked = false;
                isEnemyRangeChecked = false;
            }
        } 
        if (!isEnemyRangeChecked)
        {
            enemyRange = gameController.castleDistanceFromCenter - castleRangeOffset;
        }
    }

    public bool IsInRange(GameObject prefab, Vector3 position)
    {
        bool isInRange = false;

        if (prefab != null)
        {
            if (prefab.CompareTag("Player"))
            {
                // anim is on this object, so this compares against its current sliding x, not
                // playerRange. A null prefab or any other tag gives false.
                isInRange = position.x <= anim.transform.position.x &&
                    position.x >= -gameController.castleDistanceFromCenter - 5f + Helper.XOffset(position.y);
            }
            else if (prefab.CompareTag("Enemy") || prefab.CompareTag("Boss"))
            {
                isInRange = enemyRange <= position.x;
            }
        }

        return isInRange;
    }
}
