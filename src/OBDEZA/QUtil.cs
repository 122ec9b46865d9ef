/*
 * Builds rotations from a look direction and a reference direction, and mirrors rotations through
 * a plane. In each LookAt variant, the first letter names the local axis that points along the
 * look direction and the second names the axis that follows the reference. Each variant finds the
 * third axis by a cross product and recomputes the reference axis so the frame is orthogonal. When
 * the two inputs are parallel, it falls back to a world axis. The Reflect methods mirror two basis
 * axes of a rotation and rebuild a proper rotation from them.
 */
using UnityEngine;

namespace OBDEZA {
	public class QUtil {

		//********************************************************************
		public static Quaternion LookAt(LookAtMtd mtd, Vector3 lookDir, Vector3 refDir)
		{
			// Dispatches on LookAtMtd to the variant with the same letters; an unexpected value is
			// logged and gives the identity rotation.
			switch(mtd)
			{
			case LookAtMtd.XY:	return LookAtXY(lookDir, refDir);
			case LookAtMtd.XZ:	return LookAtXZ(lookDir, refDir);
			case LookAtMtd.YX:	return LookAtYX(lookDir, refDir);
			case LookAtMtd.YZ:	return LookAtYZ(lookDir, refDir);
			case LookAtMtd.ZX:	return LookAtZX(lookDir, refDir);
			case LookAtMtd.ZY:	return LookAtZY(lookDir, refDir);
			default:
				Dbg.LogErr("QUtil.LookAt: unexpected method: {0}", mtd);

				// MUST not reach here, BUT, anyway...return something...
				return Quaternion.identity;
			}
		}

		//********************************************************************
		public static Quaternion LookAtZY(Vector3 lookDir, Vector3 refDir)
		{
			Vector3 z = lookDir;

			Vector3 y = refDir;
			Vector3 x;

			// Special case for both inputs equal to world up: the result keeps Z up, Y toward
			// -forward and X right.
			if(z == Vector3.up && y == Vector3.up)
			{
				y = -Vector3.forward;
				x = Vector3.right;
			}else{
				
				// y cross z is perpendicular to both inputs and is zero when they are parallel.
				// Unity's Vector3 equality is approximate, so nearly parallel pairs also take the
				// fallback to world up.
				x = Vector3.Cross(y,z);
				if(x == Vector3.zero)
				{
					y = Vector3.up;
					x = Vector3.Cross(y,z);
				}

				// Recomputing y as z cross x leaves only the part of the reference perpendicular
				// to the look direction. For example, look (0,0,1) and ref (0,1,0) give x (1,0,0),
				// y (0,1,0) and the identity rotation.
				y = Vector3.Cross(z,x);
			}

			return Quaternion.LookRotation(z, y);
		}

		//********************************************************************
		public static Quaternion LookAtZX(Vector3 lookDir, Vector3 refDir)
		{
			Vector3 z = lookDir;

			Vector3 x = refDir;
			Vector3 y;

			if(z == Vector3.right && x == Vector3.right)
			{
				x = -Vector3.forward;
				y = Vector3.up;
			}else{
				// z cross x gives the local Y; a parallel pair falls back to world right as the
				// reference.
				y = Vector3.Cross(z,x);
				if(y == Vector3.zero)
				{
					x = Vector3.right;
					y = Vector3.Cross(z,x);
				}

				x = Vector3.Cross(y,z);
			}

			return Quaternion.LookRotation(z, y);
		}
		//********************************************************************
		public static Quaternion LookAtXY(Vector3 lookDir, Vector3 refDir)
		{
			Vector3 y = refDir;
			Vector3 z = lookDir;
			Vector3 x;

			if(z == Vector3.up && y == Vector3.up)
			{
				y = -Vector3.forward;
				x = -Vector3.right;
			}else{
				x = Vector3.Cross(z, y);
				if(x == Vector3.zero)
				{
					y = Vector3.up;
					x = Vector3.Cross(z, y);
				}

				y = Vector3.Cross(x,z);
			}

			// The computed x is passed as forward, so the result's local X, which is y cross that
			// vector, ends up along the look direction and its Y along the reference.
			return Quaternion.LookRotation(x, y);
		}
		//********************************************************************
		public static Quaternion LookAtXZ(Vector3 lookDir, Vector3 refDir)
		{
			Vector3 y;
			Vector3 x = refDir;
			Vector3 z = lookDir;

			if(z == Vector3.forward && x == Vector3.forward)
			{
				x = -Vector3.right;
				y = Vector3.up;
			}else{
				y = Vector3.Cross(x,z);
				if(y == Vector3.zero)
				{
					x = Vector3.forward;
					y = Vector3.Cross(x,z);
				}

				x = Vector3.Cross(z,y);
			}

			// Forward gets look cross y, which leaves local X along the look direction and local Z
			// along the part of the reference perpendicular to it; world forward is the fallback
			// reference.
			return Quaternion.LookRotation(x, y);
		}
		//********************************************************************
		public static Quaternion LookAtYX(Vector3 lookDir, Vector3 refDir)
		{
			Vector3 x = lookDir;

			Vector3 y = refDir;
			Vector3 z;

			if(x == Vector3.right && y == Vector3.right)
			{
				y = Vector3.down;
				z = Vector3.forward;
			}else{
				z = Vector3.Cross(y,x);
				if(z == Vector3.zero)
				{
					y = Vector3.right;
					z = Vector3.Cross(y,x);
				}

				y = Vector3.Cross(x,z);
			}

			// Passing the look direction as up makes local Y point along it. Forward is ref cross
			// look, so local X ends up along the reference; world right is the fallback.
			return Quaternion.LookRotation(z, x);
		}
		//********************************************************************
		public static Quaternion LookAtYZ(Vector3 lookDir, Vector3 refDir)
		{
			Vector3 x;
			Vector3 y = refDir;
			Vector3 z = lookDir;

			if(z == Vector3.forward && y == Vector3.forward)
			{
				y = Vector3.down;
				x = Vector3.right;
			}else{
				x = Vector3.Cross(z,y);
				if(x == Vector3.zero)
				{
					y = Vector3.forward;
					x = Vector3.Cross(z,y);
				}

				y = Vector3.Cross(x,z);
			}

			// Forward is the recomputed reference and up is the look direction, so local Y points
			// along the look and local Z along the reference; world forward is the fallback.
			return Quaternion.LookRotation(y, z);
		}

