/*
 * Each enable restarts the fade from the sprite's current alpha, and each frame scales that alpha
 * linearly toward zero, destroying the object once it reaches zero.
 */
using UnityEngine;

/// <summary>
/// 有効にされると (TouchEffectController.End)、スプライトを fadeTime 秒で透明にしてから GameObject を破棄する。
/// ポーズ中も消えるように、時間は timeScale に関係なく進む。
/// </summary>
public class FadeController : MonoBehaviour
{
	public float fadeTime = 0.3f;

	private SpriteRenderer spriteRenderer;
	private float startAlpha;
	private float timer;

	void OnEnable()
	{
		spriteRenderer = GetComponentInChildren<SpriteRenderer>();
		// Without a sprite renderer nothing is drawn, but the object is still destroyed after
		// fadeTime.
		startAlpha = spriteRenderer != null ? spriteRenderer.color.a : 1f;
		timer = 0f;
	}

	void Update()
	{
		timer += Time.unscaledDeltaTime;
		// For example, fadeTime 0.3 and timer 0.15 give rate 0.5; a fadeTime of zero or less gives
		// rate 0, so the object goes on the first Update.
		float rate = fadeTime > 0f ? Mathf.Clamp01(1f - timer / fadeTime) : 0f;
		if (spriteRenderer != null)
		{
			Color color = spriteRenderer.color;
			color.a = startAlpha * rate;
			spriteRenderer.color = color;
		}
		if (rate <= 0f)
		{
			enabled = false;
			Destroy(gameObject);
		}
	}
}
