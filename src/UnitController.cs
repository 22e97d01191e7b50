/*
 * Drives one battle unit. Each frame while the game is playing, it either plays a spinning death
 * flight or, once its action time has come, retargets through the game controller. It then chooses
 * between attacking, chasing, returning home, or attacking the enemy castle. ReadyToAttack only
 * faces the target, stores it, starts the cooldown and fires the "Attack" animator trigger. The
 * public Attack method deals the hit when it is later called. Melee hits damage the target unit
 * directly, while ranged attacks spawn a BulletController that carries the damage. TakeDamage sets
 * the dying flag that other units read through IsAlive.
 */
using UnityEngine;

public class UnitController : MonoBehaviour {
    public UnitType unitType;
    public AttackType attackType;
    public int cost;
    public float MaxHP = 100f;
    public float attackPower = 30f;
    public float timeBetweenAttacks = 2f;
    public float attackRange = 1f;
    public float guardRange = 1f;
    public float moveSpeed = 1f;
    public float halfHeight = 1f;
    public Animator animator;
    public GameObject attackEffect;
    public int attackSoundIndex = -1;
    public int attackSoundIndexExtra1 = -1;
    public int attackSoundIndexExtra2 = -1;
    public int attackSoundIndexExtra3 = -1;
    public Vector3 attackEffectOffset;

    /// <summary>
    /// currentTarget is what the unit chases; attackingTarget is frozen by ReadyToAttack and is
    /// what Attack hits, so the two can differ. A null attackingTarget means hitting the castle
    /// through the game controller.
    /// </summary>
    public Transform currentTarget;
    public Transform attackingTarget;
    public float distance;
    public float HP;
    /// <summary>
    /// Time.time before which no new decision is made; ReadyToAttack pushes it forward by
    /// timeBetweenAttacks, so an attacking unit holds position until then.
    /// </summary>
    public float actionTime;
    public int id;
    public bool moving;
    public bool dying;
    
    private GameController gameController;
    /// <summary>
    /// finalPosition is the unit's home or march destination; finalTargetPosition lies 3 units
    /// beyond it toward the enemy and is used as a facing point and castle-hit effect point.
    /// </summary>
    private Vector3 finalPosition;
    private Vector3 finalTargetPosition;
    private Vector3 axis;
    private RectTransform miniUnit;
    private Transform cachedTransform;
    private Transform mainCameraTransform;
    private UnitController currentTargetUnitController;
    /// <summary>
    /// Remembers the last facing so localScale is rewritten only when the direction flips.
    /// </summary>
    private bool isPreviouslyFacingTowardsRed = true;
    private float limitDistance = 1f;

    void Awake()
    {
        cachedTransform = transform;
        mainCameraTransform = Camera.main.transform;
    }
    
	void Start()
    {
        currentTarget = null;
        attackingTarget = null;
        HP = MaxHP;
        actionTime = Time.time;
        id = cachedTransform.GetInstanceID();
        moving = false;
        dying = false;
        gameController = Helper.gameController;
        
        // Normal units march to a fixed x near the far castle: player units to
        // castleDistanceFromCenter minus a y-dependent offset, others to the mirrored negative
        // value. Example: distance 10 and offset 1 give x 9 or -9. Defense units keep their spawn
        // position as home.
        finalPosition = cachedTransform.position;
        if(unitType == UnitType.Normal)
        {
            float xOffset = Helper.XOffset(finalPosition.y);
            finalPosition.x = CompareTag("Player") ? gameController.castleDistanceFromCenter - xOffset :
                                                     xOffset - gameController.castleDistanceFromCenter;
        }
        finalTargetPosition = finalPosition + 3f * (CompareTag("Player") ? Vector3.right : Vector3.left);
        
        axis = Vector3.up;
        // Tilts the up axis in z by -tan(camera pitch + 90°) to get the death spin axis; a 30°
        // pitch gives tan(120°) ≈ -1.73, so z ≈ 1.73.
        axis.z = -Mathf.Tan(Mathf.Deg2Rad * (Camera.main.transform.eulerAngles.x + 90f));
        
        miniUnit = Helper.miniMapController.NewMiniUnit(cachedTransform);

        // A defense unit chases only targets within guardRange of its home position.
        limitDistance = guardRange;
    }
    
