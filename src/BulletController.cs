/*
 * Moves a projectile toward a point each frame. On arrival it spawns a hit effect and deals damage
 * to a spot, to a unit, or to the game controller when there is no target.
 */
using UnityEngine;

public class BulletController : MonoBehaviour 
{
	public GameObject hitEffect;

	public float speed = 5.0f;

	public Vector3 targetPosition;

	public Transform target;
	public Transform attacker;
	public float damage;

	private UnitController targetUnitController;

	private Vector3 offset = Vector3.zero;

	// Use this for initialization
	void Start ()
	{
		if(target != null)
		{
			// Stores the aim point's offset from the target, so a moving target is hit at the same
			// relative spot.
			offset = targetPosition - target.position;

			if(!target.CompareTag("Spot"))
			{
				targetUnitController = target.GetComponent<UnitController>();
			}
		}

		// Mirrors the sprite horizontally when the bullet flies left.
		if(targetPosition.x < transform.position.x)
		{
			Vector3 scale = transform.localScale;
			scale.x = -Mathf.Abs(scale.x);
			transform.localScale = scale;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(target != null)
		{
			targetPosition = target.position + offset;
		}

		// Removes the bullet without dealing damage if the targeted unit is already dying.
		if(targetUnitController != null && targetUnitController.dying)
		{
			Destroy(gameObject);
			return;
		}

		if(Helper.IsCloseEnough(transform.position, targetPosition, 0.1f))
		{
			if(hitEffect != null)
			{
				Instantiate(hitEffect, targetPosition, Quaternion.identity);

				if(target != null)
				{
					if(target.CompareTag("Spot"))
					{
						target.GetComponent<SpotController>().TakeDamage(damage, attacker);
					}
					else
					{
						targetUnitController.TakeDamage(damage);
					}
				}
				else
				{
					// With no target transform, the damage and the attacker go to the game
					// controller.
					Helper.gameController.TakeDamage(damage, attacker);
				}
			}
			Destroy(gameObject);
		}
		else
		{
			transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);
		}
	}
}
