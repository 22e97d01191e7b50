/*
 * Keeps a projectile parked off-screen until Launch resets it to its spawn point with a sound and
 * an effect; Update then moves it toward targetPosition, and on arrival hides it again and, for
 * the launcher shell, starts the castle skill coroutine.
 */
using UnityEngine;

public class ShellController : MonoBehaviour
{
  public bool isLauncher;
  public float speed = 10f;

  public Vector3 targetPosition;
  public Vector3 bornPosition;
  public GameObject launchEffect;

  private GameController gameController;
  private bool running;

  void Awake()
  {
      running = false;
      // Stores the spawn point before the shell is parked, so Launch can return it there.
      bornPosition = transform.localPosition;
      transform.position = Helper.invalidPosition;
  }

  void Start()
  {
    gameController = Helper.gameController;
  }

  void Update()
  {
    if (running)
    {
      if (Helper.IsCloseEnough(transform.localPosition, targetPosition, Helper.epsilon))
      {
        running = false;
        transform.position = Helper.invalidPosition;
        if (isLauncher)
        {
          StartCoroutine(gameController.CastleSkillEffect());
        }
      }
      else
      {
        // MoveTowards never overshoots: at speed 10 and a 0.02 s frame, each step is 0.2 units.
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPosition, speed * Time.deltaTime);
      }
    }
  }

  public void Launch()
  {
    MySampleSoundManager.Instance.PlaySE(SoundIndex.se06_battle_cannon);
    running = true;
    transform.localPosition = bornPosition;
    Instantiate(launchEffect, transform.position, Quaternion.identity);
  }
}
