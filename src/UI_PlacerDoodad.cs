using UnityEngine;

/// <summary>
/// The little panel beside a shop display while the player stocks it: it shows the player's energy when stocking
/// costs some.
/// </summary>
public class UI_PlacerDoodad : UI_Panel, IRecordInstance
{
	public static UI_PlacerDoodad instance;

	public EnergyMeter energyMeter;
	public float energyShowTime = 2f;

	public void RecordInstance()
	{
		instance = this;
	}

	void Awake()
	{
		energyMeter.Modular_Init();
	}

	public void ShowEnergy()
	{
		energyMeter.Modular_DoDisplay(true, energyShowTime);
	}
}
