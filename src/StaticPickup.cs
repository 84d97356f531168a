/*
 * Places a collectable object in the world from a saved region record and handles the player
 * gathering it. The static Spawn works out position and rotation, using a growth hook when useHook
 * is set, and creates a GameObject. The private Spawn then picks a mesh by pickup type, adds
 * sparkles to precious or rare items and registers an Interactable that routes interactions back
 * to this component. DetermineAction attaches completion or tap callbacks to the PlayerInteraction
 * according to the pickup type; branches and rocks take three taps, and the final tap drops five
 * items. ConsumeItem removes the record from the current region's log and destroys the object.
 */
using System;
using System.Collections;
using UnityEngine;

public class StaticPickup : MonoBehaviour, IInteractable, IRepeatActionHelper {
	/// <summary>
	/// Assigned in the private Spawn and never serialized by Unity. GetMesh for justItem, Item and
	/// DetermineAction all read it, so Spawn must run before any of them.
	/// </summary>
	[NonSerialized]
	private RegionLog.StaticPickupData pickupData;
	
	/// <summary>
	/// Holds the first child, the mesh object, once ShakeyJakey_R fetches it. That coroutine can
	/// reparent it to the player's hand, which is why ConsumeItem destroys it separately.
	/// </summary>
	private Transform branch;
	
	/// <summary>
	/// Repeat-tap state required by IRepeatActionHelper. The SetupAction methods set tapRequirement
	/// to 3 through the interaction's repeat action helper, and RepeatActionLerpHelper.Lerp reads
	/// this object every frame.
	/// </summary>
	public int timesTapped { get; set; }
	
	public int tapRequirement { get; set; }
	
	public float lastTap { get; set; }

	public float timesTapped_lerp { get; set; }

	public bool CanBeInteractedWith() {
		return true;
	}

