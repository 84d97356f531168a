/*
 * Opens the generic ooblet list with a coop ooblet and a level-3 follower. It then checks row
 * order, truncated text, greyed busy rows, models drawn only in view, and the pick callback.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class OobletListRendererTests : SpawnedPlayerTest
{
	[Fact]
	public void RowsShowSortedOoblets_BusyGreyed_DrawnInView()
	{
		var pip = Ooblet("Pip");
		pip.status = OobletStats.Status.oobcoop_new;
		OobletManager.I().MakePlayerOoblet_Existing(pip);
		var bart = Ooblet("Bartholomew the Great");
		bart.level = 3;
		Follower(bart);
		OobletStats picked = null;
		UIManager.I().GetPanel<UI_GenericOobletList>().Init("Who?", o => picked = o, null, false, true);
		Equal("Who?", UI_GenericOobletList.instance.header.text);
		Transform[] rows = UI_GenericOobletList.instance.list.list.uiList.items.Select(i => i.transform).ToArray();
		// Moving row 1 far below the view keeps its ooblet model from being drawn, as the later
		// check on its UIOoblet expects.
		rows[1].localPosition = Vector3.down * 1000;
		Frames(10);
		// The 21-character name is cut to eight characters plus an ellipsis.
		Equal(new[] { "Bartholo...", "lvl 3", "following" }, rows[0].GetComponentsInChildren<TMP_Text>().Select(t => t.text));
		Equal("coop", rows[1].Find("btn/status/n").GetComponent<TMP_Text>().text);
		Equal(new[] { 1f, .5f }, rows.Select(r => r.GetComponentInChildren<TMP_Text>().color.r));
		Same(bart, rows[0].Find("btn/mobletHook").GetComponentInChildren<UIOoblet>().stats);
		Null(rows[1].GetComponentInChildren<UIOoblet>());
		Click(rows[0].gameObject);
		Same(bart, picked);
	}
}
