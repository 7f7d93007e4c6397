/*
 * Random choices on Unity's seedable Random.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RandomUtils
{
	public static T Choose<T>(IList<T> items)
	{
		return items[Random.Range(0, items.Count)];
	}
}
