using UnityEngine;
using System;

using LitJson;

namespace OBDEZA
{
	public class Json
	{
		static JsonWriter s_PrettyWriter;

		static Json()
		{
			s_PrettyWriter = new JsonWriter();
			s_PrettyWriter.PrettyPrint = true;
		}

		//********************************************************************
		public static string ToStr(object obj)
		{
			return ToStr(obj, true);
		}
		//********************************************************************
		public static string ToStr(object obj, bool bIndented)
		{
			if(bIndented)
			{
				s_PrettyWriter.Reset();
				JsonMapper.ToJson(obj, s_PrettyWriter);
				string pretty = s_PrettyWriter.ToString();

				return pretty;
			}else{
				string rawStr = JsonMapper.ToJson(obj);
				return rawStr;
			}
		}
		//********************************************************************
		public static T ToObj<T>(string str)
		{
			T data = JsonMapper.ToObject<T>(str);
			return data;
		}
		//********************************************************************
		public static object ToObj(string str, Type t)
		{
			object obj = JsonMapper.ToObject(str, t);
			return obj;
		}
	}
}
