/*
 * Slides the HUD's quest section between off-screen and on-screen anchors. Start places it
 * off-screen at once, QuestShow animates it either way, and Close slides it out before the panel
 * itself closes.
 */
using System.Collections;
using UnityEngine;

public class UI_QuestOnlyHUD : UI_Panel, IRecordInstance
{
	public static UI_QuestOnlyHUD instance;
	public QuestSection hudQuests;
	public Transform hudQuests_offScreen, hudQuests_onScreen;


	public void RecordInstance()
    {
		instance = this;
    }

	private void Start()
	{
		hudQuests.Refresh();
		ManagerSingleton<UIManager>.I().SlideSection_Instant(hudQuests.transform.parent, hudQuests_offScreen, true);
	}

	public void QuestShow(bool show, bool onlyShowNewest = false)
	{
		if (show)
		{
			// The onlyShowNewest flag is set only when showing, so hiding leaves the last setting
			// in place. Both directions take 0.5 seconds.
			ManagerSingleton<UIManager>.I().SlideSection(hudQuests.transform.parent, hudQuests_offScreen, hudQuests_onScreen, show, 0.5f);
			hudQuests.onlyShowNewest = onlyShowNewest;
		}
		else
		{
			ManagerSingleton<UIManager>.I().SlideSection(hudQuests.transform.parent, hudQuests_onScreen, hudQuests_offScreen, show, 0.5f);
		}
		hudQuests.Refresh();
	}

	public void Close()
	{
		StartCoroutine(CloseQuests());
    }

	IEnumerator CloseQuests()
	{
		QuestShow(false);
		// Uses real time, so a paused timeScale does not delay the close. The panel closes after
		// 0.2 seconds, before the 0.5-second slide has finished.
		yield return new WaitForSecondsRealtime(0.2f);
		BeginClose();
    }
}
