/*
 * Stores heatmap frames compactly by quantising each 8-bit pixel to 0..16 and run-length coding
 * the result. FromBitmapInfo encodes a BitmapInfo, and ToBitmapInfo decodes back into an 8bpp
 * indexed buffer; Size and Time carry across unchanged. The round trip loses precision, because
 * every restored value is a multiple of 16, capped at 255.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Mivolor.VMS
{
    [Serializable]
    public class HeatmapCompressedImage
    {
        /// <summary>
        /// Quantised values never exceed 16, so a byte with bit 128 set can only be a run header.
        /// Its low seven bits hold a count of at most MAX_SAME_COUNT.
        /// </summary>
        private const int MAX_SAME_COUNT = 127;
        private const int SEQUENCE_FLAG = 128;

        public byte[] Data
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value ?? new byte[0];
            }
        }

        public Size Size { get; set; }
        public DateTime Time { get; set; }

        private byte[] _data = new byte[0];

        public HeatmapCompressedImage()
        {
        }

        public static HeatmapCompressedImage FromBitmapInfo(BitmapInfo bitmapInfo)
        {
            if (bitmapInfo == null)
            {
                throw new ArgumentNullException();
            }

            using (MemoryStream memoryStream = new MemoryStream())
            {
                byte seqValue = 0;
                int seqCount = 0;

                for (int i = 0; i < bitmapInfo.Data.Length; i++)
                {
                    byte ui8 = CompressByte(bitmapInfo.Data[i]);
                    // The caller's buffer is overwritten with the quantised values.
                    bitmapInfo.Data[i] = ui8;

                    if (i == 0)
                    {
                        seqValue = ui8;
                        seqCount = 1;
                    }
                    else if (ui8 == seqValue && seqCount < MAX_SAME_COUNT)
                    {
                        // A run stops growing at 127, and the 128th equal byte closes it. So 200
                        // equal bytes encode as 255,v followed by 201,v for the remaining 73.
                        seqCount++;
                    }
                    else if (seqCount > 2)
                    {
                        // Runs of three or more become two bytes, header then value. Shorter runs
                        // are written as plain bytes, because a header would not save space.
                        // Quantised 5,5,5,5,2,2,7 encodes as 132,5,2,2,7.
                        byte bt = (byte)(seqCount | SEQUENCE_FLAG);
                        memoryStream.WriteByte(bt);
                        memoryStream.WriteByte(seqValue);

                        seqValue = ui8;
                        seqCount = 1;
                    }
                    else
                    {
                        for (int j = 0; j < seqCount; j++)
                        {
                            memoryStream.WriteByte(seqValue);
                        }

                        seqValue = ui8;
                        seqCount = 1;
                    }
                }

                // Flushes the last run under the same rule. For empty input seqCount is still 0,
                // so nothing is written and Data ends up empty.
                if (seqCount > 2)
                {
                    byte bt = (byte)(seqCount | SEQUENCE_FLAG);
                    memoryStream.WriteByte(bt);
                    memoryStream.WriteByte(seqValue);
                }
                else
                {
                    for (int j = 0; j < seqCount; j++)
                    {
                        memoryStream.WriteByte(seqValue);
                    }
                }

                memoryStream.Flush();

                return new HeatmapCompressedImage()
                {
                    Size = bitmapInfo.Size,
                    Time = bitmapInfo.Time,
                    Data = memoryStream.ToArray()
                };
            }
        }

        /// <summary>
        /// Decodes into an 8bpp indexed buffer of Width*Height bytes. Output beyond that size is
        /// dropped and any shortfall stays 0. Values are restored from the quantised 0 to 16 range
        /// to 0 to 255.
        /// </summary>
        public BitmapInfo ToBitmapInfo()
        {
            BitmapInfo bitmapInfo = new BitmapInfo()
            {
                PixelFormat = PixelFormat.Format8bppIndexed,
                Size = this.Size,
                Time = this.Time,
            };
            bitmapInfo.Data = new byte[Size.Width * Size.Height];

            int curIdx = 0;
            int curSeqCount = 0;

            for (int i = 0; i < Data.Length; i++)
            {
                byte ui8 = Data[i];

                // A pending count means this byte is the run's value, even if its high bit is set.
                // For example 132,5 restores four pixels of 80.
                if (curSeqCount > 0)
                {
                    for (; curSeqCount > 0; curSeqCount--)
                    {
                        if (curIdx >= bitmapInfo.Data.Length)
                        {
                            curSeqCount = 0;
                            break;
                        }

                        bitmapInfo.Data[curIdx] = DecompressByte(ui8);
                        curIdx++;
                    }
                }
                else if ((ui8 & SEQUENCE_FLAG) == SEQUENCE_FLAG)
                {
                    // A header of exactly 128 sets a count of 0, so the byte after it is read as a
                    // new header or a literal.
                    curSeqCount = ui8 - SEQUENCE_FLAG;
                }
                else
                {
                    if (curIdx >= bitmapInfo.Data.Length)
                    {
                        break;
                    }
                    bitmapInfo.Data[curIdx] = DecompressByte(ui8);
                    curIdx++;
                }
            }

            return bitmapInfo;
        }

        private static byte CompressByte(byte bt)
        {
            // Math.Round rounds halves to even, so 8 becomes 0, 24 becomes 2, and 255 becomes 16.
            return (byte)Math.Round(bt / 16.0);
        }

        private static byte DecompressByte(byte bt)
        {
            // 16 times 16 is 256, so the top quantised value is capped at 255.
            return (byte)Math.Min(bt * 16, byte.MaxValue);
        }
    }
}
