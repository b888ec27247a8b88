/*
 * Describes a server-side fire and smoke module built on the PPE base module. It adds no settings
 * of its own, so copying and equality pass to the base class after a type check. It supplies its
 * module ID, localized name and event type. It hashes only the static ID, so all instances share
 * one hash code.
 */
using System;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    [Serializable]
	public class PPEFireSmokeCameraModule : PPEBaseCameraModule
    {
		private const int DEFAULT_AUTO_ALARM_SECONDS = 0;
        public static readonly Guid ModuleID = new Guid ("{673360CD-D694-425F-8909-91BBDD6EB11B}");

		public static string ModuleName
		{
			get { return Resources.PPEFireSmokeCameraModule_ModuleName; }
		}

		public static readonly Version MinimumVersion = new Version (2, 1, 2, 111);

        public override Guid ID
        {
            get { return ModuleID; }
        }

        public override bool IsServerAnalytics
        {
            get { return true; }
        }

        public override bool IsIndexable
        {
            get { return true; }
        }



        public PPEFireSmokeCameraModule ()
		{
		}

		public PPEFireSmokeCameraModule (PPEFireSmokeCameraModule config) : base (config)
        {
		}

		public override object Clone ()
        {
			return new PPEFireSmokeCameraModule (this);
        }

		public override bool Equals (Object obj)
		{
			PPEFireSmokeCameraModule other = obj as PPEFireSmokeCameraModule;

			// The 'as' cast turns null, or an object of another type, into a false result before
			// the base comparison runs.
			return (other != null) && base.Equals (other);
		}

		public override int GetHashCode ()
		{
			return ID.GetHashCode();
		}


		public override CameraEventType? GetEventType ()
		{
            return CameraEventType.PPEFireSmokeEvent;
		}


		public override string GetModuleName ()
		{
			return ModuleName;
		}
    }
}
