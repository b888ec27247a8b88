/*
 * Describes a camera module whose analytics are not server analytics and whose results are not
 * indexable. It has a fixed identifier, a localized display name and no event type of its own.
 * Copies go through the base copy constructor, and equality adds only a type check to the base
 * comparison.
 */
using System;

using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	[Serializable]
	public class BuiltInAnalyticsCameraModule : CameraModule
	{
		public static readonly Guid ModuleID = new Guid( "{B895E1DF-271B-45CC-8B8D-DE1DF4622FB1}" );

		public override Guid ID
		{
			get { return ModuleID; }
		}

		public static string ModuleName
		{
			get { return Resources.BuiltInAnalyticsCameraModule_ModuleName; }
		}

		public override bool IsServerAnalytics
		{
			get { return false; }
		}

		public override bool IsIndexable
		{
			get { return false; }
		}

		//

		private const int DEFAULT_AUTO_ALARM_SECONDS = 300; // 5 min

		public BuiltInAnalyticsCameraModule()
		{
			AutoAlarm = true;
			// New instances start with auto-alarm on and a period of 300 seconds.
			AutoAlarmSeconds = DEFAULT_AUTO_ALARM_SECONDS;
		}
		public BuiltInAnalyticsCameraModule( BuiltInAnalyticsCameraModule config )
			: base( config )
		{
		}

		public override object Clone()
		{
			return new BuiltInAnalyticsCameraModule( this );
		}

		public override bool Equals( object obj )
		{
			var module = obj as BuiltInAnalyticsCameraModule;
			return ( module != null && base.Equals( module ) );
		}

		public override int GetHashCode()
		{
			// The hash comes only from the fixed module identifier, so every instance of this type
			// shares one hash code, which stays consistent with Equals.
			return ID.GetHashCode();
		}

		//

		public override CameraEventType? GetEventType()
		{
			return null;
		}

		public override string GetModuleName()
		{
			return ModuleName;
		}
	}
}
