using Xunit;
using static Xunit.Assert;

public class UI_WildlandsInfoTests : G7Test
{
	[Fact]
	public void Init_NamesTheZone_CancelCloses()
	{
		View<UI_WildlandsInfo>().descText = "At [n].";
		var info = Open<UI_WildlandsInfo>();
		Call(info, "Init", "fishing");
		Call(info, "Init", "volcano");
		Equal("Droneydrip Pond|At 6.", info.header.text + "|" + info.desc.text);
		Frames(3);
		Press("Cancel");
		True(info.closing);
	}
}
