using UnityEngine;
using System;
using System.IO;

using OBDEZA;

namespace OBDEZA
{
	// a useful class I use to dump informations of an object
	// or any texts
	public class Dumper
	{
		//********************************************************************
		public static void Dump<T>(T obj)
		{
			string filename = DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".dump";
			Dump(obj, filename);
		}

		public static void Dump<T>(T obj, string path)
		{
			string dump = Json.ToStr(obj, true);

			using(StreamWriter sw = new StreamWriter(path))
			{
				sw.Write(dump);
			}
		}
	}
}
