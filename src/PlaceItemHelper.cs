using TileStuff;
using UnityEngine;

/// <summary>
/// Decorating in the house or the shop. The player walks about with a cursor held before them. In select mode the
/// piece nearest the cursor is the candidate: the first button picks it up to move it, the second puts it back in
/// the furniture inventory. In place mode (a piece from the furniture inventory) and move mode the piece follows
/// the cursor on the tile grid and the first button sets it down; the third turns it (InputController). Cancel
/// lets go of the held piece, and in select mode ends decorating. The helper exists only while decorating.
/// </summary>
public class PlaceItemHelper : ManagerSingleton<PlaceItemHelper>
{
	public enum EditMode
	{
		place,
		move,
		select
	}

	public EditMode mode = EditMode.select;
	public Transform unSnappedCursor;
	public Transform selectionCandidate;
	public float cursorDistance = 1.5f;

	public static TextObject youCantUseThatHere;
	public static TextObject youCantPlaceThatHere;
	public static TextObject cantEditWhileOpen;
	public static TextObject fixUpFirst;
	public static TextObject emptyItFirst;

	PlaceableItem heldItem;
	InventoryCell sourceCell;
	TileObject_Furniture moving;
	Vector3 movedFrom;
	int movedFromRot;
	TileObject_Furniture candidate;
	GameObject ghost;
	int modeFrame = -1;

	public static void LocalizeStrings()
	{
		youCantUseThatHere = TextObject.Create("UI_PlaceItemHelper/youCantUseThatHere", "You can't use that here!");
		youCantPlaceThatHere = TextObject.Create("UI_PlaceItemHelper/youCantPlaceThatHere", "You can't place that here!");
		cantEditWhileOpen = TextObject.Create("UI_PlaceItemHelper/cantEditWhileOpen", "You can't decorate while the shop is open!");
		fixUpFirst = TextObject.Create("UI_PlaceItemHelper/fixUpFirst", "I should fix this place up before I decorate it!");
		emptyItFirst = TextObject.Create("UI_PlaceItemHelper/emptyItFirst", "I should empty it first!");
	}