		//********************************************************************
		public static Quaternion ReflectX_YZ(Quaternion q)
		{
			// Mirrors local Z and Y across the plane whose normal is world X. A mirror image is
			// not a rotation, so LookRotation keeps those two axes, and the result's X comes out
			// opposite the mirrored X.
			Vector3 z = q * Vector3.forward;
			Vector3 y = q * Vector3.up;

			Vector3 reflectZ = Vector3.Reflect(z, Vector3.right);
			Vector3 reflectY = Vector3.Reflect(y, Vector3.right);

			return Quaternion.LookRotation(reflectZ, reflectY);
		}
		//********************************************************************
		public static Quaternion ReflectX_XZ(Quaternion q)
		{
			Vector3 z = q * Vector3.forward;
			Vector3 x = q * Vector3.right;

			Vector3 reflectZ = Vector3.Reflect(z, Vector3.right);
			Vector3 reflectX = Vector3.Reflect(x, Vector3.right);
			
			// Mirrored Z cross mirrored X equals the mirrored Y reversed, so Z and X follow the
			// mirror and Y is flipped.
			Vector3 reflectY = Vector3.Cross(reflectZ, reflectX);

			return Quaternion.LookRotation(reflectZ, reflectY);
		}
		//********************************************************************
		public static Quaternion ReflectX_XY(Quaternion q)
		{
			Vector3 x = q * Vector3.right;
			Vector3 y = q * Vector3.up;

			Vector3 reflectX = Vector3.Reflect(x, Vector3.right);
			Vector3 reflectY = Vector3.Reflect(y, Vector3.right);

			// Mirrored X cross mirrored Y is the mirrored Z reversed, so X and Y follow the mirror
			// and Z is flipped.
			Vector3 reflectZ = Vector3.Cross(reflectX, reflectY);

			return Quaternion.LookRotation(reflectZ, reflectY);
		}

		//********************************************************************
		public static Quaternion Reflect_YZ(Quaternion q, Vector3 planeNormal)
		{
			Vector3 z = q * Vector3.forward;
			Vector3 y = q * Vector3.up;

			// Works like ReflectX_YZ but across the plane with the given normal; the next two
			// methods likewise match their ReflectX counterparts.
			Vector3 reflectZ = Vector3.Reflect(z, planeNormal);
			Vector3 reflectY = Vector3.Reflect(y, planeNormal);

			return Quaternion.LookRotation(reflectZ, reflectY);
		}
		//********************************************************************
		public static Quaternion Reflect_XZ(Quaternion q, Vector3 planeNormal)
		{
			Vector3 z = q * Vector3.forward;
			Vector3 x = q * Vector3.right;
			
			Vector3 reflectZ = Vector3.Reflect(z, planeNormal);
			Vector3 reflectX = Vector3.Reflect(x, planeNormal);

			Vector3 reflectY = Vector3.Cross(reflectZ, reflectX);
			
			return Quaternion.LookRotation(reflectZ, reflectY);
		}
		//********************************************************************
		public static Quaternion Reflect_XY(Quaternion q, Vector3 planeNormal)
		{
			Vector3 x = q * Vector3.right;
			Vector3 y = q * Vector3.up;
			
			Vector3 reflectX = Vector3.Reflect(x, planeNormal);
			Vector3 reflectY = Vector3.Reflect(y, planeNormal);

			Vector3 reflectZ = Vector3.Cross(reflectX, reflectY);
			
			return Quaternion.LookRotation(reflectZ, reflectY);
		}
		//********************************************************************
		public static Quaternion Normalize(Quaternion rot)
		{
			// Takes the four-component length; for example, (0,0,0,2) has length 2 and becomes
			// (0,0,0,1).
			float mag= Mathf.Sqrt(rot.x*rot.x + rot.y*rot.y + rot.z*rot.z + rot.w*rot.w);
			Dbg.Assert(mag != 0, "QUtil.Normalize: the given Quaternion is all 0");
			rot.x /= mag;
			rot.y /= mag;
			rot.z /= mag;
			rot.w /= mag;

			return rot;
		}
	}
}
