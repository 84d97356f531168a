using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen fade: a black cover over everything whose opacity (value: 0 clear, 1 black) fades over time, calling
/// the fade's completion handler once when it ends.
/// </summary>
public class FadeInFadeOut : ManagerSingleton<FadeInFadeOut>
{
	public enum fademode { circle }

	public delegate void CompleteDelegate();

	/// <summary>
	/// Called once, when the running fade ends; then cleared.
	/// </summary>
	public CompleteDelegate completeDelegate;

	public bool alreadyFading;
	public float value;
	public fademode mode;

	Image cover;
	Coroutine fading;

	protected override void Init()
	{
		GameObject canvas = new GameObject("FadeCanvas", typeof(RectTransform), typeof(Canvas));
		canvas.transform.SetParent(transform, false);
		canvas.GetComponent<Canvas>().sortingOrder = 1000;
		GameObject image = new GameObject("cover", typeof(RectTransform), typeof(Image));
		image.transform.SetParent(canvas.transform, false);
		cover = image.GetComponent<Image>();
		Draw();
	}

	void Draw()
	{
		if (cover != null)
		{
			cover.color = new Color(0f, 0f, 0f, value);
		}
	}

	public static bool SortaBlack()
	{
		return HasInstance && instance.value >= 0.5f;
	}

	public static bool TotallyBlack()
	{
		return HasInstance && instance.value >= 1f;
	}

	/// <summary>
	/// Sets the cover's opacity at once; stopFading also stops a fade under way (its handler is not called).
	/// </summary>
	public void SetValue(float v, bool stopFading = false)
	{
		if (stopFading)
		{
			StopFade();
		}
		value = Mathf.Clamp01(v);
		Draw();
	}

	void StopFade()
	{
		if (fading != null)
		{
			StopCoroutine(fading);
			fading = null;
		}
		alreadyFading = false;
	}

	/// <summary>
	/// Back on the main menu: no fade runs and no handler waits.
	/// </summary>
	public void ReturnedToMainMenu()
	{
		StopFade();
		completeDelegate = null;
	}

	/// <summary>
	/// Fades to black over time after delay (unscaled seconds), then calls onComplete.
	/// </summary>
	public void FadeToBlack(float time, float delay, fademode m, CompleteDelegate onComplete)
	{
		StopFade();
		completeDelegate = onComplete;
		fading = StartCoroutine(Fade(1f, time, delay, m));
	}

	/// <summary>
	/// Fades from black to clear over time after delay; run it as a coroutine. completeDelegate is called at the end.
	/// </summary>
	public IEnumerator BeginFadeToNotBlack(float time, float delay, fademode m)
	{
		StopFade();
		return Fade(0f, time, delay, m);
	}

	IEnumerator Fade(float to, float time, float delay, fademode m)
	{
		alreadyFading = true;
		mode = m;
		if (delay > 0f)
		{
			yield return new WaitForSecondsRealtime(delay);
		}
		float from = value;
		for (float t = 0f; t < time; t += Time.unscaledDeltaTime)
		{
			value = Mathf.Lerp(from, to, t / time);
			Draw();
			yield return null;
		}
		value = to;
		Draw();
		alreadyFading = false;
		fading = null;
		CompleteDelegate done = completeDelegate;
		completeDelegate = null;
		if (done != null)
		{
			done();
		}
	}
}
