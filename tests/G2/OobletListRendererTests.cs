using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class OobletListRendererTests : G2OldTest
{
	[Fact]
	public void RowsShowSortedOoblets_BusyGreyed_DrawnInView()
	{
		var list = OobletRows(null, null);
		var bart = Ooblet("Bartholomew the Great");
		bart.level = 3;
		var pip = Ooblet("Pip");
		pip.status = OobletStats.Status.oobcoop_new;
		var oobs = new List<OobletStats> { pip, bart };
		list.greyOutBusyOoblets = true;
		Call(list, "Init", oobs, "", "", false, true);
		Call(list, "Refresh", oobs);
		Transform[] rows = list.list.uiList.items.Select(i => i.transform).ToArray();
		Equal(new[] { "Bartholo...", "lvl 3", "following" }, rows[0].GetComponentsInChildren<TMP_Text>().Select(t => t.text));
		Equal("coop", rows[1].Find("btn/status/n").GetComponent<TMP_Text>().text);
		Equal(new[] { 1f, .5f }, rows.Select(r => r.GetComponentInChildren<TMP_Text>().color.r));
		rows[1].localPosition = Vector3.down * 1000;
		Frames(1);
		Same(bart, rows[0].Find("btn/mobletHook").GetComponentInChildren<UIOoblet>().stats);
		Null(rows[1].GetComponentInChildren<UIOoblet>());
	}
}
