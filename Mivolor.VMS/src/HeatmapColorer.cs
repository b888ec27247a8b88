/*
 * Turns heat values into colours on a four-stop gradient from blue through green and yellow to
 * red. It also builds 8-bit indexed bitmaps whose palette maps each index to the colour of that
 * value, so a pixel byte acts as the heat value itself. Values of MaxValue (128) and above are
 * drawn in the last stop. Each instance builds its own stop list with a single alpha, 128 by
 * default. The static helpers create a default instance to fill palettes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;

namespace Mivolor.VMS
{
    public class HeatmapColorer
    {
        public const int MaxValue = 128;

        public static Bitmap CreateBitmap(int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
            ConfigureBitmap(bitmap);

            return bitmap;
        }

        /// <summary>
        /// Raw data is packed at width bytes per row, while bitmap rows are Stride bytes apart, so
        /// rows are copied one at a time. For width 10 and 25 raw bytes, rows 0 and 1 copy 10 bytes
        /// each, row 2 copies 5, and the loop stops before row 3.
        /// </summary>
        public static Bitmap CreateBitmap(byte[] bitmapRawData, int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format8bppIndexed);

            BitmapData bitmapData = null;
            try
            {
                bitmapData = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadWrite, bitmap.PixelFormat);
                for (int y = 0; y < height && y * width < bitmapRawData.Length; y++)
                {
                    Marshal.Copy(bitmapRawData, y * width, bitmapData.Scan0 + y * bitmapData.Stride, Math.Min(width, bitmapRawData.Length - y * width));
                }
            }
            finally
            {
                // LockBits may have thrown and left bitmapData null, in which case there is
                // nothing to unlock.
                if (bitmapData != null)
                {
                    bitmap.UnlockBits(bitmapData);
                }
            }

            ConfigureBitmap(bitmap);

            return bitmap;
        }

        /// <summary>
        /// Fills every palette entry, from MaxValue up with the last stop; any other format or a
        /// null bitmap returns false and leaves the bitmap unchanged. The palette must be assigned
        /// back through the property, because changes to the copy returned by Palette are not
        /// applied.
        /// </summary>
        public static bool ConfigureBitmap(Bitmap bitmap)
        {
            if (bitmap != null && bitmap.PixelFormat == PixelFormat.Format8bppIndexed)
            {
                // A default colorer uses alpha 128, so the palette colours are half transparent.
                HeatmapColorer colorer = new HeatmapColorer();

                ColorPalette pal = bitmap.Palette;
                for (int i = 0; i < pal.Entries.Length; i++)
                {
                    pal.Entries[i] = colorer.GetColorForValue(i);
                }
                bitmap.Palette = pal;

                return true;
            }

            return false;
        }

        private byte _alpha = MaxValue;

        private List<Color> _colorsOfMap = new List<Color>();

        public HeatmapColorer()
        {
            initColorsBlocks();
        }

        public HeatmapColorer(byte alpha)
        {
            _alpha = alpha;
            initColorsBlocks();
        }

        /// <summary>
        /// Example: a val of 64 gives a=0.5 and f=1/3, so idx is 1 and y is 0.5, halfway between
        /// green and yellow, which is (127,255,0). Negative values are black; MaxValue and above
        /// give the last stop.
        /// </summary>
        public Color GetColorForValue(double val)
        {
            if (val < 0.0)
            {
                return Color.Black;
            }

            if (val >= MaxValue)
            {
                return _colorsOfMap[_colorsOfMap.Count - 1];
            }

            // Example: for val 100, a is 0.78125 and a/f is 2.34375, so idx is 2 and y is 0.34375
            // between yellow and red. g becomes 255 - 255*0.34375 = 167.3, giving (255,167,0).
            double a = val / 128.0;
            double f = 1.0 / (_colorsOfMap.Count - 1);

            int idx = (int)Math.Truncate(a / f);

            double y = (a - idx * f) / f;

            Color curColorBlock = _colorsOfMap[idx];
            Color nextColorBlock = _colorsOfMap[idx + 1];
            double cR = (double)curColorBlock.R;
            double cG = (double)curColorBlock.G;
            double cB = (double)curColorBlock.B;
            int dC = nextColorBlock.R - curColorBlock.R;
            int dM = nextColorBlock.G - curColorBlock.G;
            int dY = nextColorBlock.B - curColorBlock.B;

            double r = cR + dC * y;
            double g = cG + dM * y;
            double b = cB + dY * y;
            Color c = _colorsOfMap[0];
            try
            {
                // The byte casts drop the fractional part of each channel.
                c = Color.FromArgb(_alpha, (byte)r, (byte)g, (byte)b);
            }
            catch
            {
            }

            return c;
        }

        /// <summary>
        /// Appends to the list, so it must run once per instance. Both constructors call it after
        /// _alpha is set, which puts that alpha into every stop.
        /// </summary>
        private void initColorsBlocks()
        {
            _colorsOfMap.AddRange(new Color[]
            {
                Color.FromArgb(_alpha, 0, 0, 255),
                Color.FromArgb(_alpha, 0, 255, 0),
                Color.FromArgb(_alpha, 255, 255, 0),
                Color.FromArgb(_alpha, 255, 0, 0)
            });
        }
    }
}
