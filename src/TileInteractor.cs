using TileStuff;
using UnityEngine;

/// <summary>
/// A tile in the world: it shows the tile (tilled soil, wet or dry, the crop as it grows, the weeds) and hands the
/// player's actions to the tile. Bare tiles take part only in farming mode.
/// </summary>
public class TileInteractor : MonoBehaviour, IInteractable, IProgressShow
{
	public TileData tile;

	GameObject look;

	/// <summary>
	/// Draws the tile anew from its state.
	/// </summary>
	public void Render()
	{
		if (look != null)
		{
			Destroy(look);
		}
		look = new GameObject("look");
		look.transform.SetParent(transform, false);
		FarmingLibrary lib = FarmingLibrary.Get();
		if (tile.status == TileStatus.farm)
		{
			TileObject_Farm farm = tile.FarmData();
			AddMesh(lib.tilledSoilMesh, farm.watered ? lib.wetSoilMaterial : lib.drySoilMaterial, 1f);
			CropData crop = farm.Crop();
			if (crop != null)
			{
				AddMesh(crop.StageMesh(farm.GetProgress()), null, 1f);
			}
		}
		if (tile.IsWeedy())
		{
			AddMesh(lib.weedsMesh, null, tile.IsSuperWeedy() ? 1.5f : 1f);
		}
	}

	void AddMesh(Mesh mesh, Material material, float scale)
	{
		if (mesh == null)
		{
			return;
		}
		GameObject go = material == null ? HelperMonkey.MakeMesh(mesh) : HelperMonkey.MakeMesh(mesh, material);
		go.transform.SetParent(look.transform, false);
		go.transform.localScale = Vector3.one * scale;
	}

	public bool CanBeInteractedWith()
	{
		if (ServiceSingleton<GameManager>.I().currentState != GameManager.GameState.normal)
		{
			return false;
		}
		return ManagerSingleton<InputController>.I().inPrecisionMode || tile.status == TileStatus.farm || tile.IsWeedy();
	}

	public void DetermineAction(PlayerInteraction i)
	{
		tile.DetermineAction(i);
	}

	public string[] FetchHeaders()
	{
		return tile.FetchHeaders();
	}

	public float GetProgress()
	{
		return tile.GetProgress();
	}
}
