/*
 * Transform helpers that copy local or world placement and aim an object. Aiming turns a chosen
 * local axis toward a target while a second axis follows a reference direction. Other helpers
 * search the hierarchy by name or tag. The aiming methods form the direction from the transform's
 * position to the target and pass it to the matching QUtil routine. In each name, the first letter
 * is the axis that points at the target and the second letter is the axis that follows the
 * reference.
 */
using UnityEngine;
using OBDEZA;

namespace ExtMethods
{
	public static class TransformExt {

		//********************************************************************
		public static void CopyLocal(this Transform tr, Transform from)
		{
			tr.localPosition = from.localPosition;
			tr.localRotation = from.localRotation;
			tr.localScale = from.localScale;
		}
		//********************************************************************
		public static void CopyWorld(this Transform tr, Transform from)
		{
			tr.position = from.position;
			tr.rotation = from.rotation;
			// Only localScale is copied, because Unity exposes world scale only as the read-only
			// lossyScale. Under differently scaled parents, the two objects can therefore differ
			// in world size.
			tr.localScale = from.localScale;
		}

		//********************************************************************
		public static void LookAtZY(this Transform tr, Vector3 targetPos, Vector3 newY)
		{
			// Unity's own LookAt already aims local Z and turns Y toward the given up vector, so
			// no QUtil call is needed.
			tr.LookAt(targetPos, newY);
		}
		//********************************************************************
		public static void LookAtZX(this Transform tr, Vector3 targetPos, Vector3 newX)
		{
			Vector3 z = targetPos - tr.position;
			Quaternion q = QUtil.LookAtZX(z, newX);

			tr.rotation = q;
		}
		//********************************************************************
		public static void LookAtXY(this Transform tr, Vector3 targetPos, Vector3 newY)
		{
			Vector3 z = targetPos - tr.position;
			Quaternion q = QUtil.LookAtXY(z, newY);
			
			tr.rotation = q;
		}
		//********************************************************************
		public static void LookAtXZ(this Transform tr, Vector3 targetPos, Vector3 newZ)
		{
			Vector3 z = targetPos - tr.position;
			Quaternion q = QUtil.LookAtXZ(z, newZ);
			
			tr.rotation = q;
		}
		//********************************************************************
		public static void LookAtYX(this Transform tr, Vector3 targetPos, Vector3 newX)
		{
			Vector3 z = targetPos - tr.position;
			Quaternion q = QUtil.LookAtYX(z, newX);
			
			tr.rotation = q;
		}
		//********************************************************************
		public static void LookAtYZ(this Transform tr, Vector3 targetPos, Vector3 newZ)
		{
			Vector3 z = targetPos - tr.position;
			Quaternion q = QUtil.LookAtYZ(z, newZ);
			
			tr.rotation = q;
		}
		///////////////////////////////////////////////////////////////////////////
		public static Transform FindByName(this Transform tr, string name)
		{
			// The search is depth-first pre-order: the transform itself is checked first, then
			// each child subtree in index order, so the first match in that order wins.
			if(tr.name == name)
				return tr;
			for(int i=0;i<tr.childCount;i++){
				Transform child = tr.GetChild(i);
				Transform cc = FindByName(child, name);
				if(cc != null)
					return cc;
			}
			return null;
		}

		//********************************************************************
		// returns the first tr under the given parent transform multiple returns if there's multiple gameObject
		public static Transform FindWithTag(this Transform parent, string tag)
		{
			// Searches the whole scene for active objects with the tag, then keeps the first one
			// under parent; IsChildOf also accepts parent itself. Which match comes first depends
			// on the order Unity returns.
			GameObject[] gameObjs = GameObject.FindGameObjectsWithTag(tag);
			
			foreach(GameObject go in gameObjs)
			{
				Transform ct = go.transform;
				if(ct.IsChildOf(parent))
				{
					return ct;
				}
			}
			
			return null;
		}

		//********************************************************************
		// Search itself and all its parents until it meets the tag
		// ** This is similar to FindWithTag, 
		// which also searches the given Transform, but if child's tag is not matched, it keeps searching from other object.. 
		public static Transform FindParentWithTag(this Transform self, string tag)
		{
			// Walks up from self to the root, so self is tested before any ancestor; the result is
			// null if none carries the tag.
			for(Transform ct = self;ct != null;ct = ct.parent)
			{
				if(ct.tag == tag)
				{
					return ct;
				}
			}

			return null;
		}

	}
	
}
