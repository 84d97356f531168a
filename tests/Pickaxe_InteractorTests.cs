/*
 * Starts mining at a spot: the pickaxe moves from the world model to the player's hand, and each
 * Select swings if there is enough energy. Cancel puts the pickaxe back and returns to normal
 * play.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class Pickaxe_InteractorTests : SpawnedPlayerTest
{
	[Fact]
	public void Btn0Mines_ClicksSwingWithEnergy_CancelStops()
	{
		var spot = Build<Pickaxe_Interactor>(p =>
		{
			p.pickaxePrefab = Resources.Load<GameObject>("Prefabs/Pickaxe");
			p.playerHook = p.transform;
			p.worldPickaxe = Kid<MeshRenderer>(p.transform, "pick");
		});
		IM.currentPlayerEnergy = 10;
		PlayerAnimator anim = player.PA();
		Use(spot, 0);
		False(spot.worldPickaxe.enabled);
		NotNull(player.rightHand.Find("Pickaxe(Clone)"));
		Equal(GameManager.GameState.cutscene_noFrame, State());
		Frames(10);
		Equal("energy: 10", UI_MiningUI.instance.energyText.text);
		Press("Select");
		Equal("Pickaxe_Clink", anim.currentClip);
		IM.currentPlayerEnergy = 4;
		Press("Select");
		// Ten energy allows a swing but four does not, so a swing needs more than four.
		Equal("You don't have enough energy!", ErrorShown());
		Press("Cancel");
		True(spot.worldPickaxe.enabled);
		Equal(GameManager.GameState.normal, State());
		Null(player.rightHand.Find("Pickaxe(Clone)"));
		Gone(UI_MiningUI.instance);
	}
}
