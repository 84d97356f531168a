/*
 * Checks the prompt that repairs the save index. Fake saves are written straight into the data
 * directory's SaveData folder before the prompt. Answering yes rebuilds the index from those
 * folders, writes toc.json and reloads the GameLoader scene. Answering no brings back the
 * load-game screen.
 */
using System.IO;
using Xunit;

public class TocRepairHandlerTests : UIReadyTest
{
	/// <summary>
	/// A negative index writes an empty file. Otherwise it writes JSON whose second list entries
	/// hold the save index, the day, money of ten times the day and the name P plus the day. For
	/// example ("gameA/0.sav", 11, 7) gives saveIndex 11, day 7, money 70 and name P7.
	/// </summary>
	void Write(string file, int index = -1, int day = 0)
	{
		string path = Path.Combine(dataDir, "SaveData", file);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, index < 0 ? "" : "{\"listOfMetaManager\":[{},{\"saveIndex\":" + index + "}],\"listOfGameManager\":[{},{\"day\":" + day
			+ "}],\"listOfInventoryManager\":[{},{\"money\":" + day * 10 + ",\"playerName\":\"P" + day + "\"}]}");
	}

	[Fact]
	public void Yes_RebuildsTheIndex_AndRestarts()
	{
		Write("gameA/0.sav", 11, 7);
		Write("gameA/1.sav", 3, 2);
		// notes.txt has a higher saveIndex and day, but it is not a .sav, and the expected day 7
		// shows it is skipped.
		Write("gameA/notes.txt", 30, 9);
		// An empty file, which the rebuild has to get past without failing.
		Write("gameB/4.sav");
		Write("gameB/5.sav", 25, 3);

		TocRepairHandler.AskRepair();
		UI_ConfirmationDialog.instance.Yes();
		// Forty-two frames let the rebuild and the scene reload finish.
		Frames(42);

		var games = OobletsTOCHolder.I().toc.saveGames;
		// Day 7, 70 gummies and P7 are the values written into 0.sav, which holds the larger of
		// gameA's two save indexes.
		Assert.Equal(("gameA", 1, 7, 70, "P7"), (games[0].gameName, games[0].latestSave, games[0].gameDay, games[0].gummies, games[0].playerName));
		Assert.Equal(("gameB", 5, 2), (games[1].gameName, games[1].latestSave, games.Count));
		// P3 exists only in gameB/5.sav, so its presence shows gameB's entry reached the written
		// toc.json.
		Assert.Contains("\"P3\"", File.ReadAllText(Path.Combine(dataDir, "SaveData/toc.json")));
		Assert.Equal("GameLoader", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Yes path shared by the tests below: ask, confirm, wait and check the reload, leaving the
	/// rebuilt index for the caller to inspect.
	/// </summary>
	void Repaired()
	{
		TocRepairHandler.AskRepair();
		UI_ConfirmationDialog.instance.Yes();
		Frames(42);
		Assert.Equal("GameLoader", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void Yes_WithNoSaveFolders_WritesAnEmptyIndex_AndRestarts()
	{
		Repaired();
		Assert.Empty(OobletsTOCHolder.I().toc.saveGames);
	}

	// A game whose only save has no meta entry is left out; an empty folder comes last.
	[Fact]
	public void Yes_WithAGameWithoutMeta_AndAnEmptyFolderLast_RebuildsTheRest_AndRestarts()
	{
		Write("gameA/0.sav", 11, 7);
		Write("gameB/0.sav");
		// Overwrites the empty file with an empty JSON object, so the save exists but has no meta
		// list.
		File.WriteAllText(Path.Combine(dataDir, "SaveData/gameB/0.sav"), "{}");
		Directory.CreateDirectory(Path.Combine(dataDir, "SaveData/gameC"));
		Repaired();
		var games = OobletsTOCHolder.I().toc.saveGames;
		Assert.Equal((1, "gameA", 1), (games.Count, games[0].gameName, games[0].latestSave));
	}

	[Fact]
	public void No_ReopensTheLoadScreen()
	{
		// Read before the prompt: no load screen is open yet, so answering no must be what opens
		// one.
		var load = UIManager.I().GetPanel<UI_MultisaveLoadGame>();
		TocRepairHandler.AskRepair();
		UI_ConfirmationDialog.instance.No();
		Assert.True(load == null && UI_MultisaveLoadGame.instance != null);
	}
}
