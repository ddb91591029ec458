/*
 * Sorted dictionary whose callbacks visit each key, or each key's value, in the dictionary's key
 * order.
 */
using System;
using System.Collections.Generic;

namespace StrTable
{
	public class EDictionary<TKey, TValue> : SortedDictionary<TKey, TValue>
	{
		public void ForEachKey(Action<TKey> action)
		{
			foreach(var key in Keys)
				action(key);
		}

		public void ForEachValue(Action<TValue> action)
		{
			foreach(var key in Keys)
				action(this[key]);
		}
	}
}
