/*
 * Clicking the button inside a debug list row submits that row to its list. The "loc - toggle" row
 * turns runtime localisation on and reports the new value, "True", in the error tip.
 */
using UnityEngine.UI;
using Xunit;

public class ListBehaviourHandler_ElementTests : WorldAndArcadeTest
{
	[Fact]
	public void ClickOnARow_SubmitsThatRowToItsList()
	{
		UI_DebugBox debug = UIManager.I().GetPanel<UI_DebugBox>();
		debug.Init();
		Assert.False(LocalizedLibrary.runtimeTurnedOnLoc);
		Tap(System.Array.Find(debug.lbh.uiList.items, i => i.GetComponentInChildren<TMPro.TMP_Text>().text == "loc - toggle").GetComponentInChildren<Button>().gameObject);
		Assert.True(LocalizedLibrary.runtimeTurnedOnLoc && UI_ErrorTip.instance.textContainer.text == "True");
	}
}
