using UnityEngine;

/// <summary>
/// The grumboire's page tabs, one per page value (tabs[(int)page]); the tab of the open page stands out.
/// </summary>
public class GrumboireTabs : MonoBehaviour
{
	public Transform[] tabs;
	public float selectedScale = 1.2f;

	public void PageUpdate(UILibrary.GrumboirePage page)
	{
		for (int i = 0; i < tabs.Length; i++)
		{
			if (tabs[i] == null)
			{
				continue;
			}
			bool selected = i == (int)page;
			tabs[i].localScale = Vector3.one * (selected ? selectedScale : 1f);
			if (selected)
			{
				tabs[i].SetAsLastSibling();
			}
		}
	}

	/// <summary>
	/// The input of a journal page while it is the top modal: cancel (or, on keyboard and mouse, the journal button)
	/// closes the journal with the page; the tab and hotbar buttons turn to the next or previous page.
	/// </summary>
	public static void PageInput(UI_Panel page, UILibrary.GrumboirePage current)
	{
		if (page.closing || ManagerSingleton<UIManager>.I().highestModal != page)
			return;

		InputController inputCtrl;
		Rewired.Player inputPlayer;
		InputController.GetInputObjects(out inputCtrl, out inputPlayer);

		if (inputCtrl.CancelBtn(inputPlayer) ||
			(inputCtrl.GrumboireBtn(inputPlayer) &&
			 MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse))
		{
			UI_GrumboireModal.Close();
			page.BeginClose();
			return;
		}

		if (inputCtrl.TabRightBtn(inputPlayer) || inputCtrl.HotItemUp(inputPlayer))
		{
			UI_GrumboireModal.OpenNext(page, current, 1);
		}
		else if (inputCtrl.TabLeftBtn(inputPlayer) || inputCtrl.HotItemDown(inputPlayer))
		{
			UI_GrumboireModal.OpenNext(page, current, -1);
		}
	}
}
