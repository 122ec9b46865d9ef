/*
 * Path helpers built on System.IO.Path: they place files under Unity's persistent data folder and
 * normalize results to forward slashes.
 */
using UnityEngine;
using System.IO;

namespace OBDEZA
{
	public class PathUtil
	{
		public static string GetDocumentPath(string filename)
		{
			return Path.Combine(Application.persistentDataPath, filename);
		}

		//********************************************************************
		public static string Combine(string path1, string path2)
		{
			string res = Path.Combine(path1, path2);
			// Backslashes become '/', so 'a\b' and 'a/b' give the same result.
			return ForceForwardSlash(res);
		}
		//********************************************************************
		public static string StripExtension(string path)
		{
			string dir = Path.GetDirectoryName(path);
			string name = Path.GetFileNameWithoutExtension(path);
			
			if(dir.Length == 0){
				return name;
			}

			// Rejoins with '/' on every platform. For example, 'a/b/c.txt' becomes 'a/b/c', and
			// 'c.txt', whose directory is empty, becomes 'c'.
			return dir + "/" + name;
		}
		//********************************************************************
		public static string ForceForwardSlash(string path)
		{
			return path.Replace('\\', '/');
		}
	}

}
