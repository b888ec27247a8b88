using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
	/// <summary>
	/// Параметры модуля распознавания штриход-кодов
	/// </summary>
	[Serializable]
	public class BarCodeCameraModule : CameraModule
	{
		/// <summary>
		/// Идентификатор модуля
		/// </summary>
		public static readonly Guid ModuleID = new Guid("{37AF453A-5B3D-4A28-A4C1-697CEDE1673C}");
		/// <summary>
		/// Минимальная поддерживаемая версия сервера
		/// </summary>
		public static readonly Version MinimumVersion = new Version(2, 1, 2, 116);

		public override Guid ID {
			get { return ModuleID; }
		}

		public static string ModuleName {
			get { return Properties.Resources.BarCodeCameraModule_ModuleName; }
		}

		public override bool IsServerAnalytics { get { return true; } }

		public override bool IsIndexable { get { return true; } }

		/// <summary>
		/// Показывает, что анализ следует запускать только при обнаружении движения
		/// </summary>
		public bool AnalyzeOnMotion {
			get { return _analyzeOnMotion; }
			set { _analyzeOnMotion = value; }
		}

		/// <summary>
		/// Время жизни информации о распознанном штрихкоде в секундах. По истечении этого времени информация будет сброшена
		/// </summary>
		public int LifeTimeSec {
			get { return _lifeTimeSec; }
			// The value is clamped to the range 1 to 300 seconds, so for example 0 becomes 1 and
			// 1000 becomes 300.
			set { _lifeTimeSec = value.LimitToRange(1, 300); }
		}

		/// <summary>
		/// Зона, в которой производится распознавание штриход-кодов
		/// </summary>
		public RectangleF ProcessArea {
			get { return _processArea; }
			set { _processArea = value; }
		}

		#region Private fields

		bool _analyzeOnMotion = true;
		int _lifeTimeSec = 10;
		/// <summary>
		/// The default covers the range 0 to 100 on both axes, which appears to be the whole frame
		/// in percent.
		/// </summary>
		RectangleF _processArea = new RectangleF(0, 0, 100, 100);

		#endregion

		#region Constructors

		/// <summary>
		/// Конструктор. Устанавливает некоторые параметры, которые задают поведение по умолчанию
		/// </summary>
		public BarCodeCameraModule()
		{
			// With this default, events from the module raise an alarm automatically, and the
			// seconds value is 0.
			AutoAlarmSeconds = 0;
			AutoAlarm = true;
		}

		public BarCodeCameraModule(BarCodeCameraModule module)
			: base(module)
		{
			AnalyzeOnMotion = module.AnalyzeOnMotion;
			// This setter clamps again, but a value copied from another module is already within
			// range.
			LifeTimeSec = module.LifeTimeSec;
			ProcessArea = module.ProcessArea;
		}

		#endregion

		#region ICloneable Members

		public override object Clone()
		{
			return new BarCodeCameraModule(this);
		}

		#endregion

		#region Equals, GetHashCode

		public override bool Equals(object obj)
		{
			BarCodeCameraModule other = obj as BarCodeCameraModule;
			return other != null && base.Equals(other) &&
				AnalyzeOnMotion == other.AnalyzeOnMotion && LifeTimeSec == other.LifeTimeSec && ProcessArea == other.ProcessArea;
		}

		public override int GetHashCode()
		{
			// The hash uses the module ID, which is the same for every instance, so all instances
			// share one hash.
			return ID.GetHashCode();
		}

		#endregion

		/// <summary>
		/// Возвращает уровень тревоги для события BarCodeEvent
		/// </summary>
		public override CameraAlarmLevel GetAlarmLevel(CameraEventInfo info)
		{
			// Every event from this module has the notification level, whatever the info contains.
			return CameraAlarmLevel.Notification;
		}

		/// <summary>
		/// Возвращает тип события, которым данный модуль должен взводить тревогу
		/// </summary>
		public override CameraEventType? GetEventType()
		{
			return CameraEventType.BarCodeEvent;
		}

		public override string GetModuleName()
		{
			return ModuleName;
		}

		[OnDeserialized]
		void OnDeserialized(StreamingContext context)
		{
		}
	}
}
