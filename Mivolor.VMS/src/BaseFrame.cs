using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Base class for video frames and audio frames.
    /// </summary>
    [Serializable]
    public class BaseFrame : IBaseFrame, ICloneable
    {
        private byte[] _data;

        /// <summary>
        /// Gets or sets the data of the frame.
        /// </summary>
        public byte[] Data
        {
            get { return _data; }
            // Null becomes an empty array, so Data and GetLength never see null.
            set { _data = value ?? new byte[0]; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseFrame"/> class.
        /// </summary>
        public BaseFrame()
        {
            _data = new byte[0];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseFrame"/> class.
        /// </summary>
        /// <param name="frame">The <see cref="BaseFrame"/> instance to clone.</param>
        public BaseFrame(BaseFrame frame)
        {
            if (frame == null)
            {
                throw new ArgumentNullException();
            }

            // The copy gets its own buffer, so changing either frame's bytes does not affect the
            // other.
            Data = new byte[frame.Data.Length];
            Array.Copy(frame.Data, Data, frame.Data.Length);
        }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        public virtual object Clone()
        {
            return new BaseFrame(this);
        }

        public int GetLength()
        {
            return _data.Length;
        }

        public byte[] GetData()
        {
            // Returns the internal buffer itself, not a copy, so a caller's writes change this
            // frame.
            return _data;
        }
    }
}