	void Update()
    {
        // Returns before anything else while the game is not playing, so the death flight and
        // minimap update freeze too.
        if(!gameController.IsPlaying())
        {
            return;
        }
        
        if(dying)
        {
            // The death spin turns 1080° per second about a point halfHeight above the pivot. It
            // then resets x and y rotation so only the z spin survives, and flies toward the
            // unit's own side and up the camera's up axis until Destroy removes it.
            cachedTransform.RotateAround(
                cachedTransform.position + cachedTransform.up * halfHeight, axis, 1080f * Time.deltaTime);
            cachedTransform.rotation =
                Quaternion.Euler(mainCameraTransform.eulerAngles.x, 0f, cachedTransform.eulerAngles.z);
            cachedTransform.position += (13f * (CompareTag("Player") ? Vector3.left : Vector3.right) +
                                         7f * mainCameraTransform.up) * Time.deltaTime;
            return;
        }
        
        // Only MoveTo sets moving to true, so during cooldown frames the animator sees a standing
        // unit.
        moving = false;
        
        if(Time.time >= actionTime)
        {
            bool alive = IsAlive(currentTarget, currentTargetUnitController);
            // Retargets when the target is gone or dying, or lies outside both ranges. Because of
            // short-circuiting, distance is measured here only for a living target; otherwise it
            // is recomputed after GetTarget.
            if(!alive || ((distance = Helper.DistanceBetween(cachedTransform, currentTarget)) > attackRange &&
                          distance > guardRange))
            {
                currentTarget = gameController.GetTarget(id);
                currentTargetUnitController =
                    (currentTarget == null ? null : currentTarget.GetComponent<UnitController>());
                distance = Helper.DistanceBetween(cachedTransform, currentTarget);
                alive = IsAlive(currentTarget, currentTargetUnitController);
            }
            
            // Priority: attack when in range; else chase within guard range, which for Defense
            // units also requires the target to lie within limitDistance of home in 2D; else
            // Defense units walk home; else a Normal unit at home attacks the castle.
            if(distance <= attackRange && alive)
            {
                ReadyToAttack(currentTarget);
            }
            else if((distance <= guardRange && alive && (unitType == UnitType.Normal ||
                     Vector2.Distance(currentTarget.position, finalPosition) < limitDistance)))
            {
                MoveTo(currentTarget.position);
            }
            else if(unitType == UnitType.Defense)
            {
                MoveTo(finalPosition);
            }
            else if(unitType == UnitType.Normal)
            {
                // At home means within half the attack range in x; with attackRange 1 that is 0.5
                // units of finalPosition.x.
                if(Mathf.Abs(finalPosition.x - cachedTransform.position.x) <= attackRange / 2f)
                {
                    ReadyToAttack();
                }
                else
                {
                    MoveTo(finalPosition);
                }
            }
        }
        Animate();
        Helper.miniMapController.UpdateMiniUnit(miniUnit, cachedTransform);
    }
    
    private bool IsAlive(Transform unit, UnitController unitController)
    {
        // A transform without a UnitController, such as a spot, counts as alive for as long as it
        // exists.
        return ((unit != null) && ((unitController == null) || !unitController.dying));
    }
    
    private void FaceTo(Vector3 position)
    {
        Vector3 localScale = cachedTransform.localScale;
        // An x difference at or below Epsilon leaves facing unchanged; otherwise a positive
        // localScale.x faces toward larger x.
        if(Mathf.Abs(position.x - cachedTransform.position.x) > Mathf.Epsilon)
        {
            bool facingTowardsRed = cachedTransform.position.x < position.x;
            if(isPreviouslyFacingTowardsRed != facingTowardsRed)
            {
                localScale.x = Mathf.Abs(localScale.x) * (facingTowardsRed ? 1f : -1f);
                isPreviouslyFacingTowardsRed = facingTowardsRed;
                cachedTransform.localScale = localScale;
            }
        }
    }
    
