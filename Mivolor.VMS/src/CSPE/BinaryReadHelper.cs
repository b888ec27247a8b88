/*
 * Decodes the program's binary wire protocol. Each packet is a text header ending in a blank line,
 * whose Content-Length value sizes a body that starts with a one-byte marker. ReadPacket and
 * ReadPacketAsync read the header, branch on the marker, and pass the rest of the body to the
 * reader for errors, audio, video, serialized objects or analytics. Those readers are built from
 * small primitive readers for strings, GUIDs, times, floats, rectangles and points, and they
 * consume fields strictly in order from one shared reader. Each async method over
 * AsyncBinaryReader has a synchronous twin over BinaryReader with the same byte layout, and some
 * layouts change with the server Version passed down to OldVersionSupportHelper.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Mivolor.VMS.AsyncBinaryReaderWriter;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS.CSPE
{
    /// <summary>
    /// Holds no state of its own. The only thing carried between calls is the read position of the
    /// reader passed in, so every method must consume exactly the bytes its layout defines, or the
    /// next field and the next packet are read from the wrong offset.
    /// </summary>
    public static class BinaryReadHelper
    {
        /// <summary>
        /// Reads a string as an unsigned 16-bit byte count followed by that many UTF-8 bytes, so
        /// the encoded text is at most 65535 bytes. For example, prefix 5 followed by the bytes of
        /// "hello" yields "hello" and advances 7 bytes, and prefix 0 yields an empty string.
        /// </summary>
        public static async Task<string> ReadStringAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            // The prefix counts bytes, not characters, so text with multibyte UTF-8 characters
            // decodes to fewer characters than this length.
            Int32 length = (await reader.ReadUInt16Async());
            Byte[] data  = (await reader.ReadBytesAsync(length));

            return Encoding.UTF8.GetString(data);
        }
        
        /// <summary>
        /// The 16 bytes go to the Guid byte-array constructor, so the sender must write them in the
        /// same layout that Guid.ToByteArray produces.
        /// </summary>
        public static async Task<Guid> ReadGuidAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            Byte[] data = (await reader.ReadBytesAsync(16));

            return new Guid(data);
        }

        /// <summary>
        /// Eight bytes are turned into an Int64 by BitConverter in the machine's byte order and
        /// then decoded with DateTime.FromBinary, so the value keeps the DateTimeKind bits that
        /// ToBinary wrote on the sending side.
        /// </summary>
        public static async Task<DateTime> ReadTimeAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return DateTime.FromBinary(BitConverter.ToInt64((await reader.ReadBytesAsync(8)), 0));
        }

        /// <summary>
        /// Only a zero byte is false; any other value, not just 1, reads as true.
        /// </summary>
        public static async Task<Boolean> ReadBoolAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return ((await reader.ReadByteAsync()) != 0);
        }

        /// <summary>
        /// A three-state byte: 255 means null, 0 means false, and every other value means true, so
        /// 1 and 254 both give true.
        /// </summary>
        public static async Task<Boolean?> ReadNullableBoolAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            Byte b = (await reader.ReadByteAsync());

            if (b == 255)
                return null;

            if (b == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Adds only the null check to the reader's own ReadByteAsync; it exists so that composite
        /// readers can call every primitive through this class.
        /// </summary>
        public static async Task<Byte> ReadByteAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return (await reader.ReadByteAsync());
        }

        /// <summary>
        /// A negative count is rejected before anything is read. A zero count returns a new empty
        /// array without calling the reader, which matters for length-prefixed payloads whose
        /// length may be 0.
        /// </summary>
        public static async Task<Byte[]> ReadBytesAsync(AsyncBinaryReader reader, Int32 count)
        {
            if (reader == null)
                throw new ArgumentNullException();

            if (count < 0)
                throw new ArgumentOutOfRangeException();

            if (count == 0)
                return new Byte[0];

            return (await reader.ReadBytesAsync(count));
        }

        /// <summary>
        /// This and the following integer and double readers only add the null check and delegate
        /// to the same-named AsyncBinaryReader method, so their byte order is whatever that reader
        /// uses.
        /// </summary>
        public static async Task<Int16> ReadInt16Async(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return (await reader.ReadInt16Async());
        }

        public static async Task<Int32> ReadInt32Async(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return (await reader.ReadInt32Async());
        }

        public static async Task<UInt16> ReadUInt16Async(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return (await reader.ReadUInt16Async());
        }

        public static async Task<UInt32> ReadUInt32Async(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return (await reader.ReadUInt32Async());
        }

        public static async Task<UInt64> ReadUInt64Async(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return (await reader.ReadUInt64Async());
        }

        public static async Task<Double> ReadDoubleAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return (await reader.ReadDoubleAsync());
        }

        /// <summary>
        /// Read as 4 raw bytes through BitConverter.ToSingle rather than a reader method, so, like
        /// ReadTimeAsync, it follows the machine's byte order.
        /// </summary>
        public static async Task<Single> ReadFloatAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return BitConverter.ToSingle(await reader.ReadBytesAsync(4), 0);
        }

        /// <summary>
        /// A motion entry is a 16-byte rectangle followed by an 8-byte hash, 24 bytes in all.
        /// Object initializers run in written order, so Rect is read before Hash.
        /// </summary>
        public static async Task<CameraMotionRect> ReadMotionRectAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            CameraMotionRect result = new CameraMotionRect
            {
                Rect = await ReadRectFAsync(reader),
                Hash = await ReadUInt64Async(reader)
            };

            return result;
        }

        /// <summary>
        /// A point is 8 bytes: X, then Y, each as a 4-byte float.
        /// </summary>
        public static async Task<PointF> ReadPointFAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            Single x = await ReadFloatAsync(reader);
            Single y = await ReadFloatAsync(reader);

            return new PointF(x, y);
        }

        /// <summary>
        /// A rectangle is 16 bytes in the order x, y, width, height. A rectangle at (10, 20) sized
        /// 30 by 40 arrives as the floats 10, 20, 30, 40.
        /// </summary>
        public static async Task<RectangleF> ReadRectFAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            Single x = await ReadFloatAsync(reader);
            Single y = await ReadFloatAsync(reader);
            Single w = await ReadFloatAsync(reader);
            Single h = await ReadFloatAsync(reader);

            return new RectangleF(x, y, w, h);
        }

        /// <summary>
        /// The LPR record is time (8), plate string, stencil string, zone rectangle (16), direction
        /// byte and passage byte. For a 6-byte plate and an empty stencil it takes 8 + 8 + 2 + 16 +
        /// 1 + 1 = 36 bytes. The enum casts accept any byte, including values with no named member.
        /// </summary>
        public static async Task<LPREventInfo> ReadLPRNoFrameAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            LPREventInfo result = new LPREventInfo
            {
                Time = await ReadTimeAsync(reader),
                Plate = await ReadStringAsync(reader),
                Stencil = await ReadStringAsync(reader),
                Zone = await ReadRectFAsync(reader),
                Direction = (LPRMovementDirection)(await ReadByteAsync(reader)),
                Passage = (LPRPassage)(await ReadByteAsync(reader))
            };

            return result;
        }

        /// <summary>
        /// The byte layout is identical to the LPR record; only the target types and enums differ,
        /// so a change to one layout has to be matched in both readers and in their synchronous
        /// twins.
        /// </summary>
        public static async Task<WNREventInfo> ReadWNRNoFrameAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            WNREventInfo result = new WNREventInfo()
            {
                Time = await ReadTimeAsync(reader),
                Plate = await ReadStringAsync(reader),
                Stencil = await ReadStringAsync(reader),
                Zone = await ReadRectFAsync(reader),
                Direction = (WNRMovementDirection)(await ReadByteAsync(reader)),
                Passage = (WNRPassage)(await ReadByteAsync(reader))
            };

            return result;
        }

        /// <summary>
        /// The counter is two UInt32 values, In first and then Out, 8 bytes in all.
        /// </summary>
        public static async Task<CounterAnalyticsResult> ReadCounterAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            CounterAnalyticsResult result = new CounterAnalyticsResult
            {
                In = await ReadUInt32Async(reader),
                Out = await ReadUInt32Async(reader)
            };

            return result;
        }

        /// <summary>
        /// A one-byte item count, so at most 255 entries, each a type byte plus a UInt32 value (5
        /// bytes). A count of 2 takes 1 + 10 = 11 bytes, and a count of 0 returns an empty list.
        /// </summary>
        public static async Task<List<FRAnalyticsResult>> ReadFRAnalyticsAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            List<FRAnalyticsResult> results = new List<FRAnalyticsResult>();
            Byte itemQ = (await ReadByteAsync(reader));

            // A Byte loop variable cannot overflow here, because it stops at itemQ, which is at
            // most 255.
            for (Byte i = 0; i < itemQ; ++i)
            {
                FRAnalyticsResult result = new FRAnalyticsResult
                {
                    Type = (FRAnalyticsType)(await ReadByteAsync(reader)),
                    Value = await ReadUInt32Async(reader)
                };

                results.Add(result);
            }

            return results;
        }

        /// <summary>
        /// An Int32 byte length followed by that many bytes, handed to Kernel.DeserializeObject.
        /// The result is cast to List&lt;PosOperation&gt;, so any other type throws
        /// InvalidCastException. A negative length throws from ReadBytesAsync, and a zero length
        /// passes an empty array on.
        /// </summary>
        public static async Task<List<PosOperation>> ReadPOSOperationsAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            Int32 length = (await ReadInt32Async(reader));
            Byte[] data  = (await ReadBytesAsync(reader, length));

            return (List<PosOperation>)Kernel.DeserializeObject(data);
        }

        /// <summary>
        /// A queue zone state is the zone index (Int32), the queue length (Int32) and a flag byte,
        /// 9 bytes in all.
        /// </summary>
        public static async Task<QueueZoneState> ReadQueueZoneStateAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            QueueZoneState result = new QueueZoneState
            {
                ZoneIndex = await ReadInt32Async(reader),
                QueueLength = await ReadInt32Async(reader),
                IsQueue = await ReadBoolAsync(reader)
            };

            return result;
        }

        /// <summary>
        /// The caller passes the body length that remains after the marker byte. That whole
        /// remainder is deserialized as one object, so the object must fill the body exactly.
        /// </summary>
        public static async Task<Object> ReadSerializedDataAsync(AsyncBinaryReader reader, Int32 contentLengthNoMarker)
        {
            if (reader == null)
                throw new ArgumentNullException();

            Byte[] data = (await ReadBytesAsync(reader, contentLengthNoMarker));

            return Kernel.DeserializeObject(data);
        }

        /// <summary>
        /// An image is its time (8 bytes), an Int32 byte length and the image bytes. A length of 0
        /// gives an empty data array.
        /// </summary>
        public static async Task<ImageInfo> ReadImageInfoAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            DateTime time   = (await ReadTimeAsync(reader));
            Int32 length    = (await ReadInt32Async(reader));
            Byte[] data     = (await ReadBytesAsync(reader, length));

            return new ImageInfo(data, time);
        }

        /// <summary>
        /// Reads one whole packet. The header's Content-Length includes the marker byte, so each
        /// body reader is given contentLength - 1. For example, a video packet with Content-Length
        /// 1033 leaves 1032 bytes after the marker, and after the 32-byte frame header that leaves
        /// 1000 bytes of picture data.
        /// </summary>
        public static async Task<DataPacket> ReadPacketAsync(AsyncBinaryReader reader, Version serverVersion, Boolean useReferenceFrames)
        {
            if (reader == null)
                throw new ArgumentNullException();

            String header          = (await ReadHeaderAsync(reader));
            // Content-Length must be present and numeric; ExtractContentLength lets the parse
            // exception propagate and does not default the value.
            Int32 contentLength    = ExtractContentLength(header);
            
            // Checking on Keep-Alive packets to avoid an exception.
            // The server sends a packet with Content-Length: 0 then.

            if (contentLength == 0)
            {
                // The marker byte is not read here. A zero-length body has none, and reading one
                // would consume the first character of the next packet's header.
                return new DataPacket
                {
                    Marker = Constants.Marker.KeepAlive
                };
            }

            // Reading the marker.

            Byte marker = (await reader.ReadByteAsync());

            // The error text carries its own UInt16 length prefix, and that prefix, not
            // contentLength, decides how many bytes are read.
            if (marker == (Byte)Constants.Marker.Error)
            {
                return new DataPacket
                {
                    Marker  = Constants.Marker.Error,
                    Data    = (await ReadErrorAsync(reader))
                };
            }

            // The analytics body is consumed item by item until its 255 terminator; contentLength
            // is not used to bound it, so the analytics layout must match the sender exactly.
            if (marker == (Byte)Constants.Marker.Analytics)
            {
                return new DataPacket
                {
                    Marker  = Constants.Marker.Analytics,
                    Data    = await ReadAnalyticsAsync(reader, serverVersion)
                };
            }

            // Audio needs the remaining length because the sample data has no prefix of its own;
            // its size is derived by subtracting the fixed 22-byte audio header.
            if (marker == (Byte)Constants.Marker.Audio)
            {
                return new DataPacket
                {
                    Marker  = Constants.Marker.Audio,
                    Data    = (await ReadAudioFrameAsync(reader, contentLength - 1))
                };
            }

            if (marker == (Byte)Constants.Marker.Video)
            {
                // useReferenceFrames selects between a RefFullFrame, filled by a read loop into a
                // preallocated buffer and disposed on failure, and a plain Frame read with one
                // byte-array call. Both are cast to Object so the conditional has a single type.
                Object frame = useReferenceFrames ?
                    (Object)(await ReadReferenceVideoFrameAsync(reader, contentLength - 1)) :
                    await ReadCompatibleVideoFrameAsync(reader, contentLength - 1);

                return new DataPacket
                {
                    Marker  = Constants.Marker.Video,
                    Data    = frame
                };
            }

            if (marker == (Byte)Constants.Marker.SerializedData)
            {
                return new DataPacket
                {
                    Marker = Constants.Marker.SerializedData,
                    Data   = await ReadSerializedDataAsync(reader, contentLength - 1)
                };
            }

            // The marker alone forms the packet, so no further bytes are read.
            if (marker == (Byte)Constants.Marker.AutoPause)
            {
                return new DataPacket { Marker = Constants.Marker.AutoPause };
            }

            // Like AutoPause, the marker alone forms the packet and nothing more is read.
            if (marker == (Byte)Constants.Marker.StreamEnd)
            {
                return new DataPacket { Marker = Constants.Marker.StreamEnd };
            }
            
            // Any other marker still has its remaining contentLength - 1 bytes read into Data,
            // which leaves the reader at the start of the next header. The packet is reported with
            // the StreamEnd marker.
            return new DataPacket
            {
                Marker  = Constants.Marker.StreamEnd,
                Data    = await reader.ReadBytesAsync(contentLength - 1)
            };
        }

        /// <summary>
        /// An error body is a single length-prefixed UTF-8 string.
        /// </summary>
        public static async Task<String> ReadErrorAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return (await ReadStringAsync(reader));
        }

        /// <summary>
        /// The fixed audio header is format (1), bitrate (4), sample frequency (4), channel count
        /// (1), time (8) and a specific parameter (4), 22 bytes in all, so the sample data is
        /// contentLengthNoMarker - 22 bytes. A body of 1046 bytes leaves 1024 sample bytes. The
        /// initializer reads the fields in exactly this order.
        /// </summary>
        public static async Task<AudioFrame> ReadAudioFrameAsync(AsyncBinaryReader reader, Int32 contentLengthNoMarker)
        {
            if (reader == null)
                throw new ArgumentNullException();
       
            AudioFrame frame = new AudioFrame
            {
                Format           = (AudioFrameFormat)(await ReadByteAsync(reader)),
                Bitrate          = await ReadInt32Async(reader),
                SampleFrequency  = await ReadInt32Async(reader),
                NumberOfChannels = await ReadByteAsync(reader),
                Time             = await ReadTimeAsync(reader),
                SpecificParam    = await ReadInt32Async(reader),
                Data             = (await reader.ReadBytesAsync(contentLengthNoMarker - 22))
            };

            return frame;
        }

        /// <summary>
        /// The frame header is camera GUID (16), time (8), two flag bytes (2), speed float (4),
        /// format byte (1) and type byte (1), 32 bytes in all, so the picture data is
        /// contentLengthNoMarker - 32 bytes. The frame's buffer is sized from that length before
        /// any header field is read.
        /// </summary>
        public static async Task<RefFullFrame> ReadReferenceVideoFrameAsync(AsyncBinaryReader reader, Int32 contentLengthNoMarker)
        {
            if (reader == null)
                throw new ArgumentNullException();

            Int32 dataLength       = (contentLengthNoMarker - 32);
            RefFullFrame frame     = new RefFullFrame(dataLength);

            try
            {
                frame.CameraID = await ReadGuidAsync(reader);
                frame.Time     = await ReadTimeAsync(reader);
                frame.IsWriting  = await ReadBoolAsync(reader);
                frame.IsMotion    = await ReadBoolAsync(reader);
                frame.Speed      = await ReadFloatAsync(reader);
                frame.Format     = (VideoFrameFormat)(await ReadByteAsync(reader));
                frame.Type       = (VideoFrameType)(await ReadByteAsync(reader));

                // startTime is captured once, after the header fields, so the timeout measures
                // only the time spent filling the data buffer.
                DateTime startTime = DateTime.Now;
                Int32    readCount = 0;

                // Stream.Read() just doesn't work for chunked stream here at all,
                // that's why readCount always has to equal contentLength.

                while (readCount < dataLength)
                {
                    // Checked before each read call with startTime and 30000; when
                    // Kernel.ElapcedOrNotSetMs returns true, the read stops with TimeoutException.
                    if (Kernel.ElapcedOrNotSetMs(startTime, 30000))
                        throw new TimeoutException();

                    // A single ReadAsync may return fewer bytes than requested. Each pass
                    // therefore asks only for the remaining count at offset readCount, so a
                    // 1000-byte frame may arrive as 600 bytes and then 400.
                    Int32 bytesRead = (await reader.ReadAsync(frame.GetData(), readCount, dataLength - readCount));
                    
                    // A zero return means the stream ended before the frame was complete. Throwing
                    // here keeps the loop from spinning forever.
                    if (bytesRead == 0)
                        throw new EndOfStreamException();
                        
                    readCount += bytesRead;
                }

                return frame;
            }
            catch
            {
                // On any failure, including a timeout or a short stream, the partly filled frame
                // is disposed before the exception is rethrown, so callers never receive it. The
                // bare throw keeps the original stack trace.
                frame.Dispose();

                throw;
            }
        }

        /// <summary>
        /// Uses the same 32-byte header and field order as the reference frame, but takes the
        /// picture data from one ReadBytesAsync call of contentLengthNoMarker - 32 bytes into a new
        /// array.
        /// </summary>
        public static async Task<Frame> ReadCompatibleVideoFrameAsync(AsyncBinaryReader reader, Int32 contentLengthNoMarker)
        {
            if (reader == null)
                throw new ArgumentNullException();

            Frame frame = new Frame
            {
                CameraID  = await ReadGuidAsync(reader),
                Time      = await ReadTimeAsync(reader),
                IsWriting   = await ReadBoolAsync(reader),
                IsMotion     = await ReadBoolAsync(reader),
                Speed       = await ReadFloatAsync(reader),
                Format      = (VideoFrameFormat)(await ReadByteAsync(reader)),
                Type        = (VideoFrameType)(await ReadByteAsync(reader)),
                Data        = (await reader.ReadBytesAsync(contentLengthNoMarker - 32))
            };

            return frame;
        }

        /// <summary>
        /// A track blob is its GUID (16), a rectangle (16), a UInt16 point count (2) and 8 bytes
        /// per point. With 3 points it takes 16 + 16 + 2 + 24 = 58 bytes, and a count of 0 gives an
        /// empty trajectory array.
        /// </summary>
        public static async Task<VideoAnalyticsBlob> ReadBlobAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            VideoAnalyticsBlob result = new VideoAnalyticsBlob
            {
                ID   = await ReadGuidAsync(reader),
                Rect = await ReadRectFAsync(reader)
            };
            
            // Trajectory.

            result.TrajectoryPoints = new PointF[(await ReadUInt16Async(reader))];

            // The UInt16 index is enough, because the array length comes from a UInt16 and the
            // loop stops before the index would have to reach that length.
            for (UInt16 i = 0; i < result.TrajectoryPoints.Length; ++i)
            result.TrajectoryPoints[i] = await ReadPointFAsync(reader);

            return result;
        }

        /// <summary>
        /// Appends into an existing result instead of returning a new one, so several NN items in
        /// one analytics body are merged. Servers that OldVersionSupportHelper does not mark as
        /// supporting NN serialization v2 send exactly one blob with no count, no IsOk and no zone
        /// list. Newer servers send an Int32 blob count, the blobs, and then a counted list of
        /// active zone indexes.
        /// </summary>
        public static async Task ReadNNDataAsyncTo(NNAnalyticsResult nnData, AsyncBinaryReader reader, Version serverVersion)
        {
            if (!OldVersionSupportHelper.IsNNSerializationV2Supported(serverVersion))
            {
                nnData.Blobs.Add(await ReadNNBlobAsync_OUTDATED(reader));

                return;
            }

            // Each v2 blob is GUID (16), rectangle (16), three-state IsOk byte (1), UInt16 point
            // count with 8 bytes per point, UInt16 object type and float probability (4).
            Int32 blobCount   = (await ReadInt32Async(reader));
    
            for (Int32 i = 0; i < blobCount; ++i)
            {
                NNAnalyticsBlob blob = new NNAnalyticsBlob
                {
                    ID   = await ReadGuidAsync(reader),
                    Rect = await ReadRectFAsync(reader),
                    IsOk = await ReadNullableBoolAsync(reader)
                };
                
                // Trajectory.

                blob.TrajectoryPoints = new PointF[(await ReadUInt16Async(reader))];

                for (UInt16 j = 0; j < blob.TrajectoryPoints.Length; ++j)
                    blob.TrajectoryPoints[j] = await ReadPointFAsync(reader);

                // The type travels as a UInt16 and is cast without a range check, so unknown
                // values are kept as they are.
                blob.Type        = (NNObjectType)(await ReadUInt16Async(reader));
                blob.Probability = await ReadFloatAsync(reader);

                nnData.Blobs.Add(blob);
            }

            // Zone indexes are appended after the blobs, so indexes already present from an
            // earlier NN item stay in the list.
            Int32 activeZoneIndexCount = (await ReadInt32Async(reader));

            for (Int32 i = 0; i < activeZoneIndexCount; ++i)
                nnData.ActiveZoneIndexes.Add(await ReadInt32Async(reader));
        }

        /// <summary>
        /// The single-blob layout used by older servers is the v2 blob without the IsOk byte, so
        /// IsOk keeps its default value here.
        /// </summary>
        public static async Task<NNAnalyticsBlob> ReadNNBlobAsync_OUTDATED(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            NNAnalyticsBlob result = new NNAnalyticsBlob
            {
                ID   = await ReadGuidAsync(reader),
                Rect = await ReadRectFAsync(reader)
            };
            
            // Trajectory.

            result.TrajectoryPoints = new PointF[(await ReadUInt16Async(reader))];

            for (UInt16 i = 0; i < result.TrajectoryPoints.Length; ++i)
                result.TrajectoryPoints[i] = await ReadPointFAsync(reader);

            result.Type        = (NNObjectType)(await ReadUInt16Async(reader));
            result.Probability = await ReadFloatAsync(reader);

            return result;
        }

        /// <summary>
        /// Builds a fresh result on every call. The blob count and the active-zone list both use
        /// Int32 counts, and, unlike the other blob kinds, a PPE blob carries an Int32 ID rather
        /// than a GUID.
        /// </summary>
        public static async Task<PPEAnalyticsResult> ReadPPEDataAsync(AsyncBinaryReader reader, Version serverVersion)
        {
            if (reader == null)
                throw new ArgumentNullException();

            PPEAnalyticsResult result = new PPEAnalyticsResult();
            
            Int32 blobCount = (await ReadInt32Async(reader));
    
            for (Int32 i = 0; i < blobCount; ++i)
            {
                PPEBlob blob = new PPEBlob
                {
                    ID   = await ReadInt32Async(reader),
                    Rect = await ReadRectFAsync(reader),
                    IsOk = await ReadNullableBoolAsync(reader)
                };

                // Detected and missing types each arrive as one packed Int32 that
                // PPEClassifierTypeExtension.Unpack expands. Both values are always present in
                // every blob.
                Int32 detectedTypes = (await ReadInt32Async(reader));
                blob.ClassifierResult.DetectedTypes = PPEClassifierTypeExtension.Unpack(detectedTypes);

                Int32 missingTypes = (await ReadInt32Async(reader));
                blob.ClassifierResult.MissingTypes = PPEClassifierTypeExtension.Unpack(missingTypes);

                // Skeleton data is read only when serverVersion is non-null and the helper reports
                // support. A null version therefore reads no skeleton bytes, and the sender must
                // match that or every later field shifts.
                if (serverVersion != null && OldVersionSupportHelper.IsPPESkeletonResultSupported(serverVersion))
                {
                    // The key-point count is one byte, so there are at most 255 points. Each point
                    // is type (1), X, Y and visibility floats (12) and a visibility flag (1), 14
                    // bytes, so 17 points take 1 + 238 = 239 bytes.
                    Byte keyPointCount = (await ReadByteAsync(reader));
                    for (Int32 j = 0; j < keyPointCount; ++j)
                    {
                        PPESkeletonKeyPoint keyPoint = new PPESkeletonKeyPoint
                        {
                            Type = (PPESkeletonKeyPointType)(await ReadByteAsync(reader)),
                            X = await ReadFloatAsync(reader),
                            Y = await ReadFloatAsync(reader),
                            Visibility = await ReadFloatAsync(reader),
                            IsVisible = await ReadBoolAsync(reader)
                        };
                        blob.SkeletonResult.KeyPoints.Add(keyPoint);
                    }
                }

                result.Blobs.Add(blob);
            }

            // The active-zone list follows all blobs and is read whatever the server version.
            Int32 activeZoneIndexCount = (await ReadInt32Async(reader));

            for (Int32 i = 0; i < activeZoneIndexCount; ++i)
                result.ActiveZoneIndexes.Add(await ReadInt32Async(reader));

            return result;
        }

        /// <summary>
        /// An external module result is the module GUID, an Int32 blob count and the blobs,
        /// followed by a zone list only for servers that support external analytic modules.
        /// </summary>
        public static async Task<ExternalAnalyticsResult> ReadExternalDataAsync(AsyncBinaryReader reader, Version serverVersion)
        {
            if (reader == null)
                throw new ArgumentNullException();

            ExternalAnalyticsResult result = new ExternalAnalyticsResult
            {
                ModuleID = (await ReadGuidAsync(reader))
            };
            
            Int32 blobCount = (await ReadInt32Async(reader));

            for (Int32 i = 0; i < blobCount; ++i)
            {
                ExternalAnalyticsBlob blob = new ExternalAnalyticsBlob
                {
                    ID   = (await ReadGuidAsync(reader)),
                    Rect = (await ReadRectFAsync(reader))
                };

                // Trajectory.

                blob.TrajectoryPoints = new PointF[(await ReadUInt16Async(reader))];

                for (UInt16 j = 0; j < blob.TrajectoryPoints.Length; ++j)
                blob.TrajectoryPoints[j] = (await ReadPointFAsync(reader));

                // The object type stays a raw UInt16 with a separate text description. IsOk comes
                // last here, unlike NN blobs, where it follows the rectangle.
                blob.Type            = (await ReadUInt16Async(reader));
                blob.TypeDescription = (await ReadStringAsync(reader));
                blob.Probability     = (await ReadFloatAsync(reader));
                blob.IsOk            = (await ReadNullableBoolAsync(reader));

                result.Blobs.Add(blob);
            }

            // Older servers send no zone block at all, so the zone count is not read for them and
            // Zones stays as constructed.
            if (OldVersionSupportHelper.AreExternalAnalyticModulesSupported(serverVersion))
            {
                Int32 zoneCount = (await ReadInt32Async(reader));

                for (Int32 i = 0; i < zoneCount; ++i)
                {
                    ExternalAnalyticsZone zone = new ExternalAnalyticsZone
                    {
                        Index       = (await ReadInt32Async(reader)),
                        Description = (await ReadStringAsync(reader)),
                        IsActive    = (await ReadBoolAsync(reader))
                    };

                    // Each zone polygon has a UInt16 point count followed by 8 bytes per point; a
                    // count of 0 leaves Points empty.
                    UInt16 pointCount = (await ReadUInt16Async(reader));
                    for (UInt16 j = 0; j < pointCount; ++j)
                        zone.Points.Add(await ReadPointFAsync(reader));

                    // The ARGB colour is present only for servers that support zone colours;
                    // otherwise ColorArgb keeps its default.
                    if (OldVersionSupportHelper.AreExternalAnalyticsZoneColorsSupported(serverVersion))
                        zone.ColorArgb = await ReadInt32Async(reader);

                    result.Zones.Add(zone);
                }
            }

            return result;
        }

        /// <summary>
        /// An analytics body is camera GUID, time and key-frame flag, followed by tagged items.
        /// Each item starts with a marker byte, and the list ends with the byte 255. At most 1000
        /// items may come before the terminator.
        /// </summary>
        public static async Task<VideoAnalyticsResult> ReadAnalyticsAsync(AsyncBinaryReader reader, Version serverVersion)
        {
            if (reader == null)
                throw new ArgumentNullException();

            VideoAnalyticsResult vaResult = new VideoAnalyticsResult
            {
                CameraID   = (await ReadGuidAsync(reader)),
                Time       = (await ReadTimeAsync(reader)),
                IsKeyFrame = (await ReadBoolAsync(reader))
            };

            // NOTE: The LPR parser can read more than 1 thousand of plates, so use hugh max analytics count.
            // Otherwise, the rest plates will be treated as an incorrect data.
            for (Int32 items = 0; items < 1000; ++items)
            {
                // The terminator is checked first, so 255 never reaches the event-type branches.
                Byte marker = (await ReadByteAsync(reader));

                if (marker == 255)
                    return vaResult;

                // The branches compare named event types first and the raw markers 254, 253 and
                // 251 later, so their order decides which reader handles a byte. An unrecognised
                // marker throws InvalidDataException, because its payload size is unknown and
                // further reads would be misaligned.
                CameraEventType analytics = (CameraEventType)marker;

                // Sabotage, smoke and fire items have no payload: the marker alone sets the flag,
                // and a repeat just sets it again.
                if (analytics == CameraEventType.Sabotage)
                {
                    vaResult.IsSabotage = true;
                }
                else if (analytics == CameraEventType.Smoke)
                {
                    vaResult.IsSmoke = true;
                }
                else if (analytics == CameraEventType.Fire)
                {
                    vaResult.IsFire = true;
                }
                else if (analytics == CameraEventType.Motion)
                {
                    // Motion, face, package, fight, transport and external items append to lists,
                    // so repeated markers accumulate entries.
                    vaResult.MotionData.Add(await ReadMotionRectAsync(reader));
                }
                else if (analytics == CameraEventType.Face)
                {
                    vaResult.FaceData.Add(await ReadRectFAsync(reader));
                }
                else if (analytics == CameraEventType.Package)
                {
                    vaResult.PackageData.Add(await ReadRectFAsync(reader));
                }
                else if (analytics == CameraEventType.Fight)
                {
                    vaResult.FightData.Add(await ReadRectFAsync(reader));
                }
                else if (analytics == CameraEventType.Queue)
                {
                    // The queue result is created on the first queue item. A sub-type byte
                    // follows: 8 adds a rectangle, 9 adds a zone state, and any other value reads
                    // nothing more for that item.
                    if (vaResult.QueueData == null)
                        vaResult.QueueData = new QueueAnalyticsResult();

                    Byte type = (await ReadByteAsync(reader));

                    if (type == 8)
                        vaResult.QueueData.Rects.Add(await ReadRectFAsync(reader));
                    else if (type == 9)
                        vaResult.QueueData.ZoneStates.Add(await ReadQueueZoneStateAsync(reader));
                }
                else if (analytics == CameraEventType.TrackEvent)
                {
                    // The track result is created once, and each track marker adds one blob.
                    if (vaResult.TrackData == null)
                        vaResult.TrackData = new TrackAnalyticsResult();

                    vaResult.TrackData.Blobs.Add(await ReadBlobAsync(reader));
                }
                else if (analytics == CameraEventType.NNEvent)
                {
                    // The three NN results are created lazily and filled through
                    // ReadNNDataAsyncTo, which appends, so repeated markers of one kind merge into
                    // one result.
                    if (vaResult.NNData == null)
                        vaResult.NNData = new NNAnalyticsResult();

                    await ReadNNDataAsyncTo(vaResult.NNData, reader, serverVersion);
                }
                else if (analytics == CameraEventType.NNFireSmokeEvent)
                {
                    if (vaResult.NNFireSmokeData == null)
                        vaResult.NNFireSmokeData = new NNAnalyticsResult();

                    await ReadNNDataAsyncTo(vaResult.NNFireSmokeData, reader, serverVersion);
                }
                else if (analytics == CameraEventType.NNStaffControlEvent)
                {
                    if (vaResult.NNStaffControlData == null)
                        vaResult.NNStaffControlData = new NNAnalyticsResult();

                    await ReadNNDataAsyncTo(vaResult.NNStaffControlData, reader, serverVersion);
                }
                else if (analytics == CameraEventType.PPEEvent)
                {
                    // PPE results are assigned rather than merged, so if the same PPE kind appears
                    // twice, the later item replaces the earlier one.
                    vaResult.PPEData = await ReadPPEDataAsync(reader, serverVersion);
                }
                else if (analytics == CameraEventType.PPEDangerAreaEvent)
                {
                    vaResult.PPEDangerAreaData = await ReadPPEDataAsync(reader, serverVersion);
                }
                else if (analytics == CameraEventType.PPEStaffControlEvent)
                {
                    vaResult.PPEStaffControlData = await ReadPPEDataAsync(reader, serverVersion);
                }
                else if (analytics == CameraEventType.PPEWeaponEvent)
                {
                    vaResult.PPEWeaponData = await ReadPPEDataAsync(reader, serverVersion);
                }
                else if (analytics == CameraEventType.PPEFireSmokeEvent)
                {
                    vaResult.PPEFireSmokeData = await ReadPPEDataAsync(reader, serverVersion);
                }
                else if (analytics == CameraEventType.PPEPackageEvent)
                {
                    vaResult.PPEPackageData = await ReadPPEDataAsync(reader, serverVersion);
                }
                else if (analytics == CameraEventType.PPEPhoneEvent)
                {
                    vaResult.PPEPhoneData = await ReadPPEDataAsync(reader, serverVersion);
                }
                else if (analytics == CameraEventType.PPEPeopleActionEvent)
                {
                    vaResult.PPEPeopleActionData = await ReadPPEDataAsync(reader, serverVersion);
                }
                else if (analytics == CameraEventType.Transport)
                {
                    vaResult.TransportData.Add(await ReadRectFAsync(reader));
                }
                else if (analytics == CameraEventType.LPR)
                {
                    // LPR, WNR, counter, face-recognition, heatmap and POS items also hold a
                    // single value each, and the last occurrence wins.
                    vaResult.LPRData = await ReadLPRNoFrameAsync(reader);
                }
                else if (marker == 254)
                {
                    // Markers 254, 253 and 251 are compared as raw byte values rather than through
                    // CameraEventType.
                    vaResult.CounterData = await ReadCounterAsync(reader);
                }
                else if (marker == 253)
                {
                    vaResult.FRAnalyticsData = await ReadFRAnalyticsAsync(reader);
                }
                else if (marker == 251)
                {
                    vaResult.HeatmapImage = await ReadImageInfoAsync(reader);
                }
                else if (analytics == CameraEventType.WNR)
                {
                    vaResult.WNRData = await ReadWNRNoFrameAsync(reader);
                }
                else if (analytics == CameraEventType.POS)
                {
                    vaResult.PosOperations = await ReadPOSOperationsAsync(reader);
                }
                else if (analytics == CameraEventType.External)
                {
                    vaResult.ExternalAnalyticsData.Add(await ReadExternalDataAsync(reader, serverVersion));
                }
                else
                    throw new InvalidDataException(Properties.Resources.BinaryReadHelper_InvalidAnalytics);
            }

            // Reached only when 1000 items were read without meeting the terminator.
            throw new InvalidDataException(Properties.Resources.BinaryReadHelper_MaxItemsExceeded);
        }

        /// <summary>
        /// Reads characters one at a time until two line feeds arrive with nothing but carriage
        /// returns between them. For "\r\n\r\n", the first '\n' sets nCount to 1, the '\r' leaves
        /// it there, and the second '\n' makes it 2 and ends the loop. The terminator is kept in
        /// the returned text.
        /// </summary>
        public static async Task<String> ReadHeaderAsync(AsyncBinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            StringBuilder result = new StringBuilder();

            // Any character other than CR or LF sets the count back to 0, so a single line break
            // inside the header never ends it.
            Int32 nCount = 0; // Carriage return & line feed at the end of a header.

            while (nCount < 2)
            {
                Char c = (await reader.ReadCharAsync());
                result.Append(c);

                if (c == '\n')
                    nCount++;
                else if (c != '\r')
                    nCount = 0;

                // Checked after each append, so the header, terminator included, must stay under
                // 5012 characters.
                if (result.Length >= 5012)
                    throw new InvalidDataException(Properties.Resources.BinaryReadHelper_InvalidHeader);
            }

            return result.ToString();
        }

        /// <summary>
        /// The Stream variant reads single bytes and turns each one directly into a char code from
        /// 0 to 255 with Convert.ToChar, so no text decoding takes place. It ends and counts
        /// exactly like the reader variant.
        /// </summary>
        public static async Task<String> ReadHeaderAsync(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException();

            StringBuilder result = new StringBuilder();

            Int32 nCount = 0; // Carriage return & line feed at the end of a header.
            Byte[] oneByte = new Byte[1];

            while (nCount < 2)
            {
                // Any result other than one byte read is treated as end of stream.
                Int32 b = (await stream.ReadAsync(oneByte, 0, 1, CancellationToken.None)) == 1 ? oneByte[0] : -1; // Read and increase the position.

                // A stream that ends before the blank line is reported as an invalid header rather
                // than returned as partial text.
                if (b == -1)
                    throw new InvalidDataException(Properties.Resources.BinaryReadHelper_InvalidHeader);

                Char c = Convert.ToChar(b);
                result.Append(c);

                if (c == '\n')
                    nCount++;
                else if (c != '\r')
                    nCount = 0;
                
                if (result.Length >= 5012)
                    throw new InvalidDataException(Properties.Resources.BinaryReadHelper_InvalidHeader);
            }

            return result.ToString();
        }

        /// <summary>
        /// Allocates exactly contentLength bytes and repeats partial reads until the array is full.
        /// A read that returns no bytes means the stream ended early and raises
        /// ApplicationException. A length of zero or less is rejected before anything is read.
        /// </summary>
        public static async Task<Byte[]> ReadExactBytesAsync(Stream requestStream, Int64 contentLength)
        {
            if (requestStream == null)
                throw new ArgumentNullException();

            if (contentLength <= 0)
                throw new ArgumentOutOfRangeException("contentLength");

            Byte[] result = new Byte[contentLength];
            Int32 position = 0;
            
            while (result.Length > position)
            {
                Int32 bytesRead = (await requestStream.ReadAsync(result, position, result.Length - position));

                if (bytesRead <= 0)
                    throw new ApplicationException(Properties.Resources.BinaryReadHelper_CannotReadDataStream);

                position += bytesRead;
            }

            return result;
        }

        /// <summary>
        /// Same layout as ReadStringAsync: a UInt16 byte count, then UTF-8 bytes.
        /// </summary>
        public static String ReadString(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            UInt16 length = reader.ReadUInt16();
            Byte[] data = reader.ReadBytes(length);

            return Encoding.UTF8.GetString(data);
        }

        /// <summary>
        /// BinaryReader.ReadBytes returns fewer bytes at end of stream, and the Guid constructor
        /// then throws because it needs exactly 16.
        /// </summary>
        public static Guid ReadGuid(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return new Guid(reader.ReadBytes(16));
        }

        /// <summary>
        /// Same encoding as ReadTimeAsync; a short read at end of stream makes BitConverter.ToInt64
        /// throw rather than return a partial value.
        /// </summary>
        public static DateTime ReadTime(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return DateTime.FromBinary(BitConverter.ToInt64(reader.ReadBytes(8), 0));
        }

        /// <summary>
        /// Only a zero byte is false.
        /// </summary>
        public static Boolean ReadBool(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return reader.ReadByte() != 0;
        }

        /// <summary>
        /// 255 means null, 0 false, any other byte true.
        /// </summary>
        public static Boolean? ReadNullableBool(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            Byte b = reader.ReadByte();

            if (b == 255)
                return null;

            if (b == 0)
                return false;

            return true;
        }

        public static Byte ReadByte(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return reader.ReadByte();
        }

        /// <summary>
        /// A negative count throws, and zero returns an empty array without touching the reader.
        /// </summary>
        public static Byte[] ReadBytes(BinaryReader reader, Int32 count)
        {
            if (reader == null)
                throw new ArgumentNullException();

            if (count < 0)
                throw new ArgumentOutOfRangeException();

            if (count == 0)
                return new Byte[0];

            return reader.ReadBytes(count);
        }

        /// <summary>
        /// This and the following numeric readers rely on BinaryReader's own little-endian
        /// decoding.
        /// </summary>
        public static Int16 ReadInt16(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return reader.ReadInt16();
        }

        public static Int32 ReadInt32(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return reader.ReadInt32();
        }

        public static UInt16 ReadUInt16(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return reader.ReadUInt16();
        }

        public static UInt32 ReadUInt32(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return reader.ReadUInt32();
        }

        public static UInt64 ReadUInt64(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return reader.ReadUInt64();
        }

        public static Double ReadDouble(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return reader.ReadDouble();
        }

        /// <summary>
        /// Unlike the integer readers, this goes through BitConverter, so it follows the machine's
        /// byte order.
        /// </summary>
        public static Single ReadFloat(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return BitConverter.ToSingle(reader.ReadBytes(4), 0);
        }

        /// <summary>
        /// Rectangle then hash, 24 bytes, in the same order as the async version.
        /// </summary>
        public static CameraMotionRect ReadMotionRect(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            CameraMotionRect result = new CameraMotionRect
            {
                Rect = ReadRectF(reader),
                Hash = ReadUInt64(reader)
            };

            return result;
        }

        /// <summary>
        /// Eight bytes: X, then Y.
        /// </summary>
        public static PointF ReadPointF(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            Single x = ReadFloat(reader);
            Single y = ReadFloat(reader);

            return new PointF(x, y);
        }

        /// <summary>
        /// Sixteen bytes in the order x, y, width, height.
        /// </summary>
        public static RectangleF ReadRectF(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            Single x = ReadFloat(reader);
            Single y = ReadFloat(reader);
            Single w = ReadFloat(reader);
            Single h = ReadFloat(reader);

            return new RectangleF(x, y, w, h);
        }

        /// <summary>
        /// Same 36-byte example layout as ReadLPRNoFrameAsync: time, two strings, zone, direction
        /// byte, passage byte.
        /// </summary>
        public static LPREventInfo ReadLPRNoFrame(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            LPREventInfo result = new LPREventInfo
            {
                Time      = ReadTime(reader),
                Plate     = ReadString(reader),
                Stencil   = ReadString(reader),
                Zone      = ReadRectF(reader),
                Direction = (LPRMovementDirection)ReadByte(reader),
                Passage   = (LPRPassage)ReadByte(reader)
            };

            return result;
        }

        /// <summary>
        /// Byte layout identical to the LPR record.
        /// </summary>
        public static WNREventInfo ReadWNRNoFrame(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            WNREventInfo result = new WNREventInfo()
            {
                Time      = ReadTime(reader),
                Plate     = ReadString(reader),
                Stencil   = ReadString(reader),
                Zone      = ReadRectF(reader),
                Direction = (WNRMovementDirection)ReadByte(reader),
                Passage   = (WNRPassage)ReadByte(reader)
            };

            return result;
        }

        /// <summary>
        /// In, then Out, as two UInt32 values.
        /// </summary>
        public static CounterAnalyticsResult ReadCounter(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            CounterAnalyticsResult result = new CounterAnalyticsResult
            {
                In = ReadUInt32(reader),
                Out = ReadUInt32(reader)
            };

            return result;
        }

        /// <summary>
        /// A byte count of at most 255 entries, each a type byte and a UInt32 value.
        /// </summary>
        public static List<FRAnalyticsResult> ReadFRAnalytics(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            List<FRAnalyticsResult> results = new List<FRAnalyticsResult>();
            Byte itemQ = ReadByte(reader);

            for (Byte i = 0; i < itemQ; ++i)
            {
                FRAnalyticsResult result = new FRAnalyticsResult
                {
                    Type  = (FRAnalyticsType)ReadByte(reader),
                    Value = ReadUInt32(reader)
                };

                results.Add(result);
            }

            return results;
        }

        /// <summary>
        /// An Int32 length plus bytes, deserialized and cast, which throws if the object is not a
        /// List&lt;PosOperation&gt;.
        /// </summary>
        public static List<PosOperation> ReadPOSOperations(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            Int32 length = ReadInt32(reader);
            Byte[] data = ReadBytes(reader, length);

            return (List<PosOperation>)Kernel.DeserializeObject(data);
        }

        /// <summary>
        /// Nine bytes: index, length and flag.
        /// </summary>
        public static QueueZoneState ReadQueueZoneState(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            QueueZoneState result = new QueueZoneState
            {
                ZoneIndex   = ReadInt32(reader),
                QueueLength = ReadInt32(reader),
                IsQueue     = ReadBool(reader)
            };

            return result;
        }

        /// <summary>
        /// Deserializes the entire remaining body as one object.
        /// </summary>
        public static Object ReadSerializedData(BinaryReader reader, Int32 contentLengthNoMarker)
        {
            if (reader == null)
                throw new ArgumentNullException();

            Byte[] data = ReadBytes(reader, contentLengthNoMarker);

            return Kernel.DeserializeObject(data);
        }

        /// <summary>
        /// Time, Int32 length, then image bytes.
        /// </summary>
        public static ImageInfo ReadImageInfo(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            DateTime time = ReadTime(reader);
            Int32 length = ReadInt32(reader);
            Byte[] data = ReadBytes(reader, length);

            return new ImageInfo(data, time);
        }

        /// <summary>
        /// Synchronous twin of ReadPacketAsync with the same marker branching and the same
        /// contentLength - 1 body lengths.
        /// </summary>
        public static DataPacket ReadPacket(BinaryReader reader, Version serverVersion, Boolean useReferenceFrames)
        {
            if (reader == null)
                throw new ArgumentNullException();

            String header = ReadHeader(reader);
            Int32 contentLength = ExtractContentLength(header);

            // Checking on Keep-Alive packets to avoid an exception.
            // The server sends a packet with Content-Length: 0 then.

            if (contentLength == 0)
            {
                // A zero-length body has no marker, so none is read.
                return new DataPacket
                {
                    Marker = Constants.Marker.KeepAlive
                };
            }

            // Reading the marker.

            Byte marker = reader.ReadByte();

            if (marker == (Byte)Constants.Marker.Error)
            {
                return new DataPacket
                {
                    Marker = Constants.Marker.Error,
                    Data   = ReadError(reader)
                };
            }

            if (marker == (Byte)Constants.Marker.Analytics)
            {
                return new DataPacket
                {
                    Marker = Constants.Marker.Analytics,
                    Data   = ReadAnalytics(reader, serverVersion)
                };
            }

            if (marker == (Byte)Constants.Marker.Audio)
            {
                return new DataPacket
                {
                    Marker = Constants.Marker.Audio,
                    Data   = ReadAudioFrame(reader, contentLength - 1)
                };
            }

            if (marker == (Byte)Constants.Marker.Video)
            {
                Object frame = useReferenceFrames ?
                    (Object)ReadReferenceVideoFrame(reader,  contentLength - 1) :
                    ReadCompatibleVideoFrame(reader, contentLength - 1);

                return new DataPacket
                {
                    Marker = Constants.Marker.Video,
                    Data   = frame
                };
            }

            if (marker == (Byte)Constants.Marker.SerializedData)
            {
                return new DataPacket
                {
                    Marker = Constants.Marker.SerializedData,
                    Data   = ReadSerializedData(reader, contentLength - 1)
                };
            }

            if (marker == (Byte)Constants.Marker.AutoPause)
            {
                return new DataPacket { Marker = Constants.Marker.AutoPause };
            }

            if (marker == (Byte)Constants.Marker.StreamEnd)
            {
                return new DataPacket { Marker = Constants.Marker.StreamEnd };
            }
            
            // Unknown markers still consume their remaining bytes, keeping the reader aligned, and
            // are reported as StreamEnd.
            return new DataPacket
            {
                Marker = Constants.Marker.StreamEnd,
                Data   = reader.ReadBytes(contentLength - 1)
            };
        }

        /// <summary>
        /// An error body is one length-prefixed string.
        /// </summary>
        public static String ReadError(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            return ReadString(reader);
        }

        /// <summary>
        /// Fixed 22-byte audio header, then contentLengthNoMarker - 22 bytes of sample data.
        /// BinaryReader.ReadBytes returns a shorter array if the stream ends first.
        /// </summary>
        public static AudioFrame ReadAudioFrame(BinaryReader reader, Int32 contentLengthNoMarker)
        {
            if (reader == null)
                throw new ArgumentNullException();
       
            AudioFrame frame = new AudioFrame
            {
                Format           = (AudioFrameFormat)ReadByte(reader),
                Bitrate          = ReadInt32(reader),
                SampleFrequency  = ReadInt32(reader),
                NumberOfChannels = ReadByte(reader),
                Time             = ReadTime(reader),
                SpecificParam    = ReadInt32(reader),
                Data             = reader.ReadBytes(contentLengthNoMarker - 22)
            };

            return frame;
        }

        /// <summary>
        /// Same 32-byte header as the async version. BinaryReader.Read returns 0 at end of stream,
        /// which ends the loop with EndOfStreamException, and a failure at any point disposes the
        /// frame before rethrowing.
        /// </summary>
        public static RefFullFrame ReadReferenceVideoFrame(BinaryReader reader, Int32 contentLengthNoMarker)
        {
            if (reader == null)
                throw new ArgumentNullException();

            Int32 dataLength       = (contentLengthNoMarker - 32);
            RefFullFrame frame     = new RefFullFrame(dataLength);

            try
            {
                frame.CameraID = ReadGuid(reader);
                frame.Time     = ReadTime(reader);
                frame.IsWriting  = ReadBool(reader);
                frame.IsMotion    = ReadBool(reader);
                frame.Speed      = ReadFloat(reader);
                frame.Format     = (VideoFrameFormat)ReadByte(reader);
                frame.Type       = (VideoFrameType)ReadByte(reader);

                DateTime startTime = DateTime.Now;
                Int32    readCount = 0;

                // Stream.Read() just doesn't work for chunked stream here at all,
                // that's why readCount always has to equal contentLength.

                while (readCount < dataLength)
                {
                    // The 30000 limit is checked only between read calls.
                    if (Kernel.ElapcedOrNotSetMs(startTime, 30000))
                        throw new TimeoutException();

                    Int32 bytesRead = reader.Read(frame.GetData(), readCount, dataLength - readCount);
                    
                    if (bytesRead == 0)
                        throw new EndOfStreamException();
                        
                    readCount += bytesRead;
                }

                return frame;
            }
            catch
            {
                frame.Dispose();

                throw;
            }
        }

        /// <summary>
        /// One ReadBytes call supplies the picture data. BinaryReader returns a shorter array
        /// rather than throwing when the stream ends early, so Data can be shorter than
        /// contentLengthNoMarker - 32.
        /// </summary>
        public static Frame ReadCompatibleVideoFrame(BinaryReader reader, Int32 contentLengthNoMarker)
        {
            if (reader == null)
                throw new ArgumentNullException();

            Frame frame = new Frame
            {
                CameraID  = ReadGuid(reader),
                Time      = ReadTime(reader),
                IsWriting   = ReadBool(reader),
                IsMotion     = ReadBool(reader),
                Speed       = ReadFloat(reader),
                Format      = (VideoFrameFormat)ReadByte(reader),
                Type        = (VideoFrameType)ReadByte(reader),
                Data        = reader.ReadBytes(contentLengthNoMarker - 32)
            };

            return frame;
        }

        /// <summary>
        /// GUID, rectangle, UInt16 point count and 8 bytes per point, as in ReadBlobAsync.
        /// </summary>
        public static VideoAnalyticsBlob ReadBlob(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            VideoAnalyticsBlob result = new VideoAnalyticsBlob
            {
                ID   = ReadGuid(reader),
                Rect = ReadRectF(reader)
            };
            
            // Trajectory.
            result.TrajectoryPoints = new PointF[ReadUInt16(reader)];

            for (UInt16 i = 0; i < result.TrajectoryPoints.Length; ++i)
                result.TrajectoryPoints[i] = ReadPointF(reader);

            return result;
        }

        /// <summary>
        /// Appends into the given result. It checks only the result for null; the primitive readers
        /// it calls check the reader.
        /// </summary>
        public static void ReadNNDataAsyncTo(NNAnalyticsResult result, BinaryReader reader, Version serverVersion)
        {
            if (result == null)
                throw new ArgumentNullException();

            // Older servers send one blob in the old layout with no count and no zone list.
            if (!OldVersionSupportHelper.IsNNSerializationV2Supported(serverVersion))
            {
                result.Blobs.Add(ReadNNBlob_OUTDATED(reader));

                return;
            }

            Int32 blobCount = ReadInt32(reader);
    
            for (Int32 i = 0; i < blobCount; ++i)
            {
                NNAnalyticsBlob blob = new NNAnalyticsBlob
                {
                    ID   = ReadGuid(reader),
                    Rect = ReadRectF(reader),
                    IsOk = ReadNullableBool(reader)
                };
                
                // Trajectory.
                blob.TrajectoryPoints = new PointF[ReadUInt16(reader)];

                for (UInt16 j = 0; j < blob.TrajectoryPoints.Length; ++j)
                    blob.TrajectoryPoints[j] = ReadPointF(reader);

                blob.Type        = (NNObjectType)ReadUInt16(reader);
                blob.Probability = ReadFloat(reader);

                result.Blobs.Add(blob);
            }

            // Active zone indexes follow the blobs and are appended to any already present.
            Int32 activeZoneIndexCount = ReadInt32(reader);

            for (Int32 i = 0; i < activeZoneIndexCount; ++i)
                result.ActiveZoneIndexes.Add(ReadInt32(reader));
        }

        /// <summary>
        /// The old blob layout, which has no IsOk byte.
        /// </summary>
        public static NNAnalyticsBlob ReadNNBlob_OUTDATED(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            NNAnalyticsBlob result = new NNAnalyticsBlob
            {
                ID   = ReadGuid(reader),
                Rect = ReadRectF(reader)
            };
            
            // Trajectory.
            result.TrajectoryPoints = new PointF[ReadUInt16(reader)];

            for (UInt16 i = 0; i < result.TrajectoryPoints.Length; ++i)
                result.TrajectoryPoints[i] = ReadPointF(reader);

            result.Type        = (NNObjectType)ReadUInt16(reader);
            result.Probability = ReadFloat(reader);

            return result;
        }

        /// <summary>
        /// Int32 blob IDs, packed type masks and optional skeleton key points of 14 bytes each,
        /// read only when serverVersion is non-null and supported.
        /// </summary>
        public static PPEAnalyticsResult ReadPPEData(BinaryReader reader, Version serverVersion)
        {
            if (reader == null)
                throw new ArgumentNullException();

            PPEAnalyticsResult result = new PPEAnalyticsResult();
            
            Int32 blobCount = ReadInt32(reader);
    
            for (Int32 i = 0; i < blobCount; ++i)
            {
                PPEBlob blob = new PPEBlob
                {
                    ID   = ReadInt32(reader),
                    Rect = ReadRectF(reader),
                    IsOk = ReadNullableBool(reader)
                };

                Int32 detectedTypes = ReadInt32(reader);
                blob.ClassifierResult.DetectedTypes = PPEClassifierTypeExtension.Unpack(detectedTypes);

                Int32 missingTypes = ReadInt32(reader);
                blob.ClassifierResult.MissingTypes = PPEClassifierTypeExtension.Unpack(missingTypes);

                if (serverVersion != null && OldVersionSupportHelper.IsPPESkeletonResultSupported(serverVersion))
                {
                    Byte keyPointCount = ReadByte(reader);
                    for (Int32 j = 0; j < keyPointCount; ++j)
                    {
                        PPESkeletonKeyPoint keyPoint = new PPESkeletonKeyPoint
                        {
                            Type = (PPESkeletonKeyPointType)ReadByte(reader),
                            X = ReadFloat(reader),
                            Y = ReadFloat(reader),
                            Visibility = ReadFloat(reader),
                            IsVisible = ReadBool(reader)
                        };
                        blob.SkeletonResult.KeyPoints.Add(keyPoint);
                    }
                }

                result.Blobs.Add(blob);
            }

            Int32 activeZoneIndexCount = ReadInt32(reader);

            for (Int32 i = 0; i < activeZoneIndexCount; ++i)
                result.ActiveZoneIndexes.Add(ReadInt32(reader));

            return result;
        }

        /// <summary>
        /// Module GUID and blobs, then zones only for servers that support them; zone colour is
        /// read only where colours are supported.
        /// </summary>
        public static ExternalAnalyticsResult ReadExternalData(BinaryReader reader, Version serverVersion)
        {
            if (reader == null)
                throw new ArgumentNullException();

            ExternalAnalyticsResult result = new ExternalAnalyticsResult
            {
                ModuleID = ReadGuid(reader)
            };
            
            Int32 blobCount = ReadInt32(reader);

            for (Int32 i = 0; i < blobCount; ++i)
            {
                ExternalAnalyticsBlob blob = new ExternalAnalyticsBlob
                {
                    ID   = ReadGuid(reader),
                    Rect = ReadRectF(reader),
                };

                // Trajectory.
                blob.TrajectoryPoints = new PointF[ReadUInt16(reader)];

                for (UInt16 j = 0; j < blob.TrajectoryPoints.Length; ++j)
                    blob.TrajectoryPoints[j] = ReadPointF(reader);

                blob.Type            = ReadUInt16(reader);
                blob.TypeDescription = ReadString(reader);
                blob.Probability     = ReadFloat(reader);
                blob.IsOk            = ReadNullableBool(reader);

                result.Blobs.Add(blob);
            }

            if (OldVersionSupportHelper.AreExternalAnalyticModulesSupported(serverVersion))
            {
                Int32 zoneCount = ReadInt32(reader);

                for (Int32 i = 0; i < zoneCount; ++i)
                {
                    ExternalAnalyticsZone zone = new ExternalAnalyticsZone()
                    {
                        Index       = ReadInt32(reader),
                        Description = ReadString(reader),
                        IsActive    = ReadBool(reader)
                    };

                    UInt16 pointCount = ReadUInt16(reader);

                    for (UInt16 j = 0; j < pointCount; ++j)
                        zone.Points.Add(ReadPointF(reader));

                    if (OldVersionSupportHelper.AreExternalAnalyticsZoneColorsSupported(serverVersion))
                        zone.ColorArgb = ReadInt32(reader);

                    result.Zones.Add(zone);
                }
            }

            return result;
        }

        /// <summary>
        /// Synchronous twin of ReadAnalyticsAsync with the same 1000-item limit, 255 terminator and
        /// branch order.
        /// </summary>
        public static VideoAnalyticsResult ReadAnalytics(BinaryReader reader, Version serverVersion)
        {
            if (reader == null)
                throw new ArgumentNullException();

            VideoAnalyticsResult vaResult = new VideoAnalyticsResult
            {
                CameraID   = ReadGuid(reader),
                Time       = ReadTime(reader),
                IsKeyFrame = ReadBool(reader)
            };

            // NOTE: The LPR parser can read more than 1 thousand of plates, so use hugh max analytics count.
            // Otherwise, the rest plates will be treated as an incorrect data.
            for (Int32 items = 0; items < 1000; ++items)
            {
                Byte marker = ReadByte(reader);

                if (marker == 255)
                    return vaResult;

                CameraEventType analytics = (CameraEventType)marker;

                if (analytics == CameraEventType.Sabotage)
                {
                    vaResult.IsSabotage = true;
                }
                else if (analytics == CameraEventType.Smoke)
                {
                    vaResult.IsSmoke = true;
                }
                else if (analytics == CameraEventType.Fire)
                {
                    vaResult.IsFire = true;
                }
                else if (analytics == CameraEventType.Motion)
                {
                    vaResult.MotionData.Add(ReadMotionRect(reader));
                }
                else if (analytics == CameraEventType.Face)
                {
                    vaResult.FaceData.Add(ReadRectF(reader));
                }
                else if (analytics == CameraEventType.Package)
                {
                    vaResult.PackageData.Add(ReadRectF(reader));
                }
                else if (analytics == CameraEventType.Fight)
                {
                    vaResult.FightData.Add(ReadRectF(reader));
                }
                else if (analytics == CameraEventType.Queue)
                {
                    if (vaResult.QueueData == null)
                        vaResult.QueueData = new QueueAnalyticsResult();

                    // Sub-type 8 adds a rectangle, 9 adds a zone state, and any other value reads
                    // nothing more.
                    Byte type = ReadByte(reader);

                    if (type == 8)
                        vaResult.QueueData.Rects.Add(ReadRectF(reader));
                    else if (type == 9)
                        vaResult.QueueData.ZoneStates.Add(ReadQueueZoneState(reader));
                }
                else if (analytics == CameraEventType.TrackEvent)
                {
                    if (vaResult.TrackData == null)
                        vaResult.TrackData = new TrackAnalyticsResult();

                    vaResult.TrackData.Blobs.Add(ReadBlob(reader));
                }
                else if (analytics == CameraEventType.NNEvent)
                {
                    if (vaResult.NNData == null)
                        vaResult.NNData = new NNAnalyticsResult();

                    ReadNNDataAsyncTo(vaResult.NNData, reader, serverVersion);
                }
                else if (analytics == CameraEventType.NNFireSmokeEvent)
                {
                    if (vaResult.NNFireSmokeData == null)
                        vaResult.NNFireSmokeData = new NNAnalyticsResult();

                    ReadNNDataAsyncTo(vaResult.NNFireSmokeData, reader, serverVersion);
                }
                else if (analytics == CameraEventType.NNStaffControlEvent)
                {
                    if (vaResult.NNStaffControlData == null)
                        vaResult.NNStaffControlData = new NNAnalyticsResult();

                    ReadNNDataAsyncTo(vaResult.NNStaffControlData, reader, serverVersion);
                }
                else if (analytics == CameraEventType.PPEEvent)
                {
                    vaResult.PPEData = ReadPPEData(reader, serverVersion);
                }
                else if (analytics == CameraEventType.PPEDangerAreaEvent)
                {
                    vaResult.PPEDangerAreaData = ReadPPEData(reader, serverVersion);
                }
                else if (analytics == CameraEventType.PPEStaffControlEvent)
                {
                    vaResult.PPEStaffControlData = ReadPPEData(reader, serverVersion);
                }
                else if (analytics == CameraEventType.PPEWeaponEvent)
                {
                    vaResult.PPEWeaponData = ReadPPEData(reader, serverVersion);
                }
                else if (analytics == CameraEventType.PPEFireSmokeEvent)
                {
                    vaResult.PPEFireSmokeData = ReadPPEData(reader, serverVersion);
                }
                else if (analytics == CameraEventType.PPEPackageEvent)
                {
                    vaResult.PPEPackageData = ReadPPEData(reader, serverVersion);
                }
                else if (analytics == CameraEventType.PPEPhoneEvent)
                {
                    vaResult.PPEPhoneData = ReadPPEData(reader, serverVersion);
                }
                else if (analytics == CameraEventType.PPEPeopleActionEvent)
                {
                    vaResult.PPEPeopleActionData = ReadPPEData(reader, serverVersion);
                }
                else if (analytics == CameraEventType.Transport)
                {
                    vaResult.TransportData.Add(ReadRectF(reader));
                }
                else if (analytics == CameraEventType.LPR)
                {
                    vaResult.LPRData = ReadLPRNoFrame(reader);
                }
                else if (marker == 254)
                {
                    vaResult.CounterData = ReadCounter(reader);
                }
                else if (marker == 253)
                {
                    vaResult.FRAnalyticsData = ReadFRAnalytics(reader);
                }
                else if (marker == 251)
                {
                    vaResult.HeatmapImage = ReadImageInfo(reader);
                }
                else if (analytics == CameraEventType.WNR)
                {
                    vaResult.WNRData = ReadWNRNoFrame(reader);
                }
                else if (analytics == CameraEventType.POS)
                {
                    vaResult.PosOperations = ReadPOSOperations(reader);
                }
                else if (analytics == CameraEventType.External)
                {
                    vaResult.ExternalAnalyticsData.Add(ReadExternalData(reader, serverVersion));
                }
                else
                    throw new InvalidDataException(Properties.Resources.BinaryReadHelper_InvalidAnalytics);
            }

            throw new InvalidDataException(Properties.Resources.BinaryReadHelper_MaxItemsExceeded);
        }

        /// <summary>
        /// Same terminator rule and 5012-character limit as the async version. ReadChar decodes
        /// characters with the BinaryReader's own encoding.
        /// </summary>
        public static String ReadHeader(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException();

            StringBuilder result = new StringBuilder();
            Int32 nCount = 0; // Carriage return & line feed at the end of a header.

            while (nCount < 2)
            {
                Char c = reader.ReadChar();
                result.Append(c);

                if (c == '\n')
                    nCount++;
                else if (c != '\r')
                    nCount = 0;

                if (result.Length >= 5012)
                    throw new InvalidDataException(Properties.Resources.BinaryReadHelper_InvalidHeader);
            }

            return result.ToString();
        }

        /// <summary>
        /// Each byte maps directly to a char code. ReadByte returns -1 at end of stream, which is
        /// reported as an invalid header.
        /// </summary>
        public static String ReadHeader(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException();

            StringBuilder result = new StringBuilder();
            Int32 nCount = 0; // Carriage return & line feed at the end of a header.

            while (nCount < 2)
            {
                Int32 b = stream.ReadByte(); // Read and increase the position.

                if (b == -1)
                    throw new InvalidDataException(Properties.Resources.BinaryReadHelper_InvalidHeader);

                Char c = Convert.ToChar(b);
                result.Append(c);

                if (c == '\n')
                    nCount++;
                else if (c != '\r')
                    nCount = 0;
                
                if (result.Length >= 5012)
                    throw new InvalidDataException(Properties.Resources.BinaryReadHelper_InvalidHeader);
            }

            return result.ToString();
        }

        /// <summary>
        /// Loops partial reads until exactly contentLength bytes are filled, and throws
        /// ApplicationException if the stream ends first.
        /// </summary>
        public static Byte[] ReadExactBytes(Stream requestStream, Int64 contentLength)
        {
            if (requestStream == null)
                throw new ArgumentNullException();

            if (contentLength <= 0)
                throw new ArgumentOutOfRangeException("contentLength");

            Byte[] result = new Byte[contentLength];
            Int32 position = 0;
            
            while (result.Length > position)
            {
                Int32 bytesRead = requestStream.Read(result, position, result.Length - position);

                if (bytesRead <= 0)
                    throw new ApplicationException(Properties.Resources.BinaryReadHelper_CannotReadDataStream);

                position += bytesRead;
            }

            return result;
        }

        /// <summary>
        /// Takes the text between "Content-Length:" and Environment.NewLine, so the end delimiter
        /// follows the running platform's line ending. The text is trimmed before Int32.Parse,
        /// which throws on anything that is not a whole number in Int32 range.
        /// </summary>
        public static Int32 ExtractContentLength(String header)
        {
            if (header == null)
                throw new ArgumentNullException();

            String value = Kernel.ExtractValueFromString(header, "Content-Length:", Environment.NewLine);

            return Int32.Parse(value.Trim());
        }
    }
}
