/*
 * GameObject helpers. One pair gets a component or adds it if absent, or destroys it if present.
 * Another pair overwrites only the local position or scale axes selected by a FIELD bit mask. The
 * floats in the params array are consumed in x, y, z order for the set bits, so FIELDCNT, indexed
 * by the mask value, gives how many floats are expected. The transform is written only when a
 * component actually changes.
 */
using UnityEngine;

namespace ExtMethods
{
	public static class GOExt
	{
		/// <summary>
		/// X, Y and Z take one bit each, so every combination is a distinct value from 0 to 7.
		/// </summary>
		public enum FIELD
		{
			NONE = 0x0,			// for default case
			X = 0x1,
			Y = 0x2,
			XY = X | Y,
			Z = 0x4,
			XZ = X | Z,
			YZ = Y | Z,
			XYZ = X | Y | Z,
		}
		
		// 0:NONE, 1:X, 2:Y, 3:XY, 4:Z, 5:XZ, 6:YZ, 7:XYZ
		static int[] FIELDCNT = new int[]{0, 1, 1, 2, 1, 2, 2, 3};


		///////////////////////////////////////////////////////////////////////////
		public static T ForceGetComponent<T>(this GameObject go) where T:Component
		{
			T comp = go.GetComponent<T>();
			if(comp == null)
			{
				comp = go.AddComponent<T>();
			}
			
			return comp;
		}
		
		///////////////////////////////////////////////////////////////////////////
		public static void SilentDestroyComponent<T>(this GameObject go) where T:Component
		{
			T comp = go.GetComponent<T>();
			if(comp != null)
			{
				// Object.Destroy removes the component at the end of the current frame, not at
				// once.
				Object.Destroy(comp);
			}
		}

		///////////////////////////////////////////////////////////////////////////
		// pass any number of nums you want, corresponds to GOExt.FIELD value
		// Example:
		//	goTank.SetLocalPosition(GOExt.FIELD.XZ, 0.0f, -0.5f);
		public static void SetLocalPosition(this GameObject go, GOExt.FIELD f, params float[] p)
		{
			Vector3 orgPos = go.transform.localPosition;
			
			Vector3 newPos = orgPos;
			
			// FIELDCNT holds the number of set bits of the mask; for example, XZ is 5 and gives 2.
			// The mask must stay within 0 to 7 to index the table.
			int paramCnt = FIELDCNT[(int)f];
			if(paramCnt == 0)
				return;
			
			// If the count differs, too few floats make the indexing below throw, and extra floats
			// are left unused.
			Dbg.Assert(p.Length == paramCnt, "GOExt.SetLocalPosition: param cnt not fit: {0} != {1}", p.Length, paramCnt);
			
			int idx = 0;
			int val = (int)f;
			if((val & 0x1) != 0)
			{
				// idx advances only for set bits. For example, XZ with (0, -0.5) puts 0 in x and
				// -0.5 in z, and y keeps its old value.
				newPos.x = p[idx++];
			}
			if((val & 0x2) != 0)
			{
				newPos.y = p[idx++];
			}
			if((val & 0x4) != 0)
			{
				newPos.z = p[idx++];
			}
			
			// Skipping the write when nothing changed leaves the transform untouched.
			if(orgPos != newPos)
			{
				go.transform.localPosition = newPos;
			}
		}
		
		///////////////////////////////////////////////////////////////////////////
		// pass any number of nums you want, corresponds to GOExt.FIELD value
		// Example:
		//	goTank.SetLocalScale(GOExt.FIELD.X, 0.0f);
		public static void SetLocalScale(this GameObject go, GOExt.FIELD f, params float[] p)
		{
			Transform tr = go.transform;
			Vector3 orgScale = tr.localScale;
			
			Vector3 newScale = orgScale;
			
			int paramCnt = FIELDCNT[(int)f];
			if(paramCnt == 0)
				return;
			
			Dbg.Assert(p.Length == paramCnt, "GOExt.SetLocalScale: param cnt not fit: {0} != {1}", p.Length, paramCnt);
			
			int idx = 0;
			int val = (int)f;
			if((val & 0x1) != 0)
			{
				newScale.x = p[idx++];
			}
			if((val & 0x2) != 0)
			{
				newScale.y = p[idx++];
			}
			if((val & 0x4) != 0)
			{
				newScale.z = p[idx++];
			}
			
			if(newScale != orgScale)
			{
				go.transform.localScale = newScale;
			}
		}

	}
}
