/*
 * Checks the frost overlay: coldness 0.5 with no rise per second gives alpha 0.4 and an _Erosion
 * of 0.5, on a material instance not shared with the prefab.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class UI_TippyTopTests : SceneObjectTest
{
	[Fact]
	public void TheFrost_FollowsTheColdness()
	{
		var frost = Open<UI_TippyTop>().imgScreenFrost;
		// The prefab's material, kept to prove the opened panel uses its own instance.
		var shared = UIManager.I().GetPanelPrefabByType(typeof(UI_TippyTop)).GetComponent<UI_TippyTop>().imgScreenFrost.material;
		var chain = new GameObject("chain").AddComponent<EventChain_TippyTop>();
		chain.coldPerSecond = 0;
		chain.coldness = 0.5f;
		Frames(1);
		Equal(0.4f, frost.color.a, 3);
		Equal(0.5f, frost.material.GetFloat("_Erosion"));
		NotSame(shared, frost.material);
	}
}
