using Xunit;
using static Xunit.Assert;

public class UI_WildlandsInfoTests : G7Test
{
	[Fact]
	public void Init_NamesTheZone_CancelCloses()
	{
		var info = Open<UI_WildlandsInfo>();
		Call(info, "Init", "fishing");
		Call(info, "Init", "volcano");
		Equal(("Droneydrip Pond", "A new area of the Wildlands opened at level 6! Go and see what lives there."), (info.header.text, info.desc.text));
		True(CancelCloses(info));
	}
}
