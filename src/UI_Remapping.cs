using TMPro;
using UnityEngine;

/// <summary>
/// The controls screen: it shows the control scheme in use and steps through the schemes (tab buttons or its own
/// buttons); cancel closes it. While it is open, connecting a controller does not switch the scheme.
/// </summary>
public class UI_Remapping : UI_Panel, IRecordInstance
{
	public static UI_Remapping instance;

	/// <summary>
	/// Indexed by DeveloperSettings.ControlScheme.
	/// </summary>
	public static readonly string[] controlSchemeNames = { "controller", "keyboard and mouse", "keyboard" };

	public TMP_Text schemeName;

	bool onLaunchScreen;

	public void RecordInstance()
	{
		instance = this;
	}

	public void Init(bool launchScreen)
	{
		onLaunchScreen = launchScreen;
		Draw();
	}

	void Draw()
	{
		schemeName.text = controlSchemeNames[(int)MetaManager.I().ControlScheme()];
	}

	/// <summary>
	/// Steps to the next (dir 1) or previous (dir -1) control scheme.
	/// </summary>
	public void CycleScheme(int dir)
	{
		int count = controlSchemeNames.Length;
		int next = (((int)MetaManager.I().ControlScheme() + dir) % count + count) % count;
		MetaManager.I().SetControlSchemeTo((DeveloperSettings.ControlScheme)next, !onLaunchScreen);
		Draw();
	}

	void Update()
	{
		if (closing || ManagerSingleton<UIManager>.I().highestModal != this)
		{
			return;
		}
		InputController input;
		Rewired.Player player;
		InputController.GetInputObjects(out input, out player);
		if (input.TabLeftBtn(player))
		{
			CycleScheme(-1);
		}
		else if (input.TabRightBtn(player))
		{
			CycleScheme(1);
		}
		else if (input.CancelBtn(player))
		{
			BeginClose();
		}
	}
}
