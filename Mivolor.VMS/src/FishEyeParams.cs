/*
 * Holds the dewarp view state of a fisheye image (mode, radius, pan angle, tilt angle and zoom)
 * and changes it step by step through DoAction. Vertical angle and zoom have private setters, so
 * apart from the copy constructor only DoAction and Reset change them. DoAction writes the fields
 * directly and keeps its own ranges, while the public setters clamp through LimitToRange.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public class FishEyeParams : ICloneable
	{
		private float _radius = 50.0f;

		public float Radius
		{
			get { return _radius; }
			set { _radius = value.LimitToRange(0.0f, 50.0f); }
		}

		private FishEyeMode _mode;

		public FishEyeMode Mode
		{
			get { return _mode; }
			set { _mode = value; }
		}

		private int _horizontalAngle;

		public int HorizontalAngle
		{
			get { return _horizontalAngle; }
			set { _horizontalAngle = value.LimitToRange(0, 360); }
		}

		private int _verticalAngle;

		public int VerticalAngle
		{
			get { return _verticalAngle; }
			private set { _verticalAngle = value.LimitToRange(0, 360); }
		}

		private int _zoom = 180;

		public int Zoom
		{
			get { return _zoom; }
			private set { _zoom = value.LimitToRange(0, 360); }
		}

		public FishEyeParams()
		{
		}

		public FishEyeParams(FishEyeMode mode)
		{
			Mode = mode;
		}

		public FishEyeParams(FishEyeParams renderParams)
		{
			if (renderParams == null)
				throw new ArgumentNullException();

			Mode = renderParams.Mode;
			Radius = renderParams.Radius;
			HorizontalAngle = renderParams.HorizontalAngle;
			VerticalAngle = renderParams.VerticalAngle;
			Zoom = renderParams.Zoom;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
				return true;

			if (obj == null || (GetType() != obj.GetType()))
				return false;

			var prp = (FishEyeParams)obj;

			return
				Mode == prp.Mode &&
				Radius == prp.Radius &&
				HorizontalAngle == prp.HorizontalAngle &&
				VerticalAngle == prp.VerticalAngle &&
				Zoom == prp.Zoom;
		}

		public override int GetHashCode()
		{
			// The hash uses only HorizontalAngle, which agrees with Equals because equal objects
			// share that value.
			return HorizontalAngle.GetHashCode();
		}

		public object Clone()
		{
			return new FishEyeParams(this);
		}

		/// <summary>
		/// Restores the field initial values, with the mode set to None, which makes DoAction
		/// ignore every action until a mode is set.
		/// </summary>
		public void Reset()
		{
			_radius = 50.0f;
			_horizontalAngle = 0;
			_verticalAngle = 0;
			_zoom = 180;
			_mode = FishEyeMode.None;
		}

		public void DoAction(FishEyeAction action)
		{
			if (_mode == FishEyeMode.None)
				return;

			// Panning moves in 5-degree steps and wraps. Left from 355 gives 360 and then 0; right
			// from 0 gives -5 and then 355.
			if (action == FishEyeAction.MoveLeft)
			{
				_horizontalAngle += 5;
				if (_horizontalAngle >= 360)
				{
					_horizontalAngle -= 360;
				}
			}
			else if (action == FishEyeAction.MoveRight)
			{
				_horizontalAngle -= 5;
				if (_horizontalAngle < 0)
				{
					_horizontalAngle += 360;
				}
			}
			else if (action == FishEyeAction.MoveUp)
			{
				// Tilt and zoom only respond in S1_90 mode; in other modes only panning has an
				// effect.
				if (_mode == FishEyeMode.S1_90)
				{
					// Tilting up stops at 0.
					_verticalAngle -= 5;
					if (_verticalAngle < 0)
					{
						_verticalAngle = 0;
					}
				}
			}
			else if (action == FishEyeAction.MoveDown)
			{
				if (_mode == FishEyeMode.S1_90)
				{
					_verticalAngle += 5;
					if (_verticalAngle >= 360)
					{
						_verticalAngle = 360;
					}

					// Tilt is capped by zoom. With zoom 180 and tilt 180, MoveDown gives 185 and
					// then falls back to 180.
					if (_verticalAngle > _zoom)
					{
						_verticalAngle = _zoom;
					}
				}
			}
			else if (action == FishEyeAction.ZoomIn)
			{
				if (_mode == FishEyeMode.S1_90)
				{
					// Zoom stays between 120 and 300 in 5-degree steps.
					_zoom += 5;
					if (_zoom >= 300)
					{
						_zoom = 300;
					}
				}
			}
			else if (action == FishEyeAction.ZoomOut)
			{
				if (_mode == FishEyeMode.S1_90)
				{
					_zoom -= 5;
					if (_zoom <= 120)
					{
						_zoom = 120;
					}

					// Lowering zoom pulls tilt down with it, so tilt never exceeds zoom. For
					// example, zoom 125 with tilt 125 becomes zoom 120 with tilt 120.
					if (_zoom < _verticalAngle)
					{
						_verticalAngle = _zoom;
					}
				}
			}
		}
	}
}
