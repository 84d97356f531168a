using System;
using SoldeNix.PlatformServices;
using TMPro;

/// <summary>
/// Shows which platform user is playing, and tells the menus when the user changes (UserSwapEvent). A platform
/// without user accounts (PC) has no user and never swaps.
/// </summary>
public class UI_PlatformUserInfo : UI_Panel, IRecordInstance
{
	public static UI_PlatformUserInfo instance;
	public static event Action<IUser> UserSwapEvent;
	public static IUser currentUser;

	public TMP_Text userName;

	public void RecordInstance()
	{
		instance = this;
	}

	/// <summary>
	/// The platform reports that another user now plays.
	/// </summary>
	public static void UserSwapped(IUser user)
	{
		currentUser = user;
		if (instance != null)
		{
			instance.Draw();
		}
		if (UserSwapEvent != null)
		{
			UserSwapEvent(user);
		}
	}

	void Draw()
	{
		userName.text = currentUser != null ? currentUser.ToString() : "";
	}

	void Start()
	{
		Draw();
	}
}
