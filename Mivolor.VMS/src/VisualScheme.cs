/*
 * Builds the application's color palette once, in the static constructor, from Brand overrides
 * with hard-coded fallbacks. The palette rests on three background shades. The light shade comes
 * from Brand or a fixed color. When Brand leaves the middle or dark shade unset, it is the light
 * shade darkened per channel and clamped by FixColorLayer. Several later fields reuse these
 * locals, so changing the Brand light background also shifts the button, toolbar, video and grid
 * colors whenever those have no override of their own. GetPenForEventThumbnail reads the finished
 * palette to choose a pen color per event type.
 */
using System.Drawing;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    /// <summary>
    /// A static class that contains colors, sizes and fonts according to Brand configuration
    /// </summary>
    public static class VisualScheme
    {
        /// <summary>
        /// Default font size for get/set operations
        /// </summary>
        public const int DefaultCellHeaderFontSize = 8;
        /// <summary>
        /// Minimal font size for get/set operations
        /// </summary>
        public const int MinCellHeaderFontSize = 6;
        /// <summary>
        /// Maximum font size for get/set operations
        /// </summary>
        public const int MaxCellHeaderFontSize = 24;

        /// <summary>
        /// Default font size for the right panel in camera viewer grid
        /// </summary>
        public const int DefaultAnalyticsDataFontSize = 10;
        /// <summary>
        /// Width of detected region box
        /// </summary>
        public const int DetectedRegionWidth = 1;
        /// <summary>
        /// Width of custom line object
        /// </summary>
        public const int ModuleConfigurationLineWidth = 2;

        /// <summary>
        /// All three shades are assigned in the static constructor. The middle and dark shades
        /// default to darker variants of the light one.
        /// </summary>
        public static readonly Color BackgroundColorLight;
        public static readonly Color BackgroundColorMiddle;
        public static readonly Color BackgroundColorDark;

        /// <summary>
        /// Background color of video grid cells
        /// </summary>
        public static readonly Color VideoBackgroundColor;
        /// <summary>
        /// The fallback has alpha 168 over the same RGB as the default light background (45, 58,
        /// 74).
        /// </summary>
        public static readonly Color VideoBackgroundTransparentColor;
        public static readonly Color VideoTextColor;
        public static readonly Color VideoTextTransparentColor;
        /// <summary>
        /// Falls back to the dark background shade when Brand does not set it.
        /// </summary>
        public static readonly Color MainToolStripBackgroundColor;

        /// <summary>
        /// Color of menu text
        /// </summary>
        public static readonly Color TextColorLight;
        /// <summary>
        /// Font color of a clickable text
        /// </summary>
        public static readonly Color LinkTextColor;
        /// <summary>
        /// Makes sense only when Selected Hover color has an alpha channel. Usually it should be the same as TextColorLight
        /// </summary>
        public static readonly Color SelectionTextColor;
        /// <summary>
        /// Makes sense only when Selected Hover color has an alpha channel. Usually it should be the same as BackgroundColorMiddle
        /// </summary>
        public static readonly Color SelectionBackgroundColor;

        /// <summary>
        /// Holds the same value as GridSelectedCellColor: Brand.SelectionBorderColor, or (100, 149,
        /// 209) when that is unset.
        /// </summary>
        public static readonly Color SelectionBorderColor;
        public static readonly Color SelectedHoverColor;

        /// <summary>
        /// Color of disabled item text
        /// </summary>
        public static readonly Color DisabledTextColor;
        /// <summary>
        /// Background of disabled item
        /// </summary>
        public static readonly Color DisabledBackColor;
        public static readonly Color DisabledBorderColor;

        /// <summary>
        /// The button background is the light shade darkened by 8, 8 and 10 per channel. The border
        /// is the header background darkened by 18, 22 and 29.
        /// </summary>
        public static readonly Color ButtonBackgroundColor;
        public static readonly Color ButtonBorderColor;
        public static readonly Color LightButtonBorderColor;

        public static readonly Color LightBackgroundColor;
        public static readonly Color HeaderBackgroundColor;

        public static readonly Color HeaderGroupBackgroundColor;
        public static readonly Color HeaderGroupTextColor;

        /// <summary>
        /// Both are scaled from the system Control color at run time, so they follow the OS theme
        /// rather than Brand.
        /// </summary>
        public static readonly Color ButtonFooterColor;
        public static readonly Color LineControlColor;
        /// <summary>
        /// Color of motion detector rectangles
        /// </summary>
        public static readonly Color DetectedMotionRegion;
        public static readonly Color ArchiveSearchBackground;

        public static readonly Color MotionMaskFill;
        /// <summary>
        /// Shares the grid-cell border color.
        /// </summary>
        public static readonly Color MotionMaskGrid;

        public static readonly Color CameraEventSearchBackground;

        /// <summary>
        /// Face and crowd share lime, track reuses the motion-region red, and package and fight
        /// share orange.
        /// </summary>
        public static readonly Color DetectedFaceRegion;
        public static readonly Color DetectedHumanRegion;
        public static readonly Color DetectedCarRegion;
        public static readonly Color DetectedPackageRegion;
        public static readonly Color DetectedTrackRegion;
        public static readonly Color DetectedCrowdRegion;
        public static readonly Color DetectedFightRegion;

        public static readonly Color CameraCellHeaderTextColor;
        /// <summary>
        /// Color of borders of grid cells that are not selected.
        /// </summary>
        public static readonly Color GridBorderCellColor;
        /// <summary>
        /// Color of borders of grid cells that are selected
        /// </summary>
        public static readonly Color GridSelectedCellColor;

        /// <summary>
        /// Icon color for camera records that have no events
        /// </summary>
        public static readonly Color LifeViewNoEventIconColor;
        public static readonly Color LifeViewMotionIconColor;
        public static readonly Color LifeViewWritingIconColor;

        /// <summary>
        /// Runs once, before the first access to a static field or to GetPenForEventThumbnail.
        /// Every value is fixed here, so later changes to Brand are not reflected in these readonly
        /// fields.
        /// </summary>
        static VisualScheme()
        {
            var lightNormalColor = Brand.BackgroundColor.HasValue ? Brand.BackgroundColor.Value : Color.FromArgb(45, 58, 74);
            // Example with the default light shade (45, 58, 74): middle becomes (38, 49, 64) and
            // dark becomes (30, 41, 54). The derived shades are fully opaque, because the
            // three-argument FromArgb drops any alpha in the light color.
            var middleNormalColor = Brand.BackgroundColorMiddle.HasValue ? Brand.BackgroundColorMiddle.Value : Color.FromArgb(
                FixColorLayer(lightNormalColor.R - 7), FixColorLayer(lightNormalColor.G - 9), FixColorLayer(lightNormalColor.B - 10));
            var darkNormalColor = Brand.BackgroundColorDark.HasValue ? Brand.BackgroundColorDark.Value : Color.FromArgb(
                FixColorLayer(lightNormalColor.R - 15), FixColorLayer(lightNormalColor.G - 17), FixColorLayer(lightNormalColor.B - 20));
            var selectedHoverColor = Brand.SelectedHoverColor.HasValue ? Brand.SelectedHoverColor.Value : Color.FromArgb(80, 100, 127);
            // Header background falls back to the selected-hover color. Overriding only
            // SelectedHoverColor in Brand therefore also changes the header and the button border.
            var headerBackgroundColor = Brand.HeaderBackgroundColor.GetValueOrDefault(selectedHoverColor);
            var gridSelectedCellColor = Brand.SelectionBorderColor.HasValue ? Brand.SelectionBorderColor.Value : Color.FromArgb(100, 149, 209);
            // An unset grid border falls back to the dark shade, which may itself be derived from
            // the light one.
            var gridBorderCellColor = Brand.GridBorderCellColor.HasValue ? Brand.GridBorderCellColor.Value : darkNormalColor;
            
            BackgroundColorLight = lightNormalColor;
            BackgroundColorMiddle = middleNormalColor;
            BackgroundColorDark = darkNormalColor;

            VideoBackgroundColor = Brand.VideoBackgroundColor.HasValue ? Brand.VideoBackgroundColor.Value : lightNormalColor;
            VideoBackgroundTransparentColor = Brand.VideoBackgroundTransparentColor.HasValue ? Brand.VideoBackgroundTransparentColor.Value
                                                  : Color.FromArgb(168, 45, 58, 74);
            VideoTextColor = Brand.VideoTextColor.HasValue ? Brand.VideoTextColor.Value : Color.FromArgb(186, 201, 218);
            VideoTextTransparentColor = Brand.VideoTextTransparentColor.HasValue ? Brand.VideoTextTransparentColor.Value : Color.FromArgb(208, 225, 244);
            MainToolStripBackgroundColor = Brand.MainToolStripBackgroundColor.HasValue ? Brand.MainToolStripBackgroundColor.Value : darkNormalColor;

            TextColorLight = Brand.TextColor.HasValue ? Brand.TextColor.Value : Color.White;
            // For the default brand, the link color is fixed at (170, 185, 202) and
            // Brand.TextColor is ignored. Otherwise it equals the text color, falling back to
            // white.
            LinkTextColor = Brand.IsDefault ? Color.FromArgb(170, 185, 202) : (Brand.TextColor.HasValue ? Brand.TextColor.Value : Color.White);
            // Falls back to the text color, then to white.
            SelectionTextColor = Brand.SelectionTextColor.HasValue ? Brand.SelectionTextColor.Value :
                                    (Brand.TextColor.HasValue ? Brand.TextColor.Value : Color.White);
            SelectionBackgroundColor = Brand.SelectionBackgroundColor.HasValue ? Brand.SelectionBackgroundColor.Value : Color.FromArgb(63, 82, 104);
            SelectionBorderColor = gridSelectedCellColor;
            SelectedHoverColor = selectedHoverColor;

            DisabledTextColor = Color.Gray;
            DisabledBackColor = Color.FromArgb(164, 164, 164);
            DisabledBorderColor = Color.Gray;

            // With the default light shade this gives (37, 50, 64).
            ButtonBackgroundColor = Color.FromArgb(FixColorLayer(lightNormalColor.R - 8), FixColorLayer(lightNormalColor.G - 8), FixColorLayer(lightNormalColor.B - 10));
            // With no Brand header or hover color, (80, 100, 127) gives a border of (62, 78, 98).
            ButtonBorderColor = Color.FromArgb(FixColorLayer(headerBackgroundColor.R - 18), FixColorLayer(headerBackgroundColor.G - 22), FixColorLayer(headerBackgroundColor.B - 29));
            LightButtonBorderColor = Color.FromArgb(218, 221, 225);

            LightBackgroundColor = Color.Black;
            HeaderBackgroundColor = headerBackgroundColor;

            HeaderGroupBackgroundColor = Color.FromArgb(240, 240, 240);
            HeaderGroupTextColor = Color.FromArgb(60, 60, 60);

            // Scales each channel of SystemColors.Control by 231/240, so a Control color of (240,
            // 240, 240) gives (231, 231, 231). The float division keeps the fraction, and the int
            // cast truncates it.
            ButtonFooterColor = Color.FromArgb((int)(SystemColors.Control.R*231/240f), (int)(SystemColors.Control.G*231/240f),(int)(SystemColors.Control.B*231/240f));
            // Uses the same scaling with 214/240, giving a darker shade than the footer color.
            LineControlColor = Color.FromArgb((int)(SystemColors.Control.R * 214 / 240f), (int)(SystemColors.Control.G * 214 / 240f), (int)(SystemColors.Control.B * 214 / 240f));
            
            DetectedMotionRegion = Color.Red;
            ArchiveSearchBackground = Color.FromArgb(211, 220, 231);

            // Orange with alpha 196, so the video stays partly visible under the mask.
            MotionMaskFill = Color.FromArgb(196, 255, 140, 0);
            MotionMaskGrid = gridBorderCellColor;

            CameraEventSearchBackground = SystemColors.Control;
            
            DetectedFaceRegion = Color.Lime;
            DetectedHumanRegion = Color.Aquamarine;
            DetectedCarRegion = Color.Blue;
            DetectedPackageRegion = Color.Orange;
            DetectedTrackRegion = Color.Red;
            DetectedCrowdRegion = Color.Lime;
            DetectedFightRegion = Color.Orange;

            // Falls back to WhiteSmoke when Brand does not set it.
            CameraCellHeaderTextColor = Brand.CameraCellHeaderTextColor.HasValue ? Brand.CameraCellHeaderTextColor.Value : Color.WhiteSmoke;
            GridBorderCellColor = gridBorderCellColor;
            GridSelectedCellColor = gridSelectedCellColor;

            // Only the no-event icon color is brand-configurable; the motion and writing icon
            // colors below are fixed.
            LifeViewNoEventIconColor = Brand.LifeViewNoEventIconColor.HasValue ? Brand.LifeViewNoEventIconColor.Value : Color.FromArgb(68, 84, 104);
            LifeViewMotionIconColor = Color.FromArgb(34, 177, 76);
            LifeViewWritingIconColor = Color.FromArgb(183, 24, 22);
        }

        /// <summary>
        /// Clamps a channel to the 0..255 range that Color.FromArgb accepts. Without it,
        /// subtracting from an already dark channel would go negative and FromArgb would throw. For
        /// example, a value of -5 returns 0.
        /// </summary>
        private static int FixColorLayer(int value)
        {
            if(value < 0)
                return 0;
            if(value > 255)
                return 255;
            return value;
        }

        /// <summary>
        /// Returns a new 1-pixel Pen on every call, and the caller owns the disposable Pen. The
        /// checks run in order, and the first match wins.
        /// </summary>
        public static Pen GetPenForEventThumbnail(CameraEventType eventType)
        {
            if (eventType == CameraEventType.Face) return new Pen(Color.LimeGreen, 1);
            if (eventType == CameraEventType.Human) return new Pen(Color.Teal, 1);
            if (eventType.In(CameraEventType.NNEvent, CameraEventType.NNFireSmokeEvent)) return new Pen(Color.Teal, 1);
            if (eventType == CameraEventType.Package) return new Pen(Color.Orange, 1);
            // Any type not matched above gets the grid border color, which follows Brand through
            // GridBorderCellColor.
            return new Pen(GridBorderCellColor, 1);
        }
    }
}
