/*
 * Pairs a BaseObject with an ObjectOperationType. The constructor and the setter both reject a
 * null object, so Object is never null.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public sealed class ObjectOperation
	{
		public BaseObject Object
		{
			get { return _object; }
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				_object = value;
			}
		}

		public ObjectOperationType Type { get; set; }

		private BaseObject  _object;

		public ObjectOperation(BaseObject            obj,
							   ObjectOperationType   type)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			// Writes the field directly after its own null check, with the same rule as the
			// setter.
			_object = obj;
			Type = type;
		}
	}
}
