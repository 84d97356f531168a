using UnityEngine;

/// <summary>
/// The farming data: how each crop grows, and the looks of weeds and tilled soil.
/// </summary>
public class FarmingLibrary : ScriptableObject
{
	public CropData[] crops = new CropData[0];
	public Mesh weedsMesh;
	public Mesh tilledSoilMesh;
	public Material drySoilMaterial;
	public Material wetSoilMaterial;

	public static FarmingLibrary Get()
	{
		return DataLibrary.Get().farmingLibrary;
	}

	/// <summary>
	/// The crop a seed grows into; null when the library has none for it.
	/// </summary>
	public CropData GetCropForSeed(SeedItem seed)
	{
		for (int i = 0; i < crops.Length; i++)
		{
			if (crops[i] != null && crops[i].cropTag == seed.associatedCrop)
			{
				return crops[i];
			}
		}
		return null;
	}
}
