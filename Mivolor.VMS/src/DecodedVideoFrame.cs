/*
 * Holds one decoded video frame as a raw byte buffer, with its pixel size, capture time and
 * key-frame flag. Create picks the I420 or RGB32 subclass from the format. The base constructor
 * rejects non-positive sizes and allocates the buffer. The subclass constructor then checks that
 * the caller's length is at least what VideoBufferHelper computes for that format. Dispose empties
 * the frame in place instead of setting it to null.
 */
#region Using Directives

using System;
using System.Drawing;

#endregion

namespace Mivolor.VMS
{
    // Базовый класс с кадром после декодирования
    public abstract class DecodedVideoFrame : IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Allocated once in the constructor with exactly the requested length, which may be larger
        /// than the format needs; replaced by an empty array on Dispose.
        /// </summary>
        private byte[] _data;
        private Size _size;
        /// <summary>
        /// Starts equal to _size and changes only through the RealImageSize setter, so it can
        /// differ from the buffer dimensions.
        /// </summary>
        private Size _realImageSize;
        #endregion

        #region Public Properties

        // Формат кадра
        public abstract DecodedVideoFormat Format { get; }
        
        // Данные кадра
        public byte[] Data
        {
            get { return _data; }
        }
        
        // Размер кадра
        public Size Size
        {
            get { return _size; }
        }
        
        // Шаг сканлинии 
        public int Stride
        {
            get { return _data.Length / _size.Height; }
        }
        
        // Реальный размер изображения
        public Size RealImageSize
        {
            get { return _realImageSize; }
            set { _realImageSize = value; }
        }
        
        // Время формирования кадра
        public System.DateTime Time { get; set; }

	    // Создаётся ли кадр на базе ключевого
        public bool IsBasedOnKeyFrame { get; set; }

        #endregion
        
        #region Construction

        // Создание кадра
        public static DecodedVideoFrame Create(DecodedVideoFormat format, Size size, int length)
        {
            if (format == DecodedVideoFormat.I420)
                return new I420DecodedVideoFrame(size, length);
            if (format == DecodedVideoFormat.RGB32)
                return new RGB32DecodedVideoFrame(size, length);
            // Any other format value throws, so a new format needs both a branch here and its own
            // subclass.
            throw new ArgumentOutOfRangeException();
        }
        
        // Конструктор
        protected DecodedVideoFrame(Size size, int length)
        {
            if (size.Width <= 0 || size.Height <= 0)
                throw new ArgumentOutOfRangeException("size");
            _size = size;
            _realImageSize = size;
            // The buffer is allocated here, before the subclass length check runs, so a too-short
            // length still allocates before the exception is thrown.
            _data = new byte[length];
        }
        #endregion

        #region IDisposable members

        // Метод, реализующий интерфейс IDisposable
        public virtual void Dispose()
        {
            // An empty array and Size.Empty, rather than null, keep Data and Size readable after
            // disposal.
            _data = new byte[0];
            _size = Size.Empty;
            _realImageSize = Size.Empty;
        }
        #endregion
    }

    // Класс с кадром I420 после декодирования
    public class I420DecodedVideoFrame : DecodedVideoFrame
    {
        #region Public Properties

        // Формат кадра
        public override DecodedVideoFormat Format
        {
            get { return DecodedVideoFormat.I420; }
        }
        #endregion

        #region Construction

        // Конструктор
        public I420DecodedVideoFrame(Size size, int length)
            : base(size, length)
        {
            // Both sides are rounded up to even. A 641x481 frame becomes 642x482 and needs
            // 642*482*3/2 = 464166 bytes; a shorter length throws.
            int allowedLength = VideoBufferHelper.CalculateBufferLengthForI420(size.Width, size.Height);
            if (length < allowedLength)
                throw new ArgumentOutOfRangeException("length");
        }
        #endregion
    }

    // Класс с кадром RGB после декодирования
    public class RGB32DecodedVideoFrame : DecodedVideoFrame
    {
        #region Public Properties

        // Формат кадра
        public override DecodedVideoFormat Format
        {
            get { return DecodedVideoFormat.RGB32; }
        }
        #endregion

        #region Construction

        // Конструктор
        public RGB32DecodedVideoFrame(Size size, int length)
            : base(size, length)
        {
            // Four bytes per pixel with no row padding, so 640x480 needs 640*480*4 = 1228800
            // bytes.
            int allowedLength = VideoBufferHelper.CalculateBufferLengthForARGB(size.Width, size.Height);
            if (length < allowedLength)
                throw new ArgumentOutOfRangeException("length");
        }
        #endregion
    }
}
