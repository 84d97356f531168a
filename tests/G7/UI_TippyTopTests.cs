using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class UI_TippyTopTests : G7Test
{
	[Fact]
	public void TheFrost_FollowsTheColdness()
	{
		var view = View<UI_TippyTop>();
		view.alphaFade = AnimationCurve.Linear(0, 0, 1, 0.5f);
		var frost = Open<UI_TippyTop>().imgScreenFrost;
		var chain = new GameObject("chain").AddComponent<EventChain_TippyTop>();
		chain.coldPerSecond = 0;
		chain.coldness = 0.6f;
		Frames(1);
		Equal(0.3f, frost.color.a, 3);
		Equal(0.6f, frost.material.GetFloat("_Erosion"));
	}
}
