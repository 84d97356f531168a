using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The photos the player has taken, to pick one for an action (hanging it on the wall, deleting it): choosing one
/// calls submitAction with it, and the list is shown afresh while the panel stays open.
/// </summary>
public class UI_PhotoLibrary : UI_Panel, IRecordInstance
{
	public static UI_PhotoLibrary instance;

	public delegate void PhotoAction(InventoryManager.PhotoLibraryPhoto photo);
	public PhotoAction submitAction;

	public ListBehaviourHandler lbh;

	bool includeOnWall;
	string actionName;
	List<InventoryManager.PhotoLibraryPhoto> photos = new List<InventoryManager.PhotoLibraryPhoto>();

	public void RecordInstance()
	{
		instance = this;
	}

	public static void CloseIfInstanced()
	{
		if (instance != null && !instance.closing)
			instance.BeginClose();
	}

	/// <summary>
	/// Lists the photos (with includeOnWall, those hanging on the wall too), each offered for the named action.
	/// </summary>
	public void Init(bool includeOnWall, string actionName)
	{
		this.includeOnWall = includeOnWall;
		this.actionName = actionName;
		lbh.renderDelegate = RenderPhoto;
		lbh.submitDelegate = SubmitPhoto;
		Fill();
		lbh.TryToSelectIndex_FallBacktoClosest(0);
	}

	void Fill()
	{
		photos = InventoryManager.PhotoLibraryPhoto.GetAll(includeOnWall);
		lbh.FillList(photos.Count);
	}

	void RenderPhoto(int index, Transform root)
	{
		root.Find("btn/photo").GetComponent<RawImage>().texture = photos[index].Thumb();
		root.Find("btn").GetComponent<ToolTippableUI>().aButton = actionName;
	}

	void SubmitPhoto(int index, Transform root)
	{
		if (submitAction != null)
			submitAction(photos[index]);
		if (!closing)
		{
			Fill();
			lbh.TryToSelectIndex_FallBacktoClosest(index);
		}
	}

	void Update()
	{
		if (closing || ManagerSingleton<UIManager>.I().highestModal != this)
			return;
		InputController.GetInputObjects(out InputController input, out Rewired.Player player);
		if (input.CancelBtn(player))
			BeginClose();
	}
}
