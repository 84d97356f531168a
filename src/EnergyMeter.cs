using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// The player's energy: energyFill shows the energy left out of the full amount, staminaFill how much of it the
/// player can have today (less when overtired). A modular meter is one placed in a panel from a prefab, shown for a
/// while and then faded out.
/// </summary>
public class EnergyMeter : MonoBehaviour
{
	public UI_LinearMeter energyFill;
	public UI_LinearMeter staminaFill;
	public TMP_Text energyText;
	public float fadeTime = 0.3f;

	Coroutine display;

	public void Refresh(bool hardSet)
	{
		float full = NumberLibrary.PlayerEnergySize(false);
		float energy = ManagerSingleton<InventoryManager>.I().currentPlayerEnergy;
		if (hardSet)
		{
			energyFill.HardSet(energy, full);
		}
		else
		{
			energyFill.SetValues(energy, full);
		}
		if (energyText != null)
		{
			energyText.text = Mathf.CeilToInt(energy) + "/" + Mathf.RoundToInt(full);
		}
	}

	public void StaminaMeter(bool hardSet)
	{
		if (staminaFill == null)
		{
			return;
		}
		float full = NumberLibrary.PlayerEnergySize(false);
		float today = NumberLibrary.PlayerEnergySize(true);
		if (hardSet)
		{
			staminaFill.HardSet(today, full);
		}
		else
		{
			staminaFill.SetValues(today, full);
		}
	}

	/// <summary>
	/// The meter under parent, made from prefab the first time.
	/// </summary>
	public static EnergyMeter ModularInstance(Transform parent, GameObject prefab)
	{
		EnergyMeter meter = parent.GetComponentInChildren<EnergyMeter>(true);
		if (meter == null)
		{
			meter = Instantiate(prefab, parent).GetComponent<EnergyMeter>();
		}
		return meter;
	}

	CanvasGroup Group()
	{
		CanvasGroup group = GetComponent<CanvasGroup>();
		return group != null ? group : gameObject.AddComponent<CanvasGroup>();
	}

	/// <summary>
	/// Set to the player's energy, and hidden until shown.
	/// </summary>
	public void Modular_Init()
	{
		Refresh(true);
		StaminaMeter(true);
		Group().alpha = 0f;
	}

	/// <summary>
	/// Shows the meter (catching up to the player's energy) for duration seconds, or hides it.
	/// </summary>
	public void Modular_DoDisplay(bool show, float duration)
	{
		if (display != null)
		{
			StopCoroutine(display);
		}
		display = StartCoroutine(Display(show, duration));
	}

	IEnumerator Display(bool show, float duration)
	{
		CanvasGroup group = Group();
		if (show)
		{
			Refresh(false);
			StaminaMeter(false);
			yield return Fade(group, 1f);
			yield return new WaitForSecondsRealtime(duration);
		}
		yield return Fade(group, 0f);
		display = null;
	}

	IEnumerator Fade(CanvasGroup group, float to)
	{
		float from = group.alpha;
		for (float t = 0f; t < fadeTime; t += Time.unscaledDeltaTime)
		{
			group.alpha = Mathf.Lerp(from, to, t / fadeTime);
			yield return null;
		}
		group.alpha = to;
	}
}
