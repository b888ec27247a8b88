/*
 * Represents a camera found by name, with the list of addresses where it was seen. Both setters
 * reject null. Clone builds a new list and copies each address into it, so the clone's list can
 * change without touching the original's.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	[Serializable]
	public class FoundCamera : INamed, ICloneable
	{
		public string Name
		{
			get { return _name;}
			set
			{
				if (value == null)
					throw new System.ArgumentNullException();
				_name = value;
			}
		}

		public List<string> Addresses
		{
			get { return _addresses; }
			set
			{
				if (value == null)
					throw new System.ArgumentNullException();
				_addresses = value;
			}
		}

		private string       _name = String.Empty;
		private List<string> _addresses = new List<string>();

		public FoundCamera()
		{ }

		public FoundCamera(string name)
		{
			Name = name;
		}

		/// <summary>
		/// Protected so derived types can reuse the copy logic. Addresses are added to the list
		/// that the field initializer created for the new instance.
		/// </summary>
		protected FoundCamera(FoundCamera foundCamera)
		{
			if (foundCamera == null)
				throw new System.ArgumentNullException();

			Name = foundCamera.Name;
			foreach (string item in foundCamera.Addresses)
			{
				Addresses.Add(item);
			}
		}

		public object Clone()
		{
			return new FoundCamera(this);
		}
	}
}
