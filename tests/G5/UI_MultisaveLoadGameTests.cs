using System;
using System.IO;
using OobSave;
using Xunit;

public class UI_MultisaveLoadGameTests : G5Test
{
	readonly UI_MultisaveLoadGame panel;

	public UI_MultisaveLoadGameTests()
	{
		OobletsTOCHolder.I().New();
		foreach (var (name, minutes) in new[] { ("Pip", 180), ("darn", 2000), ("Zed", 10) })
			OobletsTOC.Get().saveGames.Add(new OobletsTOC.SaveGame { gameName = name, playerName = name, gameDay = minutes / 60, version = "1.2", everExperimental = name == "Pip", saveFileDate = DateTime.UtcNow.AddMinutes(-minutes).Ticks });
		Directory.CreateDirectory(Path.Combine(dataDir, "SaveData/Pip"));
		WordFilter();
		UI_Settings.LocalizeStrings();
		View<UI_ConfirmationDialog>();
		View<UI_Saving>("msg:T");
		View<UI_MultisaveLoadGame>("", r => r.GetComponent<UI_MultisaveLoadGame>().saves = List(r, "savesLbh", Cell + " date:C name:C gummies:C day:C btn/color:I btn/earlyAccessTag btn/experimentalTag").uiList);
		panel = Open<UI_MultisaveLoadGame>(l => l.Init());
	}

	string Show(int row, string field) => Txt(Row(panel.savesLbh, row), field);

	[Fact]
	public void List_LatestFirst_CancelRestarts()
	{
		Assert.Equal(("Zed", "Pip", "unacceptable", "Day 4"), (Show(0, "name"), Show(1, "name"), Show(2, "name"), Show(1, "day")));
		Assert.Equal("Last Played: <color=white>3 hours ago</color>\n<size=80%>1.2</size>", Show(1, "date"));
		Assert.True(On(Row(panel.savesLbh, 1), "btn/experimentalTag") && !On(Row(panel.savesLbh, 0), "btn/experimentalTag"));
		Press("Cancel");
		Frames(6);
		Assert.True(panel == null && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameLoader");
	}

	[Fact]
	public void Load_AsksForExperimentalSaves()
	{
		panel.LoadGame(Row(panel.savesLbh, 1));
		UI_ConfirmationDialog.instance.Yes();
		Frames(6);
		Assert.Equal("Pip", MetaManager.I().gameName);
	}

	[Fact]
	public void Delete_RemovesFolderAndTocEntry()
	{
		Click(panel.savesLbh, 1, true);
		UI_ConfirmationDialog.instance.HoldYes();
		Frames(7);
		Assert.False(Directory.Exists(Path.Combine(dataDir, "SaveData/Pip")));
		Assert.DoesNotContain("Pip", File.ReadAllText(Path.Combine(dataDir, OobletsTOC.path)));
		Assert.Equal(2, panel.saves.items.Length);
	}
}
