using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    /// <summary>
    /// Combinatorial information object for use in frames. Below are the comments.
    /// - `Frame` - the main frame of the event.
    /// - `ExtraFrames` - additional frames.
    /// </summary>
    [Serializable]
    public class CameraEventInfoFrames
    {
        private VideoFrame _frame;
        private List<Frame> _extraFrames;

        public VideoFrame Frame
        {
            get { return _frame; }
        }

        public List<Frame> ExtraFrames
        {
            get { return _extraFrames; }
        }

        public bool HasExtraFrames
        {
            get { return ExtraFrames.Count > 0; }
        }


        /// <summary>
        /// Allow constructor for back compatibility with classic architecture (single frame allow).
        /// </summary>
        /// <param name="frame"></param>
        public CameraEventInfoFrames(VideoFrame frame)
            : this(frame, null)
        { }

        public CameraEventInfoFrames(VideoFrame frame, List<Frame> extraFrames)
        {
            if (frame == null)
                throw new ArgumentNullException();

            _frame = frame;
            // Null becomes an empty list, so HasExtraFrames can read Count without a null check.
            _extraFrames = extraFrames ?? new List<Frame>();
        }


        /// <summary>
        /// Serialize object `CameraEventInfoFrames frames` to `byte[]`.
        /// When it's a classic architecture (single frame), then serialization will be done
        /// directly on `Frame` object to support backward compatibility.
        /// </summary>
        /// <param name="frames"></param>
        /// <returns></returns>
        public static byte[] ToByteArray(CameraEventInfoFrames frames)
        {
            if (frames == null)
                return null;

            // With no extra frames, only the bare VideoFrame is serialized, keeping the
            // single-frame format; FromByteArray accepts both forms.
            if (frames.HasExtraFrames == false)
                // classic architecture
                return Kernel.SerializeObject(frames.Frame);
            else
                // extended architecture
                return Kernel.SerializeObject(frames);
        }

        /// <summary>
        /// Deserialize `byte[]` to object `CameraEventInfoFrames`.
        /// Both a single frame and a `CameraEventInfoFrames` object are accepted for backward compatibility.
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns></returns>
        public static CameraEventInfoFrames FromByteArray(byte[] byteArray)
        {
            if (byteArray != null)
            {
                // Returns null for a null array or for a payload of any other type.
                object obj = Kernel.DeserializeObject(byteArray);
                if (obj is VideoFrame)
                {
                    return new CameraEventInfoFrames((VideoFrame)obj);
                }
                else if (obj is CameraEventInfoFrames)
                {
                    return (CameraEventInfoFrames)obj;
                }
            }
            return null;
        }
    }
}
