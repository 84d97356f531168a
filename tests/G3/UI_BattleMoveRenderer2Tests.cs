using UnityEngine;
using Xunit;
using Level = BattleMove_New.MoveLevel;

public class UI_BattleMoveRenderer2Tests : G3Test
{
	readonly BattleMove_New move = New<BattleMove_New>();
	readonly UI_BattleMoveRenderer2 card;

	public UI_BattleMoveRenderer2Tests()
	{
		lib.battleLibrary.cardTemplates = new[] { null, new BattleLibrary.CardTemplate { texture = Blank<Texture2D>("gold"), back = Blank<Texture2D>("back"), stripColor = Color.red, shiny = true } };
		(move.visualName, move.description, move.template, move.graphic) = ("Boogie", "Dance for [x]", 1, Blank<Texture2D>("boogie"));
		move.levels = new[] { new Level { ap = 2, power = 5, turns = 2 }, new Level { ap = 3, power = 8 } };
		card = new GameObject("card").AddComponent<UI_BattleMoveRenderer2>();
		foreach (var f in typeof(UI_BattleMoveRenderer2).GetFields())
			if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(card, Go(f.Name, card.transform, f.FieldType).GetComponent(f.FieldType));
		card.turnsBit.transform.SetParent(Go("badge", card.transform).transform);
		card.materialToInstance = card.colorMaterial = card.shinyMaterial = Blank<Material>("card");
		(card.materialToInstance.shader, card.greyOutShader) = (Blank<Shader>("std"), Blank<Shader>("grey"));
	}

	string Shown() { return string.Join("|", card.moveName.text, card.moveDesc.text, card.actionPoints.text, card.otugText.text, card.turnsBit.transform.parent.gameObject.activeSelf, card.otugBit.gameObject.activeSelf); }

	[Fact]
	public void Render3D_DrawsTheTemplatesCard_GreyOneTimeInBattle()
	{
		card.threeDee = true;
		card.Render(move, false, null, 0);
		Assert.Equal("Boogie|Dance for 5|2||True|False", Shown());
		Assert.Equal("gold boogie back std", string.Join(" ", card.card.sharedMaterial.mainTexture.name, card.graphic.sharedMaterial.mainTexture.name, card.back.material.mainTexture.name, card.card.sharedMaterial.shader.name));
		Assert.Equal(Color.red, card.strip.sharedMaterial.color);
		Frames(100);
		Assert.NotEqual(0.5f, card.shiny.sharedMaterial.mainTextureOffset.x);

		move.cardType = BattleMove_New.CardType.oneTimeUseGeneric;
		card.Render(move, true, new MoveInBattle(move, 1, null), 0);
		Assert.Equal(("Boogie|Dance for 8|3|one-time|False|True", "", "grey"), (Shown(), card.turns.text, card.strip.sharedMaterial.shader.name));
	}

	[Fact]
	public void Render2D_FoilAboveLevelZero()
	{
		(lib.battleLibrary.cardBg_twoDee, lib.battleLibrary.cardBg_twoDee_foil) = (Blank<Sprite>("plain"), Blank<Sprite>("foil"));
		move.moveColor = Color.green;
		card.Render(move, false, null, 1);
		Assert.StartsWith("Boogie|Dance for 8|3|", Shown());
		Assert.Equal(("foil", Color.green, move.graphic), (card.twoDee_cardBG.sprite.name, card.twoDee_moveNameBG.color, card.twoDee_moveGraphic.texture));
		card.Render(move, false, null, 0);
		Assert.Equal("plain", card.twoDee_cardBG.sprite.name);
	}
}
