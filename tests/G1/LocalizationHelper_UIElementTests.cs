using TMPro;
using UnityEngine;
using Xunit;

public class LocalizationHelper_UIElementTests : G1Test
{
	static LocalizationHelper_UIElement Label<T>(string id, out T display) where T : MonoBehaviour
	{
		GameObject go = Asleep("label");
		display = go.AddComponent<T>();
		var helper = go.AddComponent<LocalizationHelper_UIElement>();
		helper.displayComponent = display;
		helper.entryPath = "HUD/" + id;
		return helper;
	}

	[Fact]
	public void Awake_TranslatesTheLabelOnce()
	{
		Loc("HUD", "title", "Title", "Titel");
		var helper = Label("title", out TextMeshProUGUI label);
		label.text = "Title";
		helper.gameObject.SetActive(true);
		Assert.Equal("Titel", label.text);
		label.text = "Title";
		helper.Go();
		Assert.Equal("Title", label.text);
	}

	[Fact]
	public void Go_WritesTooltips_AndWaitsWhileLocalisationIsOff()
	{
		Loc("HUD", "tip", "Tip", "Hinweis");
		var tip = Label("tip", out ToolTippableUI tooltip);
		tooltip.tooltipMessage = "Tip";
		tip.gameObject.SetActive(true);
		Assert.Equal("Hinweis", tooltip.tooltipMessage);

		LocalizedLibrary.runtimeTurnedOnLoc = false;
		var later = Label("tip", out TextMeshProUGUI other);
		other.text = "Tip";
		later.gameObject.SetActive(true);
		Assert.Equal("Tip", other.text);
		LocalizedLibrary.runtimeTurnedOnLoc = true;
		later.Go();
		Assert.Equal("Hinweis", other.text);
	}
}
