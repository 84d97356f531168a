using System.Collections;
using UnityEngine;

namespace NewCancel
{
	/// <summary>
	/// A lively idle motion: the object rocks about z (zMultiplier degrees) and bobs up and down (ySpeed units per
	/// second at the peak), both scaled by an amplitude that TweenAmp can fade in or out.
	/// </summary>
	public class NewNewTest : MonoBehaviour
	{
		public float zMultiplier = 1f;
		public float ySpeed = 1f;
		public float frequency = 2f;
		public float amp = 1f;

		Vector3 basePosition;
		Quaternion baseRotation;
		float time;
		Coroutine ampTween;

		void Awake()
		{
			basePosition = transform.localPosition;
			baseRotation = transform.localRotation;
		}

		public void TweenAmp(float from, float to, float duration)
		{
			if (ampTween != null)
			{
				StopCoroutine(ampTween);
			}
			amp = from;
			ampTween = StartCoroutine(Tween(from, to, duration));
		}

		IEnumerator Tween(float from, float to, float duration)
		{
			for (float t = 0f; t < duration; t += Time.unscaledDeltaTime)
			{
				amp = Mathf.Lerp(from, to, t / duration);
				yield return null;
			}
			amp = to;
			ampTween = null;
		}

		void Update()
		{
			time += Time.unscaledDeltaTime;
			float wave = Mathf.Sin(time * frequency);
			transform.localRotation = baseRotation * Quaternion.Euler(0f, 0f, wave * zMultiplier * amp);
			// The bob's height is its speed over its frequency, so ySpeed is the fastest it moves.
			float height = frequency > 0f ? ySpeed / frequency : 0f;
			transform.localPosition = basePosition + Vector3.up * (Mathf.Cos(time * frequency) * height * amp);
		}
	}
}
