using System;
using UnityEngine;

/// <summary>
/// The game's tuning numbers (DataLibrary.numberlibrary): prices, XP caps, energy, scrolling; and the small value
/// types the game uses for ranges, areas and colour pairs.
/// </summary>
public class NumberLibrary : ScriptableObject
{
	/// <summary>
	/// A range; Get() picks a random value in it.
	/// </summary>
	[Serializable]
	public class MinMax
	{
		public float min;
		public float max;

		public MinMax(float min, float max)
		{
			this.min = min;
			this.max = max;
		}

		public float Get()
		{
			return UnityEngine.Random.Range(min, max);
		}
	}

	/// <summary>
	/// A circle on the ground (y is ignored).
	/// </summary>
	[Serializable]
	public struct Radius
	{
		public Vector3 center;
		public float radius;

		public Radius(Vector3 center, float radius)
		{
			this.center = center;
			this.radius = radius;
		}
	}

	/// <summary>
	/// Colours that go together: A the background, B the foreground, C the text.
	/// </summary>
	[Serializable]
	public struct ColourPairing
	{
		public Color A;
		public Color B;
		public Color C;
	}

	public static class PlayerCharacterProperties
	{
		public static int HotbarSize()
		{
			return Get().hotbarSize;
		}
	}

	public int hotbarSize = 10;
	public float scrollspeed = 1f;
	public int[] xpCaps;
	public float priceOfHairColour;
	public float priceOfHairdo;
	public int basePlayerEnergy = 100;
	public int playerEnergyPerLevel;
	/// <summary>
	/// Max energy is multiplied by this when the player is up past midnight.
	/// </summary>
	public float overtiredEnergyMultiplier = 0.5f;

	public static NumberLibrary Get()
	{
		return DataLibrary.Get().numberlibrary;
	}

	/// <summary>
	/// 1 normally; below 1 once the player is up past midnight.
	/// </summary>
	public static float TimeSinceSleptMultiplier()
	{
		return SleeperBed.SleepWindow_LateNight() ? Get().overtiredEnergyMultiplier : 1f;
	}

	/// <summary>
	/// The player's max energy for their level; with overtired true it is reduced by TimeSinceSleptMultiplier.
	/// </summary>
	public static int PlayerEnergySize(bool overtired)
	{
		NumberLibrary lib = Get();
		float size = lib.basePlayerEnergy + lib.playerEnergyPerLevel * ManagerSingleton<InventoryManager>.I().PlayerLevel;
		if (overtired)
			size *= TimeSinceSleptMultiplier();
		return Mathf.RoundToInt(size);
	}

	/// <summary>
	/// A number for display: whole numbers without decimals; otherwise one decimal, or with allow_xx_halves a
	/// value rounded to the nearest half ("1.5").
	/// </summary>
	public static string PrettyFloat(float f, bool allow_xx_halves = false)
	{
		if (allow_xx_halves)
			f = Mathf.Round(f * 2f) / 2f;
		if (Mathf.Approximately(f, Mathf.Round(f)))
			return Mathf.RoundToInt(f).ToString();
		return f.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture);
	}
}
