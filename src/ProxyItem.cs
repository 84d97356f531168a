/*
 * Item that stands for one of several other items, chosen at random when requested.
 */
using UnityEngine;

public class ProxyItem : CollectableItem
{
	public CollectableItem[] proxyFor;

	internal CollectableItem GetItem()
	{
		// Each entry is equally likely, because the integer Random.Range excludes the array
		// length.
		return proxyFor[Random.Range(0, proxyFor.Length)];
	}
}
