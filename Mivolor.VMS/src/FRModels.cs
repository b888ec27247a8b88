/*
 * Data types for face recognition: a detected face with its rectangle and descriptor bytes, a
 * stored descriptor tied to a face, and a stored face image tied to a person. The two BaseObject
 * types deep-copy their byte arrays when cloned and compare the arrays by content in Equals.
 */
using System;
using System.Drawing;
using System.Linq;

namespace Mivolor.VMS
{
	[Serializable]
	public class FRFoundFace
	{
		/// <summary>
		/// The readonly fields fix the rectangle and the array reference at construction, but the
		/// array contents are still shared with the caller.
		/// </summary>
		public readonly RectangleF FaceRect;

		public readonly byte[] DescriptorData;

		public FRFoundFace(RectangleF faceRect, byte[] descriptorData)
		{
			// Only the descriptor is checked, because the rectangle is a struct and cannot be
			// null.
			if (descriptorData == null)
				throw new ArgumentNullException();

			FaceRect = faceRect;
			DescriptorData = descriptorData;
		}
	}

	[Serializable]
	public class FRFaceDescriptor : BaseObject
	{
		public Guid FaceID { get; set; }

		public byte[] Data { get; set; }

		public FRFaceDescriptor()
		{
		}

		public FRFaceDescriptor(FRFaceDescriptor desc)
			: base(desc)
		{
			FaceID = desc.FaceID;

			// Copying into a new array keeps the clone and the source from sharing bytes; a source
			// with null Data throws a NullReferenceException here.
			Data = new byte[desc.Data.Length];
			Array.Copy(desc.Data, Data, desc.Data.Length);
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;

			var face = (FRFaceDescriptor)obj;

			// Data is compared byte by byte with SequenceEqual, not by reference.
			return
				FaceID == face.FaceID &&
				Data.SequenceEqual(face.Data);
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		public override object Clone()
		{
			return new FRFaceDescriptor(this);
		}
	}

	[Serializable]
	public class FRFace : BaseObject
	{
		public Guid PersonID { get; set; }

		public int Index { get; set; }

		public byte[] ImageData { get; set; }

		public FRFace()
		{
		}

		public FRFace(FRFace face)
			: base(face)
		{
			PersonID = face.PersonID;
			Index = face.Index;

			// Copying into a new array means edits to one face's image bytes do not show in its
			// clone.
			ImageData = new byte[face.ImageData.Length];
			Array.Copy(face.ImageData, ImageData, face.ImageData.Length);
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;

			var other = (FRFace)obj;

			return
				PersonID == other.PersonID &&
				Index == other.Index &&
				ImageData.SequenceEqual(other.ImageData);
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		public override object Clone()
		{
	        return new FRFace(this);
		}
	}
}
