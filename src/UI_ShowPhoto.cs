using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one photo: a shot just taken in the photo booth, which the player keeps or downloads (the buttons call the
/// handlers the booth sets) or throws away by closing; or a photo of the library, only to look at.
/// </summary>
public class UI_ShowPhoto : UI_Panel, IRecordInstance
{
	public static UI_ShowPhoto instance;

	public delegate void PhotoAction();
	public PhotoAction keepDelegate;
	public PhotoAction downloadToPCDelegate;

	public RawImage photo;
	public GameObject keepButton;
	public GameObject downloadButton;

	public void RecordInstance()
	{
		instance = this;
	}

	/// <summary>
	/// A shot just taken.
	/// </summary>
	public void Init(Texture2D tex)
	{
		photo.texture = tex;
		keepButton.SetActive(true);
		ManagerSingleton<UIManager>.I().SelectAButton(keepButton.transform);
	}

	/// <summary>
	/// A photo of the library: its thumbnail at once, the full photo once it is loaded.
	/// </summary>
	public void Init_Photo(InventoryManager.PhotoLibraryPhoto p)
	{
		keepButton.SetActive(false);
		photo.texture = p.Thumb();
		p.LoadFullImage(tex =>
		{
			if (this != null && !closing && tex != null)
				photo.texture = tex;
		});
	}

	public void Keep()
	{
		if (keepDelegate != null)
			keepDelegate();
	}

	public void Download()
	{
		if (downloadToPCDelegate != null)
			downloadToPCDelegate();
	}

	void Update()
	{
		// The download button is there while someone offers downloads.
		downloadButton.SetActive(downloadToPCDelegate != null);
		if (closing || ManagerSingleton<UIManager>.I().highestModal != this)
			return;
		InputController.GetInputObjects(out InputController input, out Rewired.Player player);
		if (input.CancelBtn(player))
			BeginClose();
		else if (downloadToPCDelegate != null && input.MenuActionBtn(player))
			Download();
	}
}
