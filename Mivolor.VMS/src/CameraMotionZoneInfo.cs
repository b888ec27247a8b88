/*
 * Value-type identifier for a camera motion zone that holds only an index. Equality, hashing and
 * the == and != operators all compare that index alone, so two instances with the same Index are
 * interchangeable as keys.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public struct CameraMotionZoneInfo
	{
		public int Index;

		public CameraMotionZoneInfo(int index)
		{
			Index = index;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			CameraMotionZoneInfo cameraMotionZoneInfo = (CameraMotionZoneInfo)obj;
			return Index == cameraMotionZoneInfo.Index;
		}

		public override int GetHashCode()
		{
			return Index.GetHashCode();
		}

		public static bool operator ==(CameraMotionZoneInfo info1, CameraMotionZoneInfo info2)
		{
			return info1.Index == info2.Index;
		}

		public static bool operator !=(CameraMotionZoneInfo info1, CameraMotionZoneInfo info2)
		{
			return info1.Index != info2.Index;
		}
	}
}