	public string[] FetchHeaders() {
		return new string[0];
	}
	public void Display() {
		GetComponent<MeshRenderer>().enabled = true;
	}
	/// <summary>
	/// With useHook, the stored pos and rot are ignored. The pickup sits on si.growthHooks[p.hook]
	/// with a random whole-degree yaw; the integer Random.Range returns 0 to 359 because its upper
	/// bound is exclusive. A hook whose newType is mamooniaCactus always gets the fixed yaw of
	/// -146.787 instead.
	/// </summary>
	public static void Spawn(RegionLog.StaticPickupData p, SceneInfo si) {
		Vector3 pos = p.pos;
		Quaternion rot = Quaternion.Euler(p.rot);
		if (p.useHook) {
			pos = si.growthHooks[p.hook].position;
			rot = Quaternion.Euler(new Vector3(0f, (float)UnityEngine.Random.Range(0, 360), 0f));
			if (si.growthHooks[p.hook].newType == SceneDataLibrary.GrowthPreset.mamooniaCactus)
			{
				rot = Quaternion.Euler(new Vector3(0f, -146.787f, 0f));
			}
		}
		GameObject pickupObject = new GameObject("StaticPickup");
		StaticPickup staticPickup = pickupObject.AddComponent<StaticPickup>();
		p.DebugSet(staticPickup);
		staticPickup.Spawn(p, pos, rot);
	}
	/// <summary>
	/// Adds a sparkle sound and a sparkle prefab as children of go. When item is null, the point
	/// light stays on; only the one item whose referenceUUID matches the literal has its sparkle
	/// light disabled.
	/// </summary>
	public static void SparkleItem(GameObject go, OobletsItem item)
	{
		bool noPointLight = false;
		if (item != null && item.referenceUUID == "37591f8f8ce3ee0478be7184ce2ffc26")
		{
			noPointLight = true;
		}
		// The sound is created unparented, moved to go, and then parented, so it follows go from
		// then on.
		GameObject sound = UnityEngine.Object.Instantiate(AudioLibrary.Get().sparkleSound);
		GameObject sparkles = UnityEngine.Object.Instantiate(DataLibrary.Get().sparklePrefab, go.transform);
		StaticPickup.DisablePointLightIfApplicable(noPointLight, sparkles);
		sound.transform.position = go.transform.position;
		sound.transform.parent = go.transform;
	}
	/// <summary>
	/// pickupData must be assigned before GetMesh, because the justItem case reads pickupData.item.
	/// The mesh object is parented with worldPositionStays set to false, so it sits at the pickup's
	/// own position and rotation.
	/// </summary>
	private void Spawn(RegionLog.StaticPickupData p, Vector3 pos, Quaternion rot)
	{
		base.transform.position = pos;
		base.transform.rotation = rot;
		bool doSparkle = false;
		pickupData = p;
		Mesh mesh = GetMesh(pickupData.pickupType);
		// Only loose items tagged preciousOrRare sparkle; branches, rocks and trash never do.
		if (p.pickupType == RegionLog.StaticPickupData.PickupType.justItem && p.item.IsTaggedAs(ItemTag.preciousOrRare))
		{
			doSparkle = true;
		}
		GameObject meshObject = HelperMonkey.MakeMesh(mesh, null);
		meshObject.transform.SetParent(base.transform, false);
		// If SetSize throws, the error is logged and setup goes on, so the pickup still gets its
		// Interactable.
		try{
			p.SetSize(meshObject.GetComponent<MeshRenderer>());
		}
		catch
		{
			Debug.LogError("could not set size of p");
		}
		if (doSparkle)
		{
			StaticPickup.SparkleItem(meshObject, pickupData.item);
		}
		// The Interactable is added last and points back at this component, so player interactions
		// reach DetermineAction.
		Interactable interactable = base.gameObject.AddComponent<Interactable>();
		interactable.interactor = this;
		interactable.Init();
		base.gameObject.layer = 0;
	}
	private static void DisablePointLightIfApplicable(bool noPointLight, GameObject sparkles)
	{
		if (noPointLight)
		{
			Light pointLight = sparkles.GetComponentInChildren<Light>();
			if (pointLight != null)
			{
				pointLight.enabled = false;
			}
		}
	}
	/// <summary>
	/// Every tap renders the rock prop, spawns a dust puff half a unit above tr and plays the
	/// repeat-action sound. Only the final tap plays rockB; earlier taps play rockA.
	/// </summary>
	public static void SmashRockSoundAndEffects(bool finalTap, Transform tr)
	{
		PropJoint.Get().RenderThis(GraphicsLibrary.Get().rock, GraphicsLibrary.Get().rockTime, GraphicsLibrary.Get().rockScale, true);
		UnityEngine.Object.Instantiate<GameObject>(GraphicsLibrary.Get().groundPuff_forRock, tr.position + Vector3.up * 0.5f, Quaternion.identity);
		ServiceSingleton<AudioManager>.I().PlaySequence(AudioLibrary.Get().repeatActionSound);
		if (finalTap)
		{
			ServiceSingleton<AudioManager>.I().PlaySequence(AudioLibrary.Get().rockB);
			return;
		}
		ServiceSingleton<AudioManager>.I().PlaySequence(AudioLibrary.Get().rockA);
	}
	/// <summary>
	/// Same pattern as the rock version, except the puff appears at tr itself and there is no prop
	/// render. snapBranchB plays on the final tap and snapBranchA on the others.
	/// </summary>
	internal static void SnapBranchSoundAndEffects(bool finalTap, Transform tr)
	{
		UnityEngine.Object.Instantiate<GameObject>(GraphicsLibrary.Get().groundPuff_forRock, tr.position, Quaternion.identity);
		ServiceSingleton<AudioManager>.I().PlaySequence(AudioLibrary.Get().repeatActionSound);
		if (finalTap)
		{
			ServiceSingleton<AudioManager>.I().PlaySequence(AudioLibrary.Get().snapBranchB);
			return;
		}
		ServiceSingleton<AudioManager>.I().PlaySequence(AudioLibrary.Get().snapBranchA);
	}
	/// <summary>
	/// Branch, rock and default types pick a random entry from their library arrays. Since the
	/// integer Random.Range excludes its maximum, the index is always in range as long as the array
	/// is not empty. Trash and any unlisted type use trashMeshes.
	/// </summary>
	public Mesh GetMesh(RegionLog.StaticPickupData.PickupType pickUpType)
	{
		switch (pickUpType)
		{
		case RegionLog.StaticPickupData.PickupType.fallenBranch:
			return ItemLibrary.Get().fallenTreeBranches[UnityEngine.Random.Range(0, ItemLibrary.Get().fallenTreeBranches.Length)];
		case RegionLog.StaticPickupData.PickupType.nurnyRock:
			return ItemLibrary.Get().rocks[UnityEngine.Random.Range(0, ItemLibrary.Get().rocks.Length)].mesh;
		case RegionLog.StaticPickupData.PickupType.justItem:
			return pickupData.item.GetWildMesh();
		default:
			return ItemLibrary.Get().trashMeshes[UnityEngine.Random.Range(0, ItemLibrary.Get().trashMeshes.Length)];
		}
	}
	public void Update()
	{
		RepeatActionLerpHelper.Lerp(this);
	}
	/// <summary>
	/// Nothing is bound when the pickupStuff toggle is off or the button is not 0. For a loose
	/// item, the harvest animation, 0.4 s delay and energy cost are set only if the inventory can
	/// accept one of the item; otherwise completion just shows the inventory-full thought.
	/// </summary>
	public void DetermineAction(PlayerInteraction i)
	{
		if (!SystemToggle.Get().pickupStuff)
		{
			return;
		}
		if (i.btnPress == 0)
		{
			switch (pickupData.pickupType)
			{
			case RegionLog.StaticPickupData.PickupType.justItem:
				if (InventoryManager.PlayerInv().CanAcceptItem(Item(), 1))
				{
					i.animationTag = "plant";
					i.completeAction += ConsumeItemByPlayer;
					i.SetDelay(0.4f);
					i.energyCost = JobLibrary.Get().energyCost_harvest;
					return;
				}
				i.completeAction += CantGet;
				return;
			case RegionLog.StaticPickupData.PickupType.fallenBranch:
				i.completeAction += GivePlanklets;
				i.tapAction += GivePlanklets_Tap;
				StaticPickup.SetupAction_Branch(i);
				return;
			case RegionLog.StaticPickupData.PickupType.nurnyRock:
				i.completeAction += GiveRocks;
				i.tapAction += GiveNurnies_Tap;
				StaticPickup.SetupAction_Rock(i, true);
				return;
			case RegionLog.StaticPickupData.PickupType.trash:
				this.DetermineAction_Trash(i);
				return;
			default:
				return;
			}
		}
	}
	/// <summary>
	/// Reports true once the interaction has completed or the hold was cancelled.
	/// </summary>
	private bool NoInteraction(PlayerInteraction i)
	{
		if (i.interactionComplete)
		{
			return true;
		}
		if (i.holdWasCancelled)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Puts the mesh back under this pickup with a zero local position and rotation.
	/// </summary>
	private void CancelShake()
	{
		this.branch.parent = base.transform;
		this.branch.localEulerAngles = Vector3.zero;
		this.branch.localPosition = Vector3.zero;
	}
	/// <summary>
	/// After a 1.2 s wait, the mesh moves into the player's hand only if the interaction is still
	/// in progress. It stays there until completion or cancellation, then returns. If the
	/// interaction ends during the wait, the mesh is simply reset.
	/// </summary>
	private IEnumerator ShakeyJakey_R(PlayerInteraction i)
	{
		if (this.branch == null)
		{
			this.branch = base.transform.GetChild(0);
		}
		yield return new WaitForSeconds(1.2f);
		if (this.NoInteraction(i))
		{
			this.CancelShake();
			yield break;
		}
		this.branch.parent = Player.instance.hand;
		this.branch.localPosition = Vector3.zero;
		this.branch.localEulerAngles = Vector3.zero;
		while (!i.interactionComplete && !i.holdWasCancelled)
		{
			yield return null;
		}
		this.CancelShake();
		yield break;
	}
	public void TestA(PlayerInteraction i)
	{
		base.StartCoroutine(this.ShakeyJakey_R(i));
	}
	/// <summary>
	/// Static so other interactables can reuse it. It needs three taps and charges the snap-branch
	/// energy cost.
	/// </summary>
	public static void SetupAction_Branch(PlayerInteraction i)
	{
		i.GetRepeatActionHelper().tapRequirement = 3;
		i.repeatAction = true;
		i.animationTag = PlayerAnimationLibrary.Get().snapBranch;
		i.energyCost = JobLibrary.Get().energyCost_snapBranch;
	}
	/// <summary>
	/// quicker selects "rocksmsh2" over "rocksmsh". Rocks use the same snap-branch energy cost as
	/// branches.
	/// </summary>
	public static void SetupAction_Rock(PlayerInteraction i, bool quicker)
	{
		i.GetRepeatActionHelper().tapRequirement = 3;
		i.repeatAction = true;
		i.animationTag = ((!quicker) ? "rocksmsh" : "rocksmsh2");
		i.energyCost = JobLibrary.Get().energyCost_snapBranch;
	}
	/// <summary>
	/// Until the legacy cleanup-trash project is at least active or seen, no action is bound and
	/// trash cannot be picked up.
	/// </summary>
	public void DetermineAction_Trash(PlayerInteraction i)
	{
		if (!TownProjectState.Get(TownProjects.TownProjectTag.legacy_cleanupTrash, true).IsActiveSeenOrMore())
		{
			return;
		}
		if (!InventoryManager.PlayerInv().CanAcceptItem(Item(), 1))
		{
			i.completeAction += CantGet;
			return;
		}
		i.animationTag = PlayerAnimationLibrary.Get().pickupTrashAnimation;
		i.SetDelay(0.4f);
		i.completeAction += CollectTrash;
		i.energyCost = JobLibrary.Get().energyCost_harvest;
	}
	/// <summary>
	/// Always gives exactly one TrashItem, whatever Item() would return, and logs one cleanup for
	/// the statistics.
	/// </summary>
	public void CollectTrash(PlayerInteraction i)
	{
		InventoryManager.PlayerInventoryGetItem(FullItemLibrary.Get().GetItem("TrashItem"), true, 0, 1);
		AudioLibrary.Get().harvest.PlayRandom();
		ManagerSingleton<Stats.Statistics>.I().LogAction(Stats.ActionType.cleanedUpTrash, 1);
		ConsumeItem();
	}
	/// <summary>
	/// Maps the pickup type to the item it yields; an unlisted type gives null.
	/// </summary>
	public CollectableItem Item()
	{
		switch (pickupData.pickupType)
		{
		case RegionLog.StaticPickupData.PickupType.fallenBranch:
			return FullItemLibrary.Get().GetItem("planklet");
		case RegionLog.StaticPickupData.PickupType.nurnyRock:
			return ItemLibrary.Get().nurny as CollectableItem;
		case RegionLog.StaticPickupData.PickupType.justItem:
			return pickupData.item;
		case RegionLog.StaticPickupData.PickupType.trash:
			return FullItemLibrary.Get().GetItem("TrashItem");
		default:
			return null;
		}
	}
	/// <summary>
	/// Gives the item's WildQuantity. Item() is still read after ConsumeItem, which works because
	/// Unity defers Destroy to the end of the frame. Forage statistics are logged only for loose
	/// items.
	/// </summary>
	public void ConsumeItemByPlayer(PlayerInteraction i = null)
	{
		AudioLibrary.Get().harvest.PlayRandom();
		InventoryManager.PlayerInventoryGetItem(this.Item(), true, 0, this.Item().WildQuantity());
		this.ConsumeItem();
		if (pickupData.pickupType == RegionLog.StaticPickupData.PickupType.justItem)
		{
			ManagerSingleton<Stats.Statistics>.I().LogForageable_CurRegion(this.Item().WildQuantity(), this.Item());
		}
	}
	public void GiveRocks(PlayerInteraction i = null)
	{
	}
	public void GivePlanklets(PlayerInteraction i = null)
	{
	}
	/// <summary>
	/// Effects play on every tap. Only the final tap hands GivePlanklets_FinalTap to the input
	/// controller's FinalTapWait, with this as the owner.
	/// </summary>
	public void GivePlanklets_Tap(PlayerInteraction i, bool finalTap)
	{
		StaticPickup.SnapBranchSoundAndEffects(finalTap, base.transform);
		if (!finalTap)
		{
			return;
		}
		ManagerSingleton<InputController>.I().FinalTapWait(new InputController.WaitDelegate(GivePlanklets_FinalTap), this);
	}
	public void GiveNurnies_Tap(PlayerInteraction i, bool finalTap)
	{
		StaticPickup.SmashRockSoundAndEffects(finalTap, base.transform);
		if (!finalTap)
		{
			return;
		}
		ManagerSingleton<InputController>.I().FinalTapWait(new InputController.WaitDelegate(GiveNurnies_FinalTap), this);
	}
	/// <summary>
	/// Consumes the pickup and then bursts five planklets half a unit above it. The transform is
	/// still valid because Destroy is deferred.
	/// </summary>
	private void GivePlanklets_FinalTap()
	{
		this.ConsumeItem();
		PickupSpawner.I().ItemExplosion_New(this.Item(), 5, base.transform.position + Vector3.up * 0.5f, 0.55f, SceneTag.notApplicable, false, 1f, true);
	}
	private void GiveNurnies_FinalTap()
	{
		this.ConsumeItem();
		PickupSpawner.I().ItemExplosion_New(this.Item(), 5, base.transform.position + Vector3.up * 0.5f, 0.55f, SceneTag.notApplicable, false, 1f, true);
	}
	/// <summary>
	/// Static, so any interaction can show the player's own inventory-full thought, with no zoom
	/// and the player staying in place.
	/// </summary>
	public static void CantGet(PlayerInteraction i = null)
	{
		DialogueHandler.I().JustSpeak_String(NPCName.playersOwnThoughts, TextLibrary.Get().inventoryFull.ToString(), DialogueHandler.ZoomType.none, DialogueHandler.TravelMode.playerStay);
	}
	/// <summary>
	/// Removes the saved record from the region of the current scene and destroys the pickup. The
	/// branch is destroyed separately because, while in the player's hand, it is no longer a child
	/// of this object.
	/// </summary>
	public void ConsumeItem()
	{
		RegionLog.Get(ServiceSingleton<GameManager>.I().WhatSceneAreWeIn()).staticPickups.Remove(pickupData);
		UnityEngine.Object.Destroy(base.gameObject);
		if (this.branch != null)
		{
			UnityEngine.Object.Destroy(this.branch.gameObject);
		}
	}
	/// <summary>
	/// Destroys the object but leaves the region record in place, unlike ConsumeItem.
	/// </summary>
	public void EndSelf()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
