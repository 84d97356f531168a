using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HalloweenCandyItemTests : G0Test
{
	[Fact]
	public void UIMeshIsARandomVariation()
	{
		var candy = New<HalloweenCandyItem>();
		candy.meshes = new[] { Box(Vector3.one, Vector3.right), Box(Vector3.one, Vector3.up) };
		var seen = new HashSet<Mesh>();
		for (int i = 0; i < 40; i++) seen.Add(candy.GetUIMesh());
		Mesh centred = candy.GetUIMesh(true);
		Assert.Equal((2, Vector3.zero, 1f), (seen.Count, centred.bounds.center, candy.GetJunkGetSizeMultiplier()));
		Assert.DoesNotContain(centred, candy.meshes);
	}
}