    private void MoveTo(Vector3 position)
    {
        if(unitType == UnitType.Normal)
        {
            // Normal units keep their own y and so only travel along x within their line; z is
            // always forced to 0.
            position.y = cachedTransform.position.y;
        }
        position.z = 0f;
        // Once within Helper.epsilon the unit counts as arrived and turns to face
        // finalTargetPosition instead of the point it reached.
        moving = !Helper.IsCloseEnough(cachedTransform.position, position, Helper.epsilon);
        FaceTo(moving ? position : finalTargetPosition);
        if(cachedTransform.position != position)
        {
            // MoveTowards caps each step at moveSpeed times deltaTime and never overshoots the
            // destination.
            cachedTransform.position = Vector3.MoveTowards(cachedTransform.position, position, moveSpeed * Time.deltaTime);
        }
    }
    
    private void AttackEffect(Vector3 position)
    {   
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(attackSoundIndex);
        if(attackEffect != null)
        {
            // The impact point is jittered by ±0.25 in x and raised by 0.5 to 1.5 in y.
            position.x += Random.Range(-0.25f, 0.25f);
            position.y += Random.Range(0.5f, 1.5f);
            if(attackType == AttackType.Melee)
            {
                Instantiate(attackEffect, position, Quaternion.identity);
            }
            else if(attackType == AttackType.Range)
            {
                Vector3 startPosition = cachedTransform.position;
                // The muzzle offset's x is mirrored by the sign of localScale.x, so it follows the
                // facing set by FaceTo.
                startPosition.x += attackEffectOffset.x * (cachedTransform.localScale.x > 0f ? 1f : -1f);
                startPosition.y += attackEffectOffset.y;
                BulletController controller = (Instantiate(attackEffect, startPosition, Quaternion.identity) as GameObject)
                    .GetComponent<BulletController>();
                // Ranged damage is handed to the bullet rather than dealt in Attack.
                controller.targetPosition = position;
                controller.target = attackingTarget;
                controller.attacker = cachedTransform;
                controller.damage = attackPower;
            }
        }
    }
    
    private void Animate()
    {
        if(animator != null)
        {
            animator.SetBool("IsMoving", moving);
        }
    }
    
    private void ReadyToAttack(Transform target = null)
    {
        FaceTo(target == null ? finalTargetPosition : target.position);
        attackingTarget = target;
        actionTime = Time.time + timeBetweenAttacks;
        animator.SetTrigger("Attack");
    }
    
    public void Attack()
    {
        // A unit that started dying before its attack resolves deals no damage.
        if(dying)
        {
            return;
        }
        if(attackingTarget == null)
        {
            AttackEffect(finalTargetPosition);
            gameController.TakeDamage(attackPower, cachedTransform);
            return;
        }

        if(attackingTarget.CompareTag("Spot"))
        {
            AttackEffect(attackingTarget.position);
            SpotController spotController = attackingTarget.GetComponent<SpotController>();
            // A spot already held by this unit's side is not damaged; clearing currentTarget
            // forces a retarget at the next decision.
            if(spotController.occupant != Helper.Tag2SpotOccupant(tag))
            {
                spotController.TakeDamage(attackPower, cachedTransform);
            }
            else
            {
                currentTarget = null;
            }
        }
        else
        {
            UnitController unitController = attackingTarget.GetComponent<UnitController>();
            if(!unitController.dying)
            {
                AttackEffect(attackingTarget.position);
                // Only melee units deal damage here; ranged units have already spawned a bullet
                // carrying attackPower.
                if(attackType == AttackType.Melee)
                {
                    attackingTarget.GetComponent<UnitController>().TakeDamage(attackPower);
                }
            }
        }
    }

    public void TakeDamage(float damage)
    {
        // HP is clamped to 0..MaxHP, so negative damage heals up to MaxHP; HP 20 hit by 30 becomes
        // 0 and the unit dies.
        HP = Mathf.Clamp(HP - damage, 0f, MaxHP);

        if(HP < Mathf.Epsilon)
        {
            gameController.UnitDie(cachedTransform);
            // The five-second delay leaves time for the death flight played in Update.
            Destroy(gameObject, 5f);
            dying = true;
            Helper.miniMapController.MiniUnitDie(miniUnit);
            if(CompareTag("Boss"))
            {
                SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se05_battle_boss_dead);
                gameController.bossDead = true;
            }
            else
            {
                SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se05_battle_dead);
            }
        }
        else
        {
            SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se06_battle_damage);
        }
    }
}
