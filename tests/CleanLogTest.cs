using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The program's start on the project's own views and data, and a log that fails the test on a caught
/// exception.</summary>
public abstract class CleanLogTest : GameTest, IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();

	protected CleanLogTest()
	{
		Console.SetOut(log);
	}

	void IDisposable.Dispose()
	{
		Console.SetOut(console);
		Dispose();
		Assert.False(log.ToString().Contains("Exception: "), log.ToString());
	}

	protected static T Open<T>() where T : UI_Panel => UIManager.I().GetPanel<T>();

	protected static bool IsOpen<T>() where T : UI_Panel => UIManager.I().GetOpenPanel<T>() != null;

	protected static Transform Row(ListBehaviourHandler lbh, int i) => lbh.uiList.items[i].transform;

	/// <summary>A click on the row's button.</summary>
	protected static void Pick(ListBehaviourHandler lbh, int i) => Tap(Row(lbh, i).GetComponentInChildren<Button>().gameObject);

	/// <summary>A click, and the frame it is seen in.</summary>
	protected static void Tap(GameObject target) => Click(target, 1);

	protected static void Tap(Component root, string path) => Tap(root.transform.Find(path).gameObject);

	/// <summary>A page of the browser chosen on its home page, once it has loaded.</summary>
	protected static void Visit(string button)
	{
		Tap(UI_OobnetHome.instance, "buttons/" + button);
		Frames(8);
	}

	protected static string Str(Component root, string path = null) => (path == null ? root : root.transform.Find(path)).GetComponentInChildren<TMP_Text>(true).text;

	protected static bool On(Component root, string path) => root.transform.Find(path).gameObject.activeSelf;

	protected static string Error() => UIManager.I().GetOpenPanel<UI_ErrorTip>()?.textContainer.text;

	protected static bool CancelCloses(UI_Panel panel)
	{
		Frames(3);
		Press("Cancel");
		return panel.closing;
	}

	/// <summary>The browser as the computer opens it, at home once it has loaded.</summary>
	protected static UI_OobnetModal Browser()
	{
		UI_OobnetModal browser = Open<UI_OobnetModal>();
		browser.Init();
		Frames(8);
		return browser;
	}
}
