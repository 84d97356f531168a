using TMPro;
using UnityEngine;
using Xunit;

public class UI_GameHUDTests : G4Test
{
	readonly UI_GameHUD hud;

	public UI_GameHUDTests()
	{
		Libraries();
		View<UI_EnergyHUD>();
		View<UI_QuestHUD>();
		var quest = new QuestStatus { data = New<QuestData>() };
		quest.data.fancyHUD = true;
		QuestManager.I().quests.Add(quest);
		Inv.playerEffectSlots[3] = new HarvestedItem.PlayerEffect { value = 20, duration = 75, isNotNull = true };
		Inv.playerEffectSlots[5] = new HarvestedItem.PlayerEffect { isNotNull = true };
		hud = Open<UI_GameHUD>(p =>
		{
			p.pills = new GameObject[13];
			for (int i = 0; i < 13; i++) p.pills[i] = Add<TextMeshProUGUI>(p, "pillsGrp/" + i).gameObject;
			Wire(p.hudQuests = Add<QuestSection>(p, "quests/section"));
			p.hudQuestsParent = Add<CanvasGroup>(p, "quests");
			Add<TextMeshProUGUI>(p, "hudQuests_tt/t");
			Obj(p, "hudQuests_offScreen").transform.localPosition = Vector3.up;
			p.heightPerPill = 40;
		});
		Frames(3);
	}

	[Fact]
	public void Start_OpensHUDs_ShowsEffects_WalletInShops()
	{
		Assert.Equal((true, true, false), ((bool)UI_EnergyHUD.instance, (bool)UI_QuestHUD.instance, hud.moneyGrp.activeSelf));
		Assert.Equal(("+20% speed<color=#2b2639>(01:15)</color>", "", false, 80f), (Text(hud.pills[3].transform), Text(hud.pills[5].transform), hud.pills[4].activeSelf, ((RectTransform)hud.pillsGrp.transform).sizeDelta.y));
		Inv.playerEffectSlots[3] = Inv.playerEffectSlots[5] = null;
		var shop = New<SceneInfo>();
		shop.isShop = true;
		Lib<SceneDataLibrary>().scenes = new[] { shop };
		shop.scene = Game.currentScene;
		Frames(1);
		Assert.Equal((false, true, "0 gummiesitem"), (hud.pillsGrp.activeSelf, hud.moneyGrp.activeSelf, hud.playerMoney.text));
		hud.BeginClose();
		Assert.True(UI_EnergyHUD.instance.closing);
	}

	[Fact]
	public void QuestToggle_SlidesQuestsInNormalPlayOnly()
	{
		Press("QuestToggle");
		Frames(4);
		Assert.Equal((Vector3.up, "show"), (hud.hudQuests.transform.parent.position, Text(hud.hudQuests_tt)));
		Game.currentState = GameManager.GameState.dialogue;
		Press("QuestToggle");
		Frames(1);
		Game.currentState = GameManager.GameState.normal;
		Press("QuestToggle");
		Frames(4);
		InputController.I().inPrecisionMode = true;
		Frames(1);
		Assert.Equal((Vector3.zero, "hide", 0f), (hud.hudQuests.transform.parent.position, Text(hud.hudQuests_tt), hud.hudQuestsParent.alpha));
	}
}
