/*
 * Checks the release build's flags and version strings, the camera-offset toggle that follows the
 * zoom preference, and that bulk dev tools switch only while dev tools are on.
 */
using Xunit;
using D = DeveloperSettings;

public class DeveloperSettingsTests : ScenePathTest
{
	[Fact]
	public void Version_AndCameraOffset()
	{
		D dev = DeveloperSettings.Get();
		Assert.Equal((true, false, D.BuildBranch.release), (dev.IsFullRelease(), dev.IsEarlyAccess(), dev.buildBranch));
		Assert.Equal(("1.0.0", "v1.0.0_a_a", "1_0_0_a_a"), (dev.ShortVersionString(), D.VersionString(true), D.VersionString(false, true)));
		bool before = D.toggleCameraOffset;
		// Writing zoom mode 1 to the user preferences is what flips the static camera-offset
		// toggle.
		MetaManager.I().UserPrefs().zoomMode = 1;
		Assert.Equal((false, true), (before, D.toggleCameraOffset));
	}

	[Fact]
	public void BulkDevTools_OnlyWithDevTools()
	{
		D dev = DeveloperSettings.Get();
		// With dev tools off, this call changes nothing.
		dev.BulkDevTools();
		Assert.False(dev.massDevToolsEnabled);
		(dev.devTools, dev.devToolsType) = (D.DevTools.on, D.DevToolsType.all);
		Assert.True(dev.PrettyDevTools() && dev.UglyDevTools());
		dev.BulkDevTools();
		Assert.Equal((true, true, false, true, false), (UIManager.I().UICam().enabled, dev.massDevToolsEnabled, dev.disableInteractableHighlighting, dev.clearsightEnabled, dev.disableLookAtInteractables));
		// A second call reverses every flag the first call set.
		dev.BulkDevTools();
		Assert.Equal((false, false, true, false, true), (UIManager.I().UICam().enabled, dev.massDevToolsEnabled, dev.disableInteractableHighlighting, dev.clearsightEnabled, dev.disableLookAtInteractables));
	}
}
