/*
 * Collection helpers: append several items at once, index a list with negative indices counted
 * from the end, and test an array for membership linearly.
 */
using System.Collections.Generic;

namespace ExtMethods
{
	public static class ListExt
	{
		//********************************************************************
		public static void AddMany<T>(this List<T> lst, params T[] objs)
		{
			for(int i=0; i<objs.Length; i++)
			{
				lst.Add(objs[i]);
			}
		}
		//********************************************************************
		public static T ExtGet<T>(this List<T> lst, int idx)
		{
			if(idx < 0)
			{
				// A negative index wraps only once. With 5 items, -1 becomes 4, while -6 becomes
				// -1 and fails the range check.
				idx += lst.Count;
			}

			Dbg.Assert(0 <= idx && idx < lst.Count, "ListExt.ExtGet: invalid idx: {0}, count: {1}", idx, lst.Count);

			return lst[idx];
		}
		//********************************************************************
		public static bool Contains<T>(this T[] arr, T v)
		{
			for(int i=0; i < arr.Length; i++)
			{
				// The comparison uses v's Equals override and stops at the first match.
				if(v.Equals(arr[i]))
				{
					return true;
				}
			}

			return false;
		}
	}
}
