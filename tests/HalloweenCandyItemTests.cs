/*
 * Checks that the candy's UI mesh is a random pick among three meshes, that its centred mesh lies
 * outside that set, and that its reward size multiplier is 1.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HalloweenCandyItemTests : ScenePathTest
{
	[Fact]
	public void UIMeshIsARandomVariation()
	{
		var candy = (HalloweenCandyItem)ItemLibrary.Get().halloweenCandy;
		var seen = new HashSet<Mesh>();
		for (int i = 0; i < 60; i++) seen.Add(candy.GetUIMesh());
		Mesh centred = candy.GetUIMesh(true);
		Assert.Equal((3, 1f), (seen.Count, candy.GetJunkGetSizeMultiplier()));
		Assert.DoesNotContain(centred, candy.meshes);
	}
}
