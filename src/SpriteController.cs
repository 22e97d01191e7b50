/*
 * Orients a sprite on Start, with a random spin and/or facing the camera, and depth-sorts its
 * renderers by world y so that lower objects draw in front. Awake records each renderer's base
 * sorting order, and the optional coroutine re-sorts only when y changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SpriteController : MonoBehaviour
{
	public bool faceToCamera = false;
	public bool randomRotation = false;
	public bool changeSortingOrderOnStart = false;
	public bool changeSortingOrderOnUpdate = false;
	public float offset = 0;
	public List<SpriteRenderer> spriteRenderers;
	/// <summary>
	/// Filled in Awake with one entry per renderer, in the same order as spriteRenderers, which
	/// keeps the two lists index-aligned.
	/// </summary>
	private List<int> originOrders;
	private Transform cachedTransform;
	
	private IEnumerator UpdateCoroutine()
	{
		// Starting from the sentinel y forces a re-sort on the first frame.
		float lastY = Helper.invalidPosition.y;
		
		while (true)
		{
			yield return null;
			if (lastY != cachedTransform.position.y)
			{
				lastY = cachedTransform.position.y;
				ChangeSortingOrder();
			}
		}
	}
	
	private void ChangeSortingOrder()
	{
		// Each 0.0002 units of y is one order step, and a lower y gives a higher order. Example:
		// with offset 0, y 0.5 adds -2500 and y 1.2 adds -6000, so the lower sprite draws on top.
		int offsetOrder = Mathf.RoundToInt((offset - cachedTransform.position.y) * 5000f);
		for (int i = 0; i < spriteRenderers.Count; i++)
		{
			spriteRenderers[i].sortingOrder = originOrders[i] + offsetOrder;
		}
	}
	
	private void Awake()
	{
		// The object's own renderer is added to the inspector list, which must already exist,
		// before the base orders are captured.
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer != null)
		{
			spriteRenderers.Add(spriteRenderer);
		}
		originOrders = new List<int>(spriteRenderers.Count);
		for (int i = 0; i < spriteRenderers.Count; i++)
		{
			originOrders.Add(spriteRenderers[i].sortingOrder);
		}
		cachedTransform = transform;
	}
	
	private void Start()
	{
		if (randomRotation)
		{
			transform.rotation = Helper.RandomRotation2D(faceToCamera);
		}
		else if (faceToCamera)
		{
			transform.rotation = Camera.main.transform.rotation;
		}
		
		if (changeSortingOrderOnStart)
		{
			ChangeSortingOrder();
		}
		
		if (changeSortingOrderOnUpdate)
		{
			StartCoroutine(UpdateCoroutine());
		}
	}
}
