/*
 * Renders chickadingding's first two moves onto the 3D and 2D battle card prefabs and reads back
 * the texts, textures, colours and active parts. The constructor takes Boogie and Shimmy from the
 * species template's move set. Shown joins the visible fields with a bar, so one string checks
 * them all.
 */
using UnityEngine;
using Xunit;

public class UI_BattleMoveRenderer2Tests : UIReadyTest
{
	readonly BattleMove_New boogie, shimmy;

	public UI_BattleMoveRenderer2Tests()
	{
		OobletStats.MoveSlot[] moves = OobletLibrary.Get().GetTemplate(OobletSpecies.chickadingding).moveSet.moves;
		(boogie, shimmy) = (moves[0].moveObj, moves[1].moveObj);
	}

	// A card in hand: the card's prefab, instantiated as BattleCardInHand does.
	static UI_BattleMoveRenderer2 Card(string prefab) { return Object.Instantiate(Resources.Load<GameObject>("Prefabs/" + prefab)).GetComponent<UI_BattleMoveRenderer2>(); }

	static string Shown(UI_BattleMoveRenderer2 card) { return string.Join("|", card.moveName.text, card.moveDesc.text, card.actionPoints.text, card.otugText.text, card.turnsBit.transform.parent.gameObject.activeSelf, card.otugBit.gameObject.activeSelf); }

	[Fact]
	public void Render3D_DrawsTheTemplatesCard_GreyOneTimeInBattle()
	{
		var card = Card("BattleCard");
		// Level 0, not in battle: Boogie costs 2 and dances for 5.
		card.Render(boogie, false, null, 0);
		Assert.Equal("Boogie|Dance for 5|2||True|False", Shown(card));
		Assert.Equal("cardGold boogie cardBack", string.Join(" ", card.card.sharedMaterial.mainTexture.name, card.graphic.sharedMaterial.mainTexture.name, card.back.material.mainTexture.name));
		Assert.Equal(Color.red, card.strip.sharedMaterial.color);
		Frames(100);
		// After 100 frames the shiny layer's offset has moved away from 0.5, so it animates.
		Assert.NotEqual(0.5f, card.shiny.sharedMaterial.mainTextureOffset.x);

		// In battle with a MoveInBattle, the one-time Shimmy greys its strip with the greyOut
		// shader and hides the shiny layer.
		card.Render(shimmy, true, new MoveInBattle(shimmy, 0, null), 0);
		Assert.Equal(("Shimmy|Steal 3 points|1|one-time|False|True", "", "greyOut", false), (Shown(card), card.turns.text, card.strip.sharedMaterial.shader.name, card.shiny.gameObject.activeSelf));
	}

	[Fact]
	public void Render2D_FoilAboveLevelZero()
	{
		var card = Card("BattleCard2D");
		// Level 1 raises Boogie to 8 and 3 points and uses the foil background.
		card.Render(boogie, false, null, 1);
		Assert.Equal(("Boogie", "Dance for 8", "3"), (card.moveName.text, card.moveDesc.text, card.actionPoints.text));
		Assert.Equal(("cardBg_foil", Color.green, boogie.graphic), (card.twoDee_cardBG.sprite.name, card.twoDee_moveNameBG.color, card.twoDee_moveGraphic.texture));
		// Back at level 0 the plain background returns.
		card.Render(boogie, false, null, 0);
		Assert.Equal("cardBg", card.twoDee_cardBG.sprite.name);
	}
}
