/*
 * Holds one camera cell of a view layout: its grid span, camera, refresh rate, stream-switch
 * width, display options and a keyed Hashtable of extra settings. Setters coerce values into range
 * instead of rejecting them. Fish-eye parameters live in the Hashtable and pass through the
 * generic GetValue and SetValue helpers, which the copy constructor and Equals also use.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Collections;

namespace Mivolor.VMS
{
    #region Class ViewProfileCell

    /// <summary>
    /// Класс, описывающий параметры отображения камеры в рамках конкретного стиля
    /// </summary>
    [Serializable]
    public sealed class ViewProfileCell : ICloneable
    {
        #region Constants

        private const string FISH_EYE_PARAMS_KEY	= "FishEyeParams";
        #endregion

        #region Fields

        private int _colSpan	= 1;
        private int _rowSpan 	= 1;
        private int _fps		= 0;
		private int _sourceSwitchWidth = 640;
		/// <summary>
		/// Keyed store for settings beyond the fixed fields; GetValue reads it and also writes a
		/// default when a key is absent or holds another type.
		/// </summary>
		private Hashtable _advancedProperties = new Hashtable();


        #endregion

        #region Public fields

        /// <summary>
        /// Свойства cell
        /// </summary>
        public ViewProfileCellProperties Properties;

        /// <summary>
		/// Способ масштабирования изображения.
		/// </summary>
		public ImageStretchType StretchType;

        #endregion

        #region Properties

        /// <summary>
        /// Ширина (в клетках)
        /// </summary>
        public int ColSpan
        {
            get
            {
                return _colSpan;
            }
            // Out-of-range values are clamped to 1..10, so 0 becomes 1 and 15 becomes 10; RowSpan
            // follows the same rule.
            set
            {
                if (value < 1)
                {
                    _colSpan = 1;
                    return;
                }

                if (value > 10)
                {
                    _colSpan = 10;
                    return;
                }

                _colSpan = value;
            }
        }

        /// <summary>
        /// Высота (в клетках)
        /// </summary>
        public int RowSpan
        {
            get
            {
                return _rowSpan;
            }
            set
            {
                if (value < 1)
                {
                    _rowSpan = 1;
                    return;
                }

                if (value > 10)
                {
                    _rowSpan = 10;
                    return;
                }

                _rowSpan = value;
            }
        }

        /// <summary>
        /// Id камеры
        /// </summary>
        public Guid CameraID { get; set; }

        /// <summary>
        /// Частота обновлений фреймов
        /// </summary>
        public int Fps
        {
            get
            {
                return _fps;
            }
            // Unlike the span setters, values outside 0..60 are reset to 0 instead of clamped, so
            // both 75 and -1 become 0.
            set
            {
                if (value < 0 || value > 60)
                {
                    _fps = 0;
                    return;
                }

                _fps = value;
            }
        }

        /// <summary>
        /// Ширина зоны окна просмотра, при которой включается получение потока с программно-масштабированным качеством
        /// </summary>
        public int SourceSwitchWidth
        {
            get
            {
                return _sourceSwitchWidth;
            }
            // Clamped to 0..2000; for example, -5 becomes 0 and 2500 becomes 2000.
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > 2000)
                {
                    value = 2000;
                }

                _sourceSwitchWidth = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Создает объект типа <c>ViewProfileCell</c>
        /// </summary>
        public ViewProfileCell()
        {
        }

        private ViewProfileCell(ViewProfileCell cell)
        {
            if (cell == null)
            {
                throw new ArgumentNullException();
            }

            ColSpan				= cell.ColSpan;
            RowSpan				= cell.RowSpan;
            CameraID			= cell.CameraID;
            Fps					= cell.Fps;
			SourceSwitchWidth	= cell.SourceSwitchWidth;
            Properties			= cell.Properties;
			StretchType			= cell.StretchType;
			
			// Carries the fish-eye parameters over through the public accessors; if the source had
			// none stored, its GetFishEyeParams first stores a default in the source's own table.
			SetFishEyeParams(cell.GetFishEyeParams());
		}

		#endregion

		#region Overrides

		public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            ViewProfileCell b = (ViewProfileCell)obj;

            // Fish-eye settings are compared with FishEyeParams.Equals after reading both sides,
            // and that read may insert default parameters into either cell's table.
            return _colSpan				== b.ColSpan
                && _rowSpan				== b.RowSpan
                && _fps					== b.Fps
                && CameraID				== b.CameraID
				&& SourceSwitchWidth	== b.SourceSwitchWidth
                && Properties			== b.Properties
                && StretchType			== b.StretchType
				&& GetFishEyeParams().Equals(b.GetFishEyeParams());
        }

        public override int GetHashCode()
        {
            // Combines the spans and the camera hash with XOR, so equal spans cancel out; for
            // example, ColSpan 2 and RowSpan 2 leave only the camera's hash.
            return (this.ColSpan ^ this.RowSpan ^ this.CameraID.GetHashCode());
        }
		#endregion

		#region ICloneable Members

		public object Clone()
		{
			return new ViewProfileCell(this);
		}

		#endregion

		#region Methods

		public void SetFishEyeParams(FishEyeParams renderParams)
		{
			if (renderParams == null)
			{
				throw new ArgumentNullException();
			}

			SetValue(FISH_EYE_PARAMS_KEY, renderParams);
		}

		public FishEyeParams GetFishEyeParams()
		{
			// When no parameters are stored, a new FishEyeParams with FishEyeMode.None is saved
			// and returned, so later calls return that stored object.
			return GetValue(FISH_EYE_PARAMS_KEY, new FishEyeParams(FishEyeMode.None));
		}

		#endregion

		#region Friend methods

		[OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Deserialization does not run field initializers, so a stream without this field
            // leaves the table null; recreating it lets GetValue and SetValue work.
            if (_advancedProperties == null)
            {
                _advancedProperties = new Hashtable();
            }
        }

		private T GetValue<T>(string key, T defaultValue)
		{
			// The Hashtable indexer returns null for a missing key, and null fails the is test, so
			// missing entries and entries of the wrong type are both replaced by defaultValue.
			if (!(_advancedProperties[key] is T))
			{
				_advancedProperties[key] = defaultValue;
			}

			return (T)_advancedProperties[key];
		}

		private void SetValue<T>(string key, T value)
		{
			_advancedProperties[key] = value;
		}

		#endregion
	}

    #endregion
}
