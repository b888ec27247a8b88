/*
 * Holds the simple conditions a camera script applies to track events and decides whether a given
 * event satisfies them. Conditions are grouped by variable name, and an event passes only when
 * each variable in the list has at least one condition that holds. Equality compares the condition
 * lists item by item after the base check passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivolor.VMS
{
	[Serializable]
	public class CameraScriptTrackParams : CameraScriptParams
	{
		//--

		public List<SimpleCondition> Conditions
		{
			get { return _conditions; }
			set { _conditions = value ?? new List<SimpleCondition>(); }
		}
		private List<SimpleCondition>	_conditions = new List<SimpleCondition>();

		//--

		public CameraScriptTrackParams() { }
		protected CameraScriptTrackParams( CameraScriptTrackParams parms )
		{
			if( parms == null )
				throw new ArgumentNullException();
			Conditions = parms.Conditions.CloneAllItems();
		}

		public override bool Equals( object obj )
		{
			if( !base.Equals( obj ) )
				return false;
			CameraScriptTrackParams parms1 = (CameraScriptTrackParams)obj;
			return Conditions.AreItemsEqual( parms1.Conditions );
		}

		public override int GetHashCode()
		{
			// The hash depends only on the runtime type, so editing the condition list never
			// changes it.
			return GetType().GetHashCode();
		}

		public override object Clone()
		{
			return new CameraScriptTrackParams( this );
		}

		public override bool IsTypeSupported( CameraEventType type )
		{
			return TypeHasTrackParams( type );
		}

		public override bool CheckEventInfo( CameraEventInfo eventInfo, List<object> advancedData )
		{
			var trackInfo = eventInfo as TrackEventInfo;
			if( trackInfo == null )
				return false;

			// grouping by variables, in each group there is at least one positive condition
			// if no positive condition for a group, then return false

			var positiveVariables = new List<string>();

			for( int conditionIndex = 0; conditionIndex < Conditions.Count; conditionIndex++ )
			{
				SimpleCondition c = Conditions[ conditionIndex ];
				// The field check runs first, and the property check is used only when the field
				// check gives no answer. A null from both counts as not satisfied.
				bool? checkField = SimpleConditionChecker.CheckField( trackInfo, c );
				bool? conditionResult = checkField.HasValue
					? checkField
					: SimpleConditionChecker.CheckProperty( trackInfo, c );
				if( conditionResult == true )
				{
					if( !positiveVariables.Contains( c.Variable ) )
						positiveVariables.Add( c.Variable );
					continue;
				}

				// prepare variable info
				int lastVarIndex = Conditions.FindLastIndex( delegate( SimpleCondition condition )
				{
					return condition.Variable == c.Variable;
				} );
				if( conditionIndex == lastVarIndex && !positiveVariables.Contains( c.Variable ) )
					return false;
			}

			// An empty condition list passes any track event.
			return true;
		}

		public static bool TypeHasTrackParams( CameraEventType type )
		{
			return type == CameraEventType.TrackEvent;
		}
	}
}
