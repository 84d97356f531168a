using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The start as host/ runs it: the player starts, the first scene's NewMMController boots the menu.</summary>
public class BootTests : EngineTest
{
    static void Boot()
    {
        EngineLoop.StartPlayer();
        var firstScene = new GameObject("NewMMController");
        firstScene.SetActive(false);
        firstScene.AddComponent<NewMMController>().onAwake = true;
        firstScene.SetActive(true);
        Frames(90, 0.05f);
    }

    static void Click(string path)
    {
        GameObject target = GameObject.Find("UIManager/UI/" + path);
        Assert.NotNull(target);
        ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        Frames(20, 0.05f);
    }

    static bool Open<T>() where T : UI_Panel
    {
        return UIManager.I().GetOpenPanel<T>() != null;
    }

    [Fact]
    public void FreshDataFolder_ShowsTheEula_AgreeingKeepsIt_AndPlayOpensTheMenuWithNoLoadButton()
    {
        Boot();
        Assert.True(Open<UI_DevNews>());
        Assert.True(Open<UI_Eula>());

        Click("UI_Eula/agree");
        Assert.False(Open<UI_Eula>());
        Assert.Contains("\"eulaAgreed\":true", File.ReadAllText(Path.Combine(dataDir, "SaveData", "toc.json")));

        Click("UI_DevNews/play");
        Assert.False(Open<UI_DevNews>());
        Assert.True(Open<UI_NewMainMenu>());
        Assert.False(UI_NewMainMenu.instance.loadGameBtn.activeSelf);
    }

    [Fact]
    public void AgreedTableOfContentsWithASave_SkipsTheEula_AndTheMenuOffersToLoad()
    {
        Directory.CreateDirectory(Path.Combine(dataDir, "SaveData"));
        File.WriteAllText(Path.Combine(dataDir, "SaveData", "toc.json"),
            "{\"eulaAgreed\":true,\"saveGames\":[{\"gameName\":\"gm_test\",\"latestSave\":0,\"gameDay\":3}]}");

        Boot();
        Assert.True(Open<UI_DevNews>());
        Assert.False(Open<UI_Eula>());

        Click("UI_DevNews/play");
        Assert.True(Open<UI_NewMainMenu>());
        Assert.True(UI_NewMainMenu.instance.loadGameBtn.activeSelf);
    }

    [Fact]
    public void Disagreeing_KeepsTheEulaOpen_AndSavesNothing()
    {
        Boot();
        Click("UI_Eula/disagree");

        Assert.True(Open<UI_Eula>());
        Assert.True(Open<UI_ErrorTip>());
        Assert.False(File.Exists(Path.Combine(dataDir, "SaveData", "toc.json")));
    }
}
