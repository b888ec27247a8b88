using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Represents an audio frame and its properties.
    /// </summary>
    [Serializable]
    public class AudioFrame : BaseFrame
    {
        /// <summary>
        /// Gets or sets audio frame format.
        /// </summary>
        public AudioFrameFormat Format { get; set; }

        /// <summary>
        /// Gets or sets Bitrate.
        /// </summary>
        public int Bitrate { get; set; }

        /// <summary>
        /// Gets or sets the sample rate in Hz.
        /// </summary>
        public int SampleFrequency { get; set; }

        /// <summary>
        /// Gets or sets number of channels.
        /// </summary>
        public int NumberOfChannels
        {
            get { return _numberOfChannels; }
            // Values of zero or below are stored as 1, so the channel count is always at least
            // one.
            set { _numberOfChannels = value > 0 ? value : 1; }
        }

        /// <summary>
        /// Gets or sets the universal framestamp.
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Gets or sets camera specific parameters and features to handling audio stream. Is valid only while audio is streamed from real camera.
        /// </summary>
        public int SpecificParam { get; set; }

        private int _numberOfChannels = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="AudioFrame"/> class.
        /// </summary>
        public AudioFrame()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AudioFrame"/> class.
        /// </summary>
        /// <param name="frame">AudioFrame to clone.</param>
        public AudioFrame(AudioFrame frame)
            : base(frame)
        {
            Format = frame.Format;
            Bitrate = frame.Bitrate;
            SampleFrequency = frame.SampleFrequency;
            // Format, rates, channels, time and the specific parameter are copied as values; the
            // base constructor has already copied the data bytes.
            NumberOfChannels = frame.NumberOfChannels;
            Time = frame.Time;
            SpecificParam = frame.SpecificParam;
        }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        public override object Clone()
        {
            return new AudioFrame(this);
        }
    }
}
