using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

public class UI_TooltipHUDTests : G7Legacy
{
	class Sign : MonoBehaviour, IInteractable
	{
		public bool act = true;
		public string[] headers = { };
		public void DetermineAction(PlayerInteraction i) { if (act && i.btnPress == 0) { i.completeAction += ReadSign; i.energyCost = 2; } }
		void ReadSign(PlayerInteraction i) { }
		public bool CanBeInteractedWith() => true;
		public string[] FetchHeaders() => headers;
	}

	readonly Sprite key = Blank<Sprite>("E");
	Sign sign;

	UI_TooltipHUD Hud(bool lookAt = true)
	{
		data.inputSpritesLibrary.emptyKeySprites = new[] { key };
		new GameObject("camera", typeof(Camera)).tag = "MainCamera";
		var v = View<UI_TooltipHUD>();
		v.gameObject.AddComponent<Canvas>();
		v.tooltips = Enumerable.Range(0, 3).Select(i => Wire(new UI_TooltipHUD.ToolTip(), Add<RectTransform>(Add<CustomGridLayoutGroup>(v, "grid"), i + "/grp/bg").parent.parent)).ToArray();
		Add<RectTransform>(v, "header/0_grp/GameObject");
		Add<Image>(v, "header_detailsGeneric/emoji");
		Add<Image>(v, "header_detailsGummies/gummiesSprite");
		sign = new GameObject("sign").AddComponent<Sign>();
		InputController.I().lookingAt = lookAt ? sign.gameObject.AddComponent<Interactable>() : null;
		var hud = Open<UI_TooltipHUD>();
		Frames(1);
		return hud;
	}

	void LookAgain(Interactable at)
	{
		InputController.I().lookingAt = at;
		SetStatic(typeof(UI_TooltipHUD), "interactableChangedRecently", true);
		Frames(1);
	}

	[Fact]
	public void PromptsTheActionOfWhatIsLookedAt()
	{
		var hud = Hud();
		var tip = hud.tooltips[0];
		Equal("Read sign|2", tip.text.text + "|" + tip.energyCost.text);
		Same(key, tip.btnSprite.sprite);
		True(tip.root.activeSelf && tip.energyCircle.activeSelf && !hud.tooltips[1].root.activeSelf);
		var screen = Camera.main.WorldToScreenPoint(Vector3.up);
		Equal(new Vector2(screen.x, screen.y), hud.cursorThang.anchoredPosition);
		Lib<SystemToggle>().energyDeplete = false;
		LookAgain(InputController.I().lookingAt);
		False(tip.energyCircle.activeSelf);
		sign.act = false;
		Frames(1, 0.3f);
		True(tip.root.activeSelf);
		Frames(2, 0.3f);
		False(tip.root.activeSelf);
	}

	[Fact]
	public void ShowsTheTargetsHeader()
	{
		var hud = Hud(false);
		sign.headers = new[] { "gummies", "Price", "12" };
		LookAgain(sign.gameObject.AddComponent<Interactable>());
		Equal("Price|12", hud.headerText.text + "|" + Said(hud.header_detailsGummies.transform));
		False(hud.header_detailsGeneric.activeSelf);
		LookAgain(null);
		False(hud.header.activeSelf);
	}

	[Fact]
	public void ShowsTheFixedHints()
	{
		InventoryManager.I().newFurnitureAlert = true;
		GameManager.I().currentScene = SceneTag.playerHouse;
		var hud = Hud(false);
		True(hud.newFurnitureNotifcation.activeSelf && hud.editDecorTooltip.activeSelf && !hud.farmingModeTooltip.activeSelf);
		data.sceneData.scenes = new[] { New<SceneInfo>() };
		data.sceneData.scenes[0].scene = GameManager.I().currentScene = SceneTag.playerFarm;
		data.sceneData.scenes[0].farmable = true;
		Frames(1);
		True(hud.farmingModeTooltip.activeSelf && hud.decorTooltip.activeSelf && !hud.editDecorTooltip.activeSelf);
		InputController.I().inPrecisionMode = true;
		UI_TooltipHUD.FarmingModeText();
		Equal("exit farming mode", Said(hud.farmingModeTooltip.transform));
	}
}
