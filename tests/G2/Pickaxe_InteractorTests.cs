using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class Pickaxe_InteractorTests : G2OldTest
{
	[Fact]
	public void Btn0Mines_ClicksSwingWithEnergy_CancelStops()
	{
		var hud = View<UI_MiningUI>();
		hud.swingHint = hud.stopHint = hud.energyText = Kid<TMPro.TMP_Text>(hud.transform, "t");
		var spot = Build<Pickaxe_Interactor>(p =>
		{
			p.pickaxePrefab = new GameObject("pickaxe");
			p.playerHook = p.transform;
			p.worldPickaxe = Kid<MeshRenderer>(p.transform, "pick");
		});
		IM.currentPlayerEnergy = 10;
		PlayerAnimator anim = player.PA();
		Use(spot, 0);
		False(spot.worldPickaxe.enabled);
		NotNull(player.rightHand.Find("pickaxe(Clone)"));
		Equal(GameManager.GameState.cutscene_noFrame, State());
		Frames(10);
		Press("Select");
		Equal("Pickaxe_Clink", anim.currentClip);
		IM.currentPlayerEnergy = 4;
		Press("Select");
		Equal("You don't have enough energy!", ErrorShown());
		Press("Cancel");
		True(spot.worldPickaxe.enabled);
		Equal(GameManager.GameState.normal, State());
		Null(player.rightHand.Find("pickaxe(Clone)"));
	}
}
