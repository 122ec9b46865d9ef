/*
 * Dictionary extensions for reference-type values. TryGet returns null when the key is missing,
 * and ForceGet inserts a default under a missing key and returns that default.
 */
using UnityEngine;
using System.Collections.Generic;


namespace ExtMethods
{
	public static class DictExt
	{
		//********************************************************************
		public static V TryGet<K,V>(this Dictionary<K,V> dict, K key) where V : class
		{
			V value;
			if(dict.TryGetValue(key, out value))
			{
				return value;
			}

			// A missing key and a key stored with a null value both come back as null.
			return null;
		}
		//********************************************************************
		public static V ForceGet<K,V>(this Dictionary<K,V> dict, K key, V defVal) where V : class
		{
			V value = null;
			if(dict.TryGetValue(key, out value))
			{
				return value;
			}

			// The key was just found missing, so Add cannot hit a duplicate here; with the
			// one-argument overload, null itself is stored.
			dict.Add(key, defVal);

			return defVal;
		}
		//********************************************************************
		public static V ForceGet<K,V>(this Dictionary<K,V> dict, K key) where V : class
		{
			return dict.ForceGet(key, null);
		}

	}
}
