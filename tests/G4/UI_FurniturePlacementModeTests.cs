using Xunit;

public class UI_FurniturePlacementModeTests : G4Test
{
	[Fact]
	public void CloseLatest_ClosesTheOpenOne()
	{
		UI_FurniturePlacementMode.CloseLatest();
		var first = Open<UI_FurniturePlacementMode>();
		UI_FurniturePlacementMode.CloseLatest();
		var second = Get<UI_FurniturePlacementMode>();
		UI_FurniturePlacementMode.CloseLatest();
		Assert.Equal((true, true, false), (first.closing, second.closing, first == second));
	}
}
