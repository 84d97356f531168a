/*
 * Calls Init by name twice, with fishing then volcano, checks the zone header and opening-level
 * text, then checks that Cancel closes.
 */
using Xunit;
using static Xunit.Assert;

public class UI_WildlandsInfoTests : SceneObjectTest
{
	[Fact]
	public void Init_NamesTheZone_CancelCloses()
	{
		var info = Open<UI_WildlandsInfo>();
		Call(info, "Init", "fishing");
		Call(info, "Init", "volcano");
		Equal(("Droneydrip Pond", "This part of the Wildlands opens at Wildlands level 6."), (info.header.text, info.desc.text));
		True(CancelCloses(info));
	}
}