	/// <summary>
	/// The precision button in the house or the shop starts decorating, where it is allowed.
	/// </summary>
	public static void TryEdit()
	{
		GameManager gm = ServiceSingleton<GameManager>.I();
		SceneTag scene = gm.WhatSceneAreWeIn();
		if (scene != SceneTag.playerHouse && scene != SceneTag.playerShop)
		{
			return;
		}
		if (!gm.InNormalState() || HasInstance)
		{
			return;
		}
		if (!SystemToggle.CanDecorate())
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(fixUpFirst.ToString());
			return;
		}
		if (!ManagerSingleton<PlayerShopManager>.I().shopActuallyClosed)
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(cantEditWhileOpen.ToString());
			return;
		}
		ManagerSingleton<UIManager>.I().GetPanel<UI_DecorModeTooltips>();
		I().EnterSelectMode();
	}

	public static void ItemRotated()
	{
		if (HasInstance)
		{
			instance.PlaceGhost();
		}
	}

	public bool ItemIsSelected()
	{
		return mode == EditMode.place || mode == EditMode.move;
	}

	public void EnterSelectMode()
	{
		Begin();
		mode = EditMode.select;
		heldItem = null;
		sourceCell = null;
		moving = null;
		DestroyGhost();
	}

	/// <summary>
	/// Holds one piece of the cell's furniture, to be set down; the cell gives it up once it is placed.
	/// </summary>
	public void EnterPlacementMode(InventoryCell cell)
	{
		Begin();
		PlaceableItem placeable = cell.IsEmpty() ? null : cell.template as PlaceableItem;
		if (placeable == null)
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(youCantPlaceThatHere.ToString());
			EnterSelectMode();
			return;
		}
		mode = EditMode.place;
		heldItem = placeable;
		sourceCell = cell;
		MakeGhost();
	}

	void Begin()
	{
		modeFrame = Time.frameCount;
		GameManager gm = ServiceSingleton<GameManager>.I();
		if (gm.currentState != GameManager.GameState.furniturePlacement)
		{
			gm.TransitionState(GameManager.GameState.furniturePlacement);
		}
		ManagerSingleton<UIManager>.I().GetPanel<UI_FurniturePlacementMode>();
		if (unSnappedCursor == null)
		{
			unSnappedCursor = new GameObject("DecorCursor").transform;
			unSnappedCursor.SetParent(Player.HasInstance ? Player.instance.transform : transform, false);
			unSnappedCursor.localPosition = Vector3.forward * cursorDistance;
		}
	}

	int Rotation()
	{
		return ManagerSingleton<WorldItemManager>.I().nextPlacedItemRotation;
	}

	/// <summary>
	/// The centre the held piece would stand at for a point: its footprint snapped to the half-tile grid (a whole
	/// tile when nothing is held).
	/// </summary>
	public Vector3 SnappedPosition(Vector3 p)
	{
		Vector3 size = heldItem == null ? Vector3.one : ManagerSingleton<TileManager>.I().FootprintSize(heldItem, Rotation());
		float x = Mathf.Round((p.x - size.x * 0.5f) * 2f) * 0.5f + size.x * 0.5f;
		float z = Mathf.Round((p.z - size.z * 0.5f) * 2f) * 0.5f + size.z * 0.5f;
		return new Vector3(x, p.y, z);
	}

	void Update()
	{
		// Not decorating yet (made by a look-up, before a mode was entered), or the press that picked the mode.
		if (unSnappedCursor == null || Time.frameCount == modeFrame)
		{
			return;
		}
		InputController input;
		Rewired.Player player;
		InputController.GetInputObjects(out input, out player);
		// Decorating takes the controls from normal play (InputController.CheckGameState), so the walk is steered here.
		if (Player.HasInstance && Camera.main != null)
		{
			Vector3 walk = Camera.main.transform.right * player.GetAxis("Horizontal Movement") + Camera.main.transform.forward * player.GetAxis("Vertical Movement");
			walk.y = 0f;
			Player.instance.SetVelocity(Vector3.ClampMagnitude(walk, 1f), false);
		}
		if (mode == EditMode.select)
		{
			FindCandidate();
			if (candidate != null && input.ContextBtn1(player))
			{
				PickUpToMove(candidate);
			}
			else if (candidate != null && input.ContextBtn2(player))
			{
				PutAway(candidate);
			}
			else if (input.CancelBtn(player))
			{
				Exit();
			}
			return;
		}
		PlaceGhost();
		if (input.ContextBtn1(player))
		{
			SetDown();
		}
		else if (input.CancelBtn(player))
		{
			LetGo();
		}
	}

	/// <summary>
	/// The placed piece of this scene nearest the cursor, if the cursor is over it.
	/// </summary>
	void FindCandidate()
	{
		candidate = null;
		selectionCandidate = null;
		TileManager tm = ManagerSingleton<TileManager>.I();
		SceneTag scene = ServiceSingleton<GameManager>.I().WhatSceneAreWeIn();
		float best = float.MaxValue;
		foreach (TileObject_Furniture f in tm.furniture)
		{
			if (f.scene != scene || f.interactor == null)
			{
				continue;
			}
			Vector3 size = tm.FootprintSize(f.item, f.rot);
			float d = HelperMonkey.FlattenedDistance(f.position, unSnappedCursor.position);
			if (d < Mathf.Max(size.x, size.z) * 0.5f + 0.25f && d < best)
			{
				best = d;
				candidate = f;
			}
		}
		if (candidate != null)
		{
			selectionCandidate = candidate.interactor.transform;
		}
	}

	void PickUpToMove(TileObject_Furniture f)
	{
		ManagerSingleton<TileManager>.I().RemoveFurniture(f);
		moving = f;
		movedFrom = f.position;
		movedFromRot = f.rot;
		heldItem = f.item;
		ManagerSingleton<WorldItemManager>.I().nextPlacedItemRotation = f.rot;
		mode = EditMode.move;
		candidate = null;
		selectionCandidate = null;
		MakeGhost();
	}

	/// <summary>
	/// Back into the furniture inventory, unless it still holds things or ooblets.
	/// </summary>
	void PutAway(TileObject_Furniture f)
	{
		if (f.HasContents() || !f.NoOobletsAssigned())
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(emptyItFirst.ToString());
			return;
		}
		ManagerSingleton<TileManager>.I().RemoveFurniture(f);
		ManagerSingleton<InventoryManager>.I().SendToFurnitureInventory(f.item, 1);
		candidate = null;
		selectionCandidate = null;
	}

	void SetDown()
	{
		TileManager tm = ManagerSingleton<TileManager>.I();
		Vector3 centre = SnappedPosition(unSnappedCursor.position);
		if (mode == EditMode.place)
		{
			SceneTag scene = ServiceSingleton<GameManager>.I().WhatSceneAreWeIn();
			if (tm.TryToSpawnItemAt(scene, centre, heldItem, Rotation()) == null)
			{
				ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(youCantPlaceThatHere.ToString());
				return;
			}
			sourceCell.ConsumeOne();
		}
		else if (!tm.PlaceFurniture(moving, centre, Rotation()))
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(youCantPlaceThatHere.ToString());
			return;
		}
		ServiceSingleton<AudioManager>.I().Play2D(AudioLibrary.Get().woosh);
		EnterSelectMode();
	}

	/// <summary>
	/// A piece being moved goes back where it stood; one from the inventory stays there.
	/// </summary>
	void LetGo()
	{
		if (mode == EditMode.move)
		{
			ManagerSingleton<TileManager>.I().PlaceFurniture(moving, movedFrom, movedFromRot);
		}
		EnterSelectMode();
	}

	/// <summary>
	/// Decorating ends: back to normal play, and the helper goes.
	/// </summary>
	void Exit()
	{
		DestroyGhost();
		if (unSnappedCursor != null)
		{
			Destroy(unSnappedCursor.gameObject);
		}
		ServiceSingleton<GameManager>.I().GoToNormalState();
		UI_DecorModeTooltips.Close();
		UI_FurniturePlacementMode.CloseLatest();
		Destroy(gameObject);
	}

	void MakeGhost()
	{
		DestroyGhost();
		ghost = HelperMonkey.MakeMesh(heldItem.mesh != null ? heldItem.mesh : heldItem.GetUIMesh());
		ghost.transform.localScale = Vector3.one * heldItem.placeable_scaleMultiplier;
		PlaceGhost();
	}

	void PlaceGhost()
	{
		if (ghost == null)
		{
			return;
		}
		ghost.transform.position = SnappedPosition(unSnappedCursor.position);
		ghost.transform.rotation = Quaternion.Euler(0f, Rotation() * 90, 0f);
	}

	void DestroyGhost()
	{
		if (ghost != null)
		{
			Destroy(ghost);
		}
		ghost = null;
	}
}
