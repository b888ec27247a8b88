using System;
using System.Runtime.Serialization;
using System.Drawing;

namespace Mivolor.VMS
{
	/// <summary>
	/// Распознанный блоб СИЗ-а.
	/// Содержит ID блоба, его координаты, результат сортировки, результат распознавания костяка - набора характерных точек.
	/// IsOk - результат проверки блоба на соответствие требованиям, true - соответствует, null - не определено
	/// </summary>
	[Serializable]
	public class PPEBlob : ICloneable
	{
		public int ID { get; set; }

		public RectangleF Rect { get; set; }

		/// <summary>
		/// Результат сортировки блоба
		/// </summary>
		public PPEClassifierResult ClassifierResult { 
			get { return _classifierResult; } 
			set { _classifierResult = value ?? new PPEClassifierResult(); } 
		}

		/// <summary>
		/// Результат распознавания элементов "скелета"
		/// </summary>
		public PPESkeletonResult SkeletonResult { 
			get { return _skeletonResult; }
			set { _skeletonResult = value ?? new PPESkeletonResult(); }
		}

		/// <summary>
		/// Результат проверки на соответствие требованиям. true-в установленных поясах имеется требуемое СИЗ
		/// </summary>
		public bool? IsOk { get; set; }

		#region Private fields

		PPEClassifierResult _classifierResult = new PPEClassifierResult();
		PPESkeletonResult _skeletonResult = new PPESkeletonResult();

		#endregion

		#region Constructors

		public PPEBlob()
		{
		}

		public PPEBlob(PPEBlob blob)
		{
			if( blob == null ) {
				throw new ArgumentNullException();
			}

			ID = blob.ID;
			Rect = blob.Rect;
			IsOk = blob.IsOk;

			// The nested results are cloned so that the copy and the source never share mutable
			// result objects.
			ClassifierResult = (PPEClassifierResult)blob.ClassifierResult.Clone();
			SkeletonResult = (PPESkeletonResult)blob.SkeletonResult.Clone();
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			return new PPEBlob(this);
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
			PPEBlob other = (PPEBlob)obj;
			return
				ID == other.ID && Rect == other.Rect && IsOk == other.IsOk &&
				object.Equals(ClassifierResult, other.ClassifierResult) &&
				object.Equals(SkeletonResult, other.SkeletonResult);
		}

		/// <summary>
		/// Only ID feeds the hash, so blobs that are equal by Equals always share a hash.
		/// </summary>
		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		#endregion

		/// <summary>
		/// This runs after deserialization and replaces a missing skeleton result with an empty
		/// one, so SkeletonResult never returns null.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			if( _skeletonResult == null ) {
				_skeletonResult = new PPESkeletonResult();
			}
		}
	}
}
