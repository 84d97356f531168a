/*
 * Calls GetItem 40 times on RandomCrop and requires the distinct results, sorted by name, to equal
 * proxyFor; this also needs proxyFor to be in name order.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class ProxyItemTests : SpawnedPlayerTest
{
	[Fact]
	public void GetItem_PicksAnyAtRandom()
	{
		var proxy = Item<ProxyItem>("RandomCrop");
		Equal(proxy.proxyFor, Enumerable.Range(0, 40).Select(_ => Call(proxy, "GetItem")).Distinct().OrderBy(i => ((Object)i).name));
	}
}
