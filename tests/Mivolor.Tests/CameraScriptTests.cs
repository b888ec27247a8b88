/*
 * Exercises the script machinery end to end. CameraScript.Matches decides from an event whether a
 * script fires. SimpleConditionChecker compares one named property with a condition's text value.
 * CreateVariables gathers values from a script, event, camera and group, which Prepare and
 * CameraScriptContext then substitute into %Name% placeholders. Events are placed at fixed hours
 * of one Monday so the time table outcome is predictable, and the culture test swaps the thread
 * culture and restores it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	/// <summary>
	/// L10: the server runs a script when an event matches its trigger (type, cameras, parameter
	/// conditions, time table) and fills the script's action texts with the event's variables.
	/// </summary>
	public class CameraScriptTests
	{
		// 14 December 2026 is a Monday.
		private static readonly DateTime Monday = new DateTime( 2026, 12, 14 );

		private static SimpleCondition Condition( string variable, SimpleConditionOperator oper, string value ) =>
			new SimpleCondition { Variable = variable, Operator = oper, Value = value };

		/// <summary>
		/// The event type can be overridden, so a test can pair input-port info with another event
		/// type.
		/// </summary>
		private static CameraEvent InputPortEvent( Guid cameraId, int port, bool signaled, DateTime time, CameraEventType type = CameraEventType.CameraInputPort ) =>
			new CameraEvent( Guid.NewGuid(), Guid.Empty, type, cameraId, time, info: new CameraInputPortEventInfo { PortNumber = port, IsSignaled = signaled } );

		[Fact]
		public void ScriptMatchesTypeCamerasConditionsAndTimeTable()
		{
			var camera = Guid.NewGuid();
			var script = new CameraScript
			{
				Type = CameraEventType.CameraInputPort,
				CameraIds = { camera },
				// Port 2 or 3 (same variable: either), and signaled (other variable: also).
				Params = new CameraScriptInputPortParams { Conditions = {
					Condition( "PortNumber", SimpleConditionOperator.Equal, "2" ),
					Condition( "PortNumber", SimpleConditionOperator.Equal, "3" ),
					Condition( "IsSignaled", SimpleConditionOperator.Equal, "true" ) } },
				TimeTable = { new CameraScriptTime { StartTime = TimeSpan.FromHours( 8 ), EndTime = TimeSpan.FromHours( 18 ), Days = WeekDays.Monday } }
			};
			// 10:00 falls inside the 08:00–18:00 Monday window; the 19:00 used below falls outside
			// it.
			var at10 = Monday.AddHours( 10 );

			// Only the first event meets every part of the trigger; each following one breaks
			// exactly one part: camera, type, port number, signal, then time.
			Assert.True( script.Matches( InputPortEvent( camera, 3, true, at10 ), null ) );
			Assert.False( script.Matches( InputPortEvent( Guid.NewGuid(), 3, true, at10 ), null ) );
			Assert.False( script.Matches( InputPortEvent( camera, 3, true, at10, CameraEventType.Motion ), null ) );
			Assert.False( script.Matches( InputPortEvent( camera, 4, true, at10 ), null ) );
			Assert.False( script.Matches( InputPortEvent( camera, 2, false, at10 ), null ) );
			Assert.False( script.Matches( InputPortEvent( camera, 2, true, Monday.AddHours( 19 ) ), null ) );

			// With all cameras allowed and no parameter conditions, an unsignaled event on port 4
			// from an unknown camera still matches, since its type and time still fit.
			script.IsForAllCameras = true;
			script.Params = null;
			Assert.True( script.Matches( InputPortEvent( Guid.NewGuid(), 4, false, at10 ), null ) );
			Assert.Throws<ArgumentNullException>( () => script.Matches( null, null ) );
		}

		[Fact]
		public void ConditionsCompareByTheFieldsType()
		{
			var cameraId = Guid.NewGuid();
			var cameraEvent = new CameraEvent( Guid.NewGuid(), Guid.Empty, CameraEventType.External, cameraId, Monday );
			var info = new ExternalEventInfo { ExternalType = "Door" };
			var port = new CameraInputPortEventInfo { PortNumber = 3, IsSignaled = true };

			// Property names match regardless of case, and the text is parsed as the property's
			// type: 3 >= 2 holds, while "three" fails to parse and gives false rather than null.
			Assert.True( SimpleConditionChecker.CheckProperty( port, Condition( "portnumber", SimpleConditionOperator.GreaterOrEqual, "2" ) ) );
			Assert.False( SimpleConditionChecker.CheckProperty( port, Condition( "PortNumber", SimpleConditionOperator.Equal, "three" ) ) );
			// "yes" is accepted as true for a bool property.
			Assert.True( SimpleConditionChecker.CheckProperty( port, Condition( "IsSignaled", SimpleConditionOperator.Equal, "yes" ) ) );
			// Enums compare by number, not by name.
			Assert.True( SimpleConditionChecker.CheckProperty( cameraEvent, Condition( "Type", SimpleConditionOperator.Equal, ( (int) CameraEventType.External ).ToString() ) ) );
			Assert.False( SimpleConditionChecker.CheckProperty( cameraEvent, Condition( "Type", SimpleConditionOperator.Equal, "External" ) ) );
			Assert.True( SimpleConditionChecker.CheckProperty( cameraEvent, Condition( "CameraID", SimpleConditionOperator.Equal, cameraId.ToString() ) ) );
			// String values compare case-sensitively, so "Door" differs from "door" and NotEqual
			// holds.
			Assert.True( SimpleConditionChecker.CheckProperty( info, Condition( "ExternalType", SimpleConditionOperator.NotEqual, "door" ) ) );
			// A type it cannot compare, an unknown name and no object give "cannot check".
			Assert.Null( SimpleConditionChecker.CheckProperty( cameraEvent, Condition( "Time", SimpleConditionOperator.Equal, "x" ) ) );
			Assert.Null( SimpleConditionChecker.CheckProperty( port, Condition( "Missing", SimpleConditionOperator.Equal, "1" ) ) );
			Assert.Null( SimpleConditionChecker.CheckField( null, Condition( "PortNumber", SimpleConditionOperator.Equal, "1" ) ) );
		}

		[Fact]
		public void EventVariablesFillActionTextAndScriptContext()
		{
			var camera = new Camera { ID = Guid.NewGuid(), Name = "Gate" };
			var info = new ExternalEventInfo { ExternalType = "Door", ShortDescription = "open", LongDescription = "open for 5 minutes" };
			var cameraEvent = new CameraEvent( Guid.NewGuid(), Guid.Empty, CameraEventType.External, camera.ID, Monday.Add( new TimeSpan( 0, 9, 5, 7, 123 ) ), info: info );
			var script = new CameraScript { ID = Guid.NewGuid(), Name = "Night watch" };
			// The group, frame path and camera supply %CameraGroup%, %FrameFilePath% and
			// %CameraName%; the last two arguments are null here.
			var variables = CameraScriptAction.CreateVariables( script, cameraEvent, camera, new CameraGroup { Name = "Yard" }, "frame.jpg", null, null );

			// Placeholder names match in any case, as %cameraname% shows; %LPR_Plate% has no value
			// for an external event and becomes empty.
			var sms = new CameraScriptSmsAction { Message = "%ScriptName% %CameraGroup%/%cameraname% %TimeFormatT3% %EventShortDesc% | %EventLongDesc% [%LPR_Plate%] %FrameFilePath%" };
			var prepared = (CameraScriptSmsAction) sms.Prepare( variables );

			// From 09:05:07.123, TimeFormatT3 gives 09-05-07.123. The short description is the
			// external type, a dot and the short text, and the long one puts the type and the long
			// text on separate lines.
			Assert.Equal( "Night watch Yard/Gate 09-05-07.123 Door. open | Door\r\nopen for 5 minutes [] frame.jpg", prepared.Message );
			// Prepare returns a new action and leaves the placeholders in the source one, so the
			// same script can be prepared again for another event.
			Assert.StartsWith( "%ScriptName%", sms.Message );

			var context = new CameraScriptContext( script.ID, cameraEvent, variables );
			// Lookups accept a name with or without the percent signs and in any case, and EventID
			// gives the event's ID itself as the value.
			Assert.Equal( "Gate", context.GetValueAsString( "%CAMERANAME%" ) );
			Assert.Equal( cameraEvent.ID, context.GetValue( "EventID" ) );
			Assert.Equal( "Gate at 09-05", context.ReplaceVariablesWithValues( "%CameraName% at %TimeFormatT1%" ) );
			// An unknown name gives an empty string as text but null as a value.
			Assert.Equal( string.Empty, context.GetValueAsString( "NoSuchVariable" ) );
			Assert.Null( context.GetValue( "NoSuchVariable" ) );
		}

		[Fact]
		public void FaceNumbersAreWrittenInTheInvariantCulture()
		{
			// 36.64 is expected as 36.6 with one decimal, while 0.91 keeps both of its decimals.
			var cameraEvent = new CameraEvent( Guid.NewGuid(), Guid.Empty, CameraEventType.FaceRecognition, Guid.NewGuid(), Monday, info: new FREventInfo { Temperature = 36.64f, LivenessFactor = 0.91f } );
			var script = new CameraScript { ID = Guid.NewGuid(), Name = "Entrance" };
			var culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				// ru-RU writes decimals with a comma, so a dot in the output shows that the
				// invariant culture was used.
				Thread.CurrentThread.CurrentCulture = new CultureInfo( "ru-RU" );
				var context = new CameraScriptContext( script.ID, cameraEvent, CameraScriptAction.CreateVariables( script, cameraEvent, null, null, null, null, null ) );

				Assert.Equal( "36.6 0.91", context.ReplaceVariablesWithValues( "%FR_Temperature% %FR_Liveness%" ) );
			}
			finally
			{
				// Restoring the culture in finally keeps ru-RU from leaking into later tests on
				// this thread, even when an assertion fails.
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}
	}
}
