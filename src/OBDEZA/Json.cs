/*
 * Thin wrapper over LitJson. It turns objects into JSON text, either indented through one shared
 * pretty-printing writer or compact, and maps JSON text back to a requested type.
 */
using UnityEngine;
using System;

using LitJson;

namespace OBDEZA
{
	public class Json
	{
		/// <summary>
		/// Every indented call reuses this one writer, which is why ToStr resets it first.
		/// </summary>
		static JsonWriter s_PrettyWriter;

		static Json()
		{
			s_PrettyWriter = new JsonWriter();
			s_PrettyWriter.PrettyPrint = true;
		}

		//********************************************************************
		public static string ToStr(object obj)
		{
			// The one-argument form defaults to indented output.
			return ToStr(obj, true);
		}
		//********************************************************************
		public static string ToStr(object obj, bool bIndented)
		{
			if(bIndented)
			{
				// Reset clears the text left by the previous call, so each result holds only this
				// object.
				s_PrettyWriter.Reset();
				JsonMapper.ToJson(obj, s_PrettyWriter);

				return s_PrettyWriter.ToString();
			}else{
				return JsonMapper.ToJson(obj);
			}
		}
		//********************************************************************
		public static T ToObj<T>(string str)
		{
			return JsonMapper.ToObject<T>(str);
		}
		//********************************************************************
		public static object ToObj(string str, Type t)
		{
			return JsonMapper.ToObject(str, t);
		}
	}
}
