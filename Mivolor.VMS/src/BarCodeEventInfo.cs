/*
 * Carries the text of one recognised bar code on top of the shared camera event data, and uses
 * that text for its short, long and CSV descriptions.
 */
using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// Структура, описывающая событие распознавания штрих-кодов
	/// </summary>
	[Serializable]
	public class BarCodeEventInfo : CameraEventInfo
	{
		/// <summary>
		/// Разпознанный текст
		/// </summary>
		public string Text {
			get { return _text; }
			set { _text = value; }
		}


		#region Private fields

		string _text = string.Empty;
		#endregion

		#region Constructors

		public BarCodeEventInfo()
		{
		}

		public BarCodeEventInfo(BarCodeEventInfo ei) :
			base(ei)
		{
			Text = ei.Text;
		}

		#endregion

		#region CameraEventInfo methods

		public override string GetShortUserDescription()
		{
			return Text;
		}

		public override string GetLongUserDescription()
		{
			return Text;
		}

		public override string GetCsvDescription()
		{
			// For Text "4600123" this returns "Text=4600123".
			return "Text=" + Text;
		}

		#endregion

		#region ICloneable Members

		public override object Clone()
		{
			return new BarCodeEventInfo(this);
		}

		#endregion

		#region Equals, GetHashCode

		public override bool Equals(object obj)
		{
			if( ReferenceEquals(this, obj) ) {
				return true;
			}
			if( ReferenceEquals(obj, null) || GetType() != obj.GetType() ) {
				return false;
			}
			BarCodeEventInfo other = (BarCodeEventInfo)obj;
			// Only Text is compared, so two events with equal text but different base event data
			// count as equal; GetHashCode hashes the same Text to match.
			return Text == other.Text;
		}

		public override int GetHashCode()
		{
			return Text.GetHashCode();
		}

		#endregion
	}
}
