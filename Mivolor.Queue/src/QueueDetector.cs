/*
 * Counts people standing in each configured queue zone by running head detection on camera frames,
 * at most once per DetectionPeriodMs. Each frame is first scaled into a reused buffer bitmap, then
 * detected, and each box is converted to percent coordinates. Each box is assigned to a zone by
 * its centre point. Per-zone counts go through the summarizer, and the latest combined result
 * stays in _result until GetResult reads it. Dispose releases the buffer and the native detector.
 */
namespace Mivolor.Queue
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Reflection;
    using Tevian.HeadSdkWrapper;
    using Mivolor.VMS;

    public class QueueDetector : MarshalByRefObject, IQueueDetector, IDisposable
    {
        #region Private fields

        private const string CLASSIFIER_NAME = "head_database.bin";
        private const string DATA_DIRECTORY = "data";

        private Detector _detector;
        private QueueAnalyticsResult _result;
        private QueueCameraModule _module;
        private Bitmap _scaledBitmap;
        private DateTime _lastAnalysis;
        private QueueDataSummarizer _summarizer;

        #endregion

        #region Constructor

        public QueueDetector( QueueCameraModule module )
        {
            if( module == null )
            {
                throw new ArgumentNullException();
            }

            _module = module;

            _detector = new Detector( GetClassifierPath() );
            _summarizer = new QueueDataSummarizer( module );
        }

        #endregion

        #region IQueueDetector

        public void PerformBitmapAnalysis( Bitmap bitmap, DateTime bitmapTime )
        {
            // Frames that arrive before the detection period has elapsed are ignored without
            // error.
            if( ( bitmap != null ) && ( _detector != null ) &&
                _lastAnalysis.ElapcedOrNotSetMs( _module.DetectionPeriodMs ) )
            {
                if( bitmap.PixelFormat.NotIn( PixelFormat.Format24bppRgb, PixelFormat.Format32bppArgb, PixelFormat.Format32bppRgb ) )
                {
                    throw new InvalidOperationException( "Unsupported format: " + bitmap.PixelFormat.ToString() + "." );
                }

                CopyToImageBuffer( bitmap );

                using( ImageTva image = new ImageTva( _scaledBitmap ) )
                {
                    // Converts the percent setting to the detector's fraction, e.g. Sensitivity 60
                    // gives 0.6.
                    float sens = ( float )_module.Sensitivity / 100;
                    SizeTva size = new SizeTva( 0, 0 );
                    // The region of interest is the whole scaled image, not the original frame.
                    Roi roi = new Roi( 0, 0, ( uint )image.Width, ( uint )image.Height );
                    List<ScoredBbox> list = _detector.Detect( image, sens, size, size, roi );

                    QueueAnalyticsResult result = new QueueAnalyticsResult();

                    // A head counts only in the first zone, in Zones order, whose polygon contains
                    // its centre. It is then removed from the list, so overlapping zones never
                    // count the same head twice.
                    foreach( QueueZone zone in _module.Zones )
                    {
                        int count = 0;

                        // The index advances only when nothing was removed, because RemoveAt
                        // shifts the next box into position i.
                        for( int i = 0; i < list.Count; )
                        {
                            RectangleF rect = ScoredBboxToRectangleF( list[i], new Size( image.Width, image.Height ) );

                            PointF human = new PointF( rect.X + rect.Width / 2, rect.Y + rect.Height / 2 );

                            if( TrackIntersectionHelper.IntersectsWithPolygon( human, zone.Points ) )
                            {
                                result.Rects.Add( rect );
                                count++;
                                list.RemoveAt( i );
                            }
                            else
                            {
                                i++;
                            }
                        }

                        // A zone is a queue only when the count is strictly greater than
                        // MaxHumanCount, e.g. a limit of 3 needs 4 heads.
                        _summarizer.Process( new QueueZoneState { ZoneIndex = zone.Index, QueueLength = count, IsQueue = count > _module.MaxHumanCount } );
                        // The reported state is what the summarizer returns for the zone, not the
                        // raw count just passed in.
                        result.ZoneStates.Add( _summarizer.Get( zone.Index ) );
                    }

                    // The result is replaced only after every zone is processed, so an exception
                    // earlier keeps the previous result.
                    _result = result;
                }

                // The period is measured from the local clock at the end of analysis, not from
                // bitmapTime.
                _lastAnalysis = DateTime.Now;
            }
        }
        public QueueAnalyticsResult GetResult()
        {
            return _result;
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Kernel.DisposeObjectSafe( ref _scaledBitmap );
            Kernel.DisposeObjectSafe( ref _detector );
            _result = null;
        }

        #endregion

        #region Private

        /// <summary>
        /// The classifier is loaded from the "data" folder beside this assembly's file.
        /// </summary>
        private string GetClassifierPath()
        {
            return Path.Combine( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ),
                DATA_DIRECTORY, CLASSIFIER_NAME );
        }
        /// <summary>
        /// Width is capped by MaxImageWidth, where 0 means no cap, and height follows the aspect
        /// ratio and is rounded up to an even value. For example, 1920x1080 with a cap of 800 gives
        /// 800x450, and a computed height of 449 becomes 450.
        /// </summary>
        private void CopyToImageBuffer( Bitmap bitmap )
        {
            int module_width = _module.MaxImageWidth;
            int image_width = ( ( module_width == 0 ) || ( bitmap.Width <= module_width ) ) ? bitmap.Width : module_width;
            float aspect = ( float )bitmap.Width / bitmap.Height;
            Size size = new Size( image_width, ( int )( image_width / aspect ) );
            if( size.Height % 2 != 0 )
            {
                size.Height += 1;
            }

            // The buffer is reallocated only when the target size changes.
            if( ( _scaledBitmap == null ) || ( _scaledBitmap.Size != size ) )
            {
                Kernel.DisposeObjectSafe( ref _scaledBitmap );

                PixelFormat PixelFormat = ( bitmap.PixelFormat == PixelFormat.Format32bppRgb ) ? PixelFormat.Format32bppArgb : bitmap.PixelFormat;

                _scaledBitmap = new Bitmap( size.Width, size.Height, PixelFormat );
            }

            using( Graphics g = Graphics.FromImage( _scaledBitmap ) )
            {
                // The frame is stretched into the buffer, so the even-height rounding can distort
                // it by at most one pixel row.
                g.DrawImage( bitmap, 0, 0, _scaledBitmap.Width, _scaledBitmap.Height );
            }
        }
        /// <summary>
        /// Converts pixel coordinates of the scaled image to percentages, e.g. X=200 in an
        /// 800-pixel-wide image gives 25.
        /// </summary>
        private RectangleF ScoredBboxToRectangleF( ScoredBbox head, Size bitmapSize )
        {
            return new RectangleF( head.X * 100f / bitmapSize.Width, head.Y * 100f / bitmapSize.Height,
                head.W * 100f / bitmapSize.Width, head.H * 100f / bitmapSize.Height );
        }

        #endregion
    }
}
