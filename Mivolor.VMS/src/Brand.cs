/*
 * Loads process-wide branding once: names, edition titles, vendor lists, images, colors, file
 * names and feature switches. The static constructor looks for an encrypted XML file in
 * Kernel.Directory and decrypts it with DES. It then reads the /Brand element's child nodes into
 * the readonly fields, using small private helpers that turn missing or malformed optional nodes
 * into defaults. If the file is absent, or any step throws, built-in values are assigned instead
 * and IsDefault is set. The public methods derive display names, module directories, images,
 * recolored icons and culture-specific text from these fields, using
 * GlobalAppConfig.IsRussianCulture to choose the language.
 */
using Mivolor.VMS.Properties;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Mivolor.VMS
{
    public static class Brand
    {
        private const string DEFAULT_CONFIG_FILE_NAME = "Mivolor.config";
        private const string DEFAULT_FLAGS_FILE_NAME = "Mivolor.flags";
        private const string DEFAULT_KEY_FILE_NAME = "Mivolor.key";
        private const string DEFAULT_APP_FILES_PREFIX = "RS";
        private const string MIVOLOR_TELEGRAM_BOT_NAME = "vendor_notify_bot";
        private const string ENTERPRISE_EDITION = "Enterprise";
        private const string CORPORATE_EDITION = "Corporate";
        private const string COMPLETE_EDITION = "Complete";
        /// <summary>
        /// Fallback for MaxLiteEditionTotalQuotaGb, used both by the built-in brand and when a
        /// loaded file's node is missing, blank or not an integer.
        /// </summary>
        private const int MAX_LITE_EDITION_TOTAL_QUOTA_GB = 2000;
        private const string UNENCRYPTED_CONFIG_NAME = "Brand.config";
        private const string ENCRYPTED_CONFIG_NAME = "Brand.econfig";
        private const string DEFAULT_DISK_ARCHIVE_PATH = "RVMSArchive";
        private const string LPR_TITLE = "LPR";
        private const string FR_TITLE = "FR";
        private const string NN_TITLE = "Neural Networks";
        private const string QUEUE_TITLE = "Queue";


        public static readonly string BrandName;
        public static readonly string VendorName;
        public static readonly string WebSite;
        public static readonly string Email;
        public static readonly byte[] Logo;
        public static readonly byte[] ClientToolbarLogo;
        public static readonly byte[] ClientCellLogo;
        public static readonly byte[] WizardImage;
        /// <summary>
        /// True only when the built-in values are in use, because no encrypted brand file exists or
        /// reading it threw; ExtractClientCellLogoSafe and PrepareErrorText behave differently on
        /// it.
        /// </summary>
        public static readonly bool IsDefault;
        public static readonly string LiteTitle;
        public static readonly string StandardTitle;
        public static readonly string ProfessionalTitle;
        public static readonly string EnterpriseTitle;
        public static readonly string CorporateTitle;
        public static readonly string CompleteTitle;
        public static readonly string MonobrandLiteTitle;
        public static readonly string MonobrandStandardTitle;
        public static readonly string MonobrandProfessionalTitle;
        public static readonly string ClientAppDescriptionRu;
        public static readonly string ServerAppDescriptionRu;
        public static readonly string PlayerAppDescriptionRu;
        public static readonly bool HideLPRLT;
        public static readonly string LPRTitle;
        public static readonly string FRTitle;
        public static readonly string NNTitle;
        public static readonly string QueueTitle;
        /// <summary>
        /// Parsed by GetVendorListFromString from a comma or semicolon list; a loaded file without
        /// this node gets an empty array.
        /// </summary>
        public static readonly string[] MonobrandStandardVendors;
        /// <summary>
        /// When a loaded file has no lite node, this refers to the same array as
        /// MonobrandStandardVendors.
        /// </summary>
        public static readonly string[] MonobrandLiteVendors;
        public static readonly string MonobrandRealVendors;
        public static readonly string CopyrightInfoRu;
        public static readonly string CopyrightInfoEn;

        /// <summary>
        /// Each color is null when its node is missing or ColorFromNodeSafe cannot parse it; the
        /// built-in fallback assigns none of them.
        /// </summary>
        public static readonly Color? BackgroundColor;
        public static readonly Color? BackgroundColorMiddle;
        public static readonly Color? BackgroundColorDark;
        public static readonly Color? VideoBackgroundColor;
        public static readonly Color? VideoBackgroundTransparentColor;
        public static readonly Color? VideoTextColor;
        public static readonly Color? VideoTextTransparentColor;
        public static readonly Color? MainToolStripBackgroundColor;
        public static readonly Color? IconColor;
        public static readonly Color? SelectionBorderColor;
        public static readonly Color? SelectionBackgroundColor;
        public static readonly Color? SelectedHoverColor;
        public static readonly Color? HeaderBackgroundColor;
        public static readonly Color? GridBorderCellColor;
        public static readonly Color? CameraCellHeaderTextColor;
        public static readonly Color? TextColor;
        public static readonly Color? SelectionTextColor;
        public static readonly Color? LifeViewNoEventIconColor;
        /// <summary>
        /// Lets BrandIcon also recolor light neutral pixels, not only colored ones.
        /// </summary>
        public static readonly bool BrandWhiteIcons;
        public static readonly string ConfigFileName;
        public static readonly string FlagsFileName;
        public static readonly string KeyFileName;
        public static readonly string AppFilesPrefix;
        /// <summary>
        /// An empty or whitespace value makes IsCameraScriptActionSupported reject the messenger
        /// action.
        /// </summary>
        public static readonly string TelegramBotName;

        public static readonly bool MainWindowStateFullscreen;
        public static readonly bool GridShowLeftPanel;
        public static readonly int MaxLiteEditionTotalQuotaGb;
        public static readonly string LiteEditionLink;

        public static readonly object SkipBrandingImageTag = "BRANDED";

        public static readonly string DiskArchivePath;

        /// <summary>
        /// Set only by the static constructor; GetClientNameEN, GetServerNameEN and
        /// PrepareErrorText build on ProductShortName.
        /// </summary>
        public static string ProductShortName { get; private set; }

        public static string ProductLongName { get; private set; }

        /// <summary>
        /// Runs once, before the first use of any Brand member, so the values chosen here hold for
        /// the life of the process.
        /// </summary>
        static Brand()
        {
            // Any exception here, such as a missing required node, bad Base64 or a failed
            // decryption, is swallowed and control falls through to the built-in values below,
            // which overwrite the fields they cover.
            try
            {
                // Null means no encrypted brand file exists, which also leads to the built-in
                // values.
                byte[] data = ReadBrandFileIfExists();
                if (data != null)
                {
                    using (MemoryStream ms = new MemoryStream(data))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        // Clearing the resolver keeps Load from fetching external DTDs or entities
                        // referenced in the file.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.Load(ms);
                        // A missing /Brand element leaves rootNode null; it and every node read
                        // with a bare .InnerText below are required, since a null there throws and
                        // the whole file is abandoned.
                        XmlNode rootNode = xmlDoc.SelectSingleNode("/Brand");
                        BrandName = rootNode.SelectSingleNode("BrandName").InnerText;
                        ProductShortName = rootNode.SelectSingleNode("ProductShortName").InnerText;
                        ProductLongName = rootNode.SelectSingleNode("ProductLongName").InnerText;
                        VendorName = rootNode.SelectSingleNode("VendorName").InnerText;
                        WebSite = rootNode.SelectSingleNode("WebSite").InnerText;
                        Email = rootNode.SelectSingleNode("Email").InnerText;
                        // Logo is required; an empty node decodes to an empty array rather than
                        // null, and ExtractLogoSafe then returns null because the bytes are not an
                        // image.
                        Logo = Convert.FromBase64String(rootNode.SelectSingleNode("Logo").InnerText);
                        LiteTitle = rootNode.SelectSingleNode("LiteTitle").InnerText;
                        StandardTitle = rootNode.SelectSingleNode("StandardTitle").InnerText;
                        ProfessionalTitle = rootNode.SelectSingleNode("ProfessionalTitle").InnerText;
                        // These optional titles fall back to the constants when the node is
                        // missing or only whitespace.
                        EnterpriseTitle = GetNodeValueOrDefault(rootNode.SelectSingleNode("EnterpriseTitle"), ENTERPRISE_EDITION);
                        CorporateTitle = GetNodeValueOrDefault(rootNode.SelectSingleNode("CorporateTitle"), CORPORATE_EDITION);
                        CompleteTitle = GetNodeValueOrDefault(rootNode.SelectSingleNode("CompleteTitle"), COMPLETE_EDITION);
                        MonobrandLiteTitle = rootNode.SelectSingleNode("MonobrandLiteTitle").InnerText;
                        MonobrandStandardTitle = rootNode.SelectSingleNode("MonobrandStandardTitle").InnerText;
                        MonobrandProfessionalTitle = rootNode.SelectSingleNode("MonobrandProfessionalTitle").InnerText;
                        ClientAppDescriptionRu = GetNodeValueOrDefault(rootNode.SelectSingleNode("ClientAppDescriptionRu"), string.Empty);
                        ServerAppDescriptionRu = GetNodeValueOrDefault(rootNode.SelectSingleNode("ServerAppDescriptionRu"), string.Empty);
                        PlayerAppDescriptionRu = GetNodeValueOrDefault(rootNode.SelectSingleNode("PlayerAppDescriptionRu"), string.Empty);
                        HideLPRLT = BoolFromNodeSafe(rootNode.SelectSingleNode("HideLPRLT"), false);
                        LPRTitle = GetNodeValueOrDefault(rootNode.SelectSingleNode("LPRTitle"), LPR_TITLE);
                        FRTitle = GetNodeValueOrDefault(rootNode.SelectSingleNode("FRTitle"), FR_TITLE);
                        NNTitle = GetNodeValueOrDefault(rootNode.SelectSingleNode("NNTitle"), NN_TITLE);
                        QueueTitle = GetNodeValueOrDefault(rootNode.SelectSingleNode("QueueTitle"), QUEUE_TITLE);
                        // Kept as the raw text; unlike the two lists below, it is required and not
                        // split.
                        MonobrandRealVendors = rootNode.SelectSingleNode("MonobrandRealVendors").InnerText;
                        XmlNode standardVendorsNode = rootNode.SelectSingleNode("MonobrandStandardVendors");
                        MonobrandStandardVendors = standardVendorsNode != null ? GetVendorListFromString(standardVendorsNode.InnerText) : new string[0];
                        XmlNode liteVendorsNode = rootNode.SelectSingleNode("MonobrandLiteVendors");
                        MonobrandLiteVendors = liteVendorsNode != null ? GetVendorListFromString(liteVendorsNode.InnerText) : MonobrandStandardVendors;
                        XmlNode ctbNode = rootNode.SelectSingleNode("ClientToolbarLogo");
                        // A missing or empty node leaves the toolbar and cell logos null.
                        if (ctbNode != null && !string.IsNullOrEmpty(ctbNode.InnerText))
                        {
                            ClientToolbarLogo = Convert.FromBase64String(ctbNode.InnerText);
                        }
                        
                        XmlNode ccNode = rootNode.SelectSingleNode("ClientCellLogo");
                        if (ccNode != null && !string.IsNullOrEmpty(ccNode.InnerText))
                        {
                            ClientCellLogo = Convert.FromBase64String(ccNode.InnerText);
                        }

                        XmlNode wNode = rootNode.SelectSingleNode("WizardImage");
                        // Only a missing node leaves this null; an empty node yields an empty
                        // array.
                        if (wNode != null)
                        {
                            WizardImage = Convert.FromBase64String(wNode.InnerText);
                        }

                        string ciRu = rootNode.SelectSingleNode("CopyrightInfoRu").InnerText;
                        if (!string.IsNullOrEmpty(ciRu))
                        {
                            CopyrightInfoRu = ciRu;
                        }

                        string ciEn = rootNode.SelectSingleNode("CopyrightInfoEn").InnerText;
                        if (!string.IsNullOrEmpty(ciEn))
                        {
                            CopyrightInfoEn = ciEn;
                        }

                        BackgroundColor = ColorFromNodeSafe(rootNode.SelectSingleNode("BackgroundColor"));
                        BackgroundColorMiddle = ColorFromNodeSafe(rootNode.SelectSingleNode("BackgroundColorMiddle"));
                        BackgroundColorDark = ColorFromNodeSafe(rootNode.SelectSingleNode("BackgroundColorDark"));
                        VideoBackgroundColor = ColorFromNodeSafe(rootNode.SelectSingleNode("VideoBackgroundColor"));
                        // A file with no VideoBackgroundTransparentColor node may give this color
                        // under BackgroundTransparentColor instead.
                        VideoBackgroundTransparentColor = ColorFromNodeSafe(rootNode.SelectSingleNode("VideoBackgroundTransparentColor")) ?? ColorFromNodeSafe(rootNode.SelectSingleNode("BackgroundTransparentColor"));
                        VideoTextColor = ColorFromNodeSafe(rootNode.SelectSingleNode("VideoTextColor"));
                        VideoTextTransparentColor = ColorFromNodeSafe(rootNode.SelectSingleNode("VideoTextTransparentColor"));
                        MainToolStripBackgroundColor = ColorFromNodeSafe(rootNode.SelectSingleNode("MainToolStripBackgroundColor"));
                        IconColor = ColorFromNodeSafe(rootNode.SelectSingleNode("IconColor"));
                        SelectionBorderColor = ColorFromNodeSafe(rootNode.SelectSingleNode("SelectionBorderColor"));
                        SelectionBackgroundColor = ColorFromNodeSafe(rootNode.SelectSingleNode("SelectionBackgroundColor"));
                        SelectedHoverColor = ColorFromNodeSafe(rootNode.SelectSingleNode("SelectedHoverColor"));
                        HeaderBackgroundColor = ColorFromNodeSafe(rootNode.SelectSingleNode("HeaderBackgroundColor"));
                        GridBorderCellColor = ColorFromNodeSafe(rootNode.SelectSingleNode("GridBorderCellColor"));
                        CameraCellHeaderTextColor = ColorFromNodeSafe(rootNode.SelectSingleNode("CameraCellHeaderTextColor"));
                        TextColor = ColorFromNodeSafe(rootNode.SelectSingleNode("TextColor"));
                        SelectionTextColor = ColorFromNodeSafe(rootNode.SelectSingleNode("SelectionTextColor"));
                        LifeViewNoEventIconColor = ColorFromNodeSafe(rootNode.SelectSingleNode("LifeViewNoEventIconColor"));
                        BrandWhiteIcons = BoolFromNodeSafe(rootNode.SelectSingleNode("BrandWhiteIcons"), false);
                        // File names, prefix and archive path fall back to the DEFAULT_ constants
                        // when blank.
                        ConfigFileName = StringFromNodeSafe(rootNode.SelectSingleNode("ConfigFileName"), DEFAULT_CONFIG_FILE_NAME);
                        FlagsFileName = StringFromNodeSafe(rootNode.SelectSingleNode("FlagsFileName"), DEFAULT_FLAGS_FILE_NAME);
                        KeyFileName = StringFromNodeSafe(rootNode.SelectSingleNode("KeyFileName"), DEFAULT_KEY_FILE_NAME);
                        AppFilesPrefix = StringFromNodeSafe(rootNode.SelectSingleNode("AppFilesPrefix"), DEFAULT_APP_FILES_PREFIX);
                        // A loaded file without this node gets an empty bot name, unlike the
                        // built-in brand, and the messenger action is then disabled.
                        TelegramBotName = StringFromNodeSafe(rootNode.SelectSingleNode("TelegramBotName"), string.Empty);
                        // GridShowLeftPanel defaults to true and MainWindowStateFullscreen to
                        // false, the same as the built-in brand.
                        GridShowLeftPanel = BoolFromNodeSafe(rootNode.SelectSingleNode("GridShowLeftPanel"), true);
                        MainWindowStateFullscreen = BoolFromNodeSafe(rootNode.SelectSingleNode("MainWindowStateFullscreen"), false);
                        MaxLiteEditionTotalQuotaGb = IntFromNodeSafe(rootNode.SelectSingleNode("MaxLiteEditionTotalQuotaGb"), MAX_LITE_EDITION_TOTAL_QUOTA_GB);
                        LiteEditionLink = StringFromNodeSafe(rootNode.SelectSingleNode("LiteEditionLink"), string.Empty);
                        DiskArchivePath = StringFromNodeSafe(rootNode.SelectSingleNode("DiskArchivePath"), DEFAULT_DISK_ARCHIVE_PATH);
                        // The only place IsDefault becomes false, reached only after every read
                        // above succeeded.
                        IsDefault = false;
                    }
                    // Skips the built-in values; without this return they would overwrite the
                    // loaded brand.
                    return;
                }
            }
            catch (Exception)
            {
            }

            // Built-in brand, used when no file exists or parsing failed; it assigns no color
            // fields and not BrandWhiteIcons.
            BrandName = "Mivolor";
            ProductShortName = "Mivolor VMS";
            ProductLongName = "Mivolor Video Management System";
            VendorName = "Mivolor Lab";
            WebSite = "http://www.vendor.example";
            Email = "support@vendor.example";
            Logo = null;
            LiteTitle = "Lite";
            StandardTitle = "Standard";
            ProfessionalTitle = "Professional";
            EnterpriseTitle = ENTERPRISE_EDITION;
            CorporateTitle = CORPORATE_EDITION;
            CompleteTitle = COMPLETE_EDITION;
            MonobrandLiteTitle = "Lite-RL";
            MonobrandStandardTitle = "Standard-RL";
            MonobrandProfessionalTitle = "RL";
            ClientAppDescriptionRu = string.Empty;
            ServerAppDescriptionRu = string.Empty;
            PlayerAppDescriptionRu = string.Empty;
            HideLPRLT = false;
            LPRTitle = LPR_TITLE;
            FRTitle = FR_TITLE;
            NNTitle = NN_TITLE;
            QueueTitle = QUEUE_TITLE;            
            MonobrandRealVendors = "RedLine,RedLinePRO,NONE";
            // The built-in standard and lite vendor lists hold the same names, as separate arrays.
            MonobrandStandardVendors = new[] { "RedLine", "RedlinePRO" };
            MonobrandLiteVendors = new[] { "RedLine", "RedlinePRO" };
            ClientToolbarLogo = null;
            ClientCellLogo = null;
            WizardImage = null;
            CopyrightInfoRu = null;
            CopyrightInfoEn = null;
            ConfigFileName = DEFAULT_CONFIG_FILE_NAME;
            FlagsFileName = DEFAULT_FLAGS_FILE_NAME;
            KeyFileName = DEFAULT_KEY_FILE_NAME;
            AppFilesPrefix = DEFAULT_APP_FILES_PREFIX;
            TelegramBotName = MIVOLOR_TELEGRAM_BOT_NAME;
            GridShowLeftPanel = true;
            MainWindowStateFullscreen = false;
            MaxLiteEditionTotalQuotaGb = MAX_LITE_EDITION_TOTAL_QUOTA_GB;
            LiteEditionLink = string.Empty;
            DiskArchivePath = DEFAULT_DISK_ARCHIVE_PATH;
            IsDefault = true;
        }

        public static string[] GetMonobrandVendors(bool isLiteEdition)
        {
            // The lite list is used only when it has entries; a lite node holding just ";" parses
            // to an empty array, so the standard list is returned instead.
            if (isLiteEdition && MonobrandLiteVendors.Length > 0)
            {
                return MonobrandLiteVendors;
            }

            return MonobrandStandardVendors;
        }

        /// <summary>
        /// Client and server names append a fixed English word to ProductShortName.
        /// </summary>
        public static string GetClientNameEN()
        {
            return ProductShortName + " Client";
        }

        public static string GetServerNameEN()
        {
            return ProductShortName + " Server";
        }

        public static string GetLPRServiceNameEN()
        {
            // Module names join BrandName, the configured title and the word Module; BrandName
            // "Demo" with LPRTitle "LPR" gives "Demo LPR Module".
            return string.Format("{0} {1} Module", BrandName, LPRTitle);
        }

        public static string GetFRServiceNameEN()
        {
            return string.Format("{0} {1} Module", BrandName, FRTitle);
        }

        public static string GetWNRServiceNameEN()
        {
            // The WNR part is fixed text, not a configurable title.
            return string.Format("{0} {1} Module", BrandName, "WNR");
        }

        public static string GetNNServiceNameEN()
        {
            return string.Format("{0} {1} Module", BrandName, NNTitle);
        }

        /// <summary>
        /// Builds a directory path from the brand name. For example, BrandName "Mivolor Pro+" with
        /// "LPRModule" gives "/opt/mivolor-pro-plus-lpr". Spaces become '-', "+" becomes "-plus",
        /// and the text is then transliterated.
        /// </summary>
        public static string GetLinuxModuleDirectory(string moduleName)
        {
            // Every occurrence of "Module" is removed, not only a suffix, before lower-casing.
            string moduleType = moduleName.Replace("Module", string.Empty).ToLowerInvariant();
            string brandString = RuTransliterator.RussianToEnglish(BrandName.Replace(' ', '-').Replace("+", "-plus").ToLowerInvariant());
            return string.Format("/opt/{0}-{1}", brandString, moduleType);
        }

        public static Image ExtractLogoSafe()
        {
            // Returns null when there is no logo or the bytes are not a readable image; decoding
            // errors are swallowed.
            try
            {
                if (Logo != null)
                {
                    // GDI+ normally expects the source stream to stay open for the life of an
                    // Image. This stream is left open, so callers can draw or save the image
                    // later.
                    MemoryStream ms = new MemoryStream(Logo);
                    return Image.FromStream(ms);
                }
            }
            catch { }

            return null;
        }

        public static Image ExtractWizardImageSafe()
        {
            try
            {
                if (WizardImage != null)
                {
                    // Same open-stream rule as ExtractLogoSafe; an empty WizardImage array makes
                    // FromStream throw, so null is returned.
                    MemoryStream ms = new MemoryStream(WizardImage);
                    return Image.FromStream(ms);
                }
            }
            catch { }

            return null;
        }
        
        public static Image ExtractClientCellLogoSafe()
        {
            try
            {
                // The built-in brand always uses the bundled resource image, so ClientCellLogo is
                // consulted only for a loaded brand.
                if (IsDefault)
                {
                    return Resources.CameraCellImage44;
                }

                if (ClientCellLogo != null)
                {
                    MemoryStream ms = new MemoryStream(ClientCellLogo);
                    return Image.FromStream(ms);
                }
            }
            catch { }

            return null;
        }

        public static Image ExtractClientToolbarLogoSafe()
        {
            try
            {
                // Null whenever the file had no toolbar logo or its bytes are not an image.
                if (ClientToolbarLogo != null)
                {
                    MemoryStream ms = new MemoryStream(ClientToolbarLogo);
                    return Image.FromStream(ms);
                }
            }
            catch { }

            return null;
        }

        public static Icon ExtractAppIconSafe(Icon defaultIcon)
        {
            try
            {
                // Takes the icon associated with the file of the assembly that called this method,
                // not this one; on failure the error is logged and the caller's fallback is
                // returned.
                return Icon.ExtractAssociatedIcon(Assembly.GetCallingAssembly().Location);
            }
            catch (Exception e)
            {
                DebugLog.Errors.WriteError("Error while extracting app icon.", e);
                return defaultIcon;
            }
        }

        public static string GetCopyrightInfo()
        {
            // The culture picks the branded text; a null branded text (none loaded, or an empty
            // node) falls back to the shared resource string.
            if (GlobalAppConfig.IsRussianCulture)
            {
                return CopyrightInfoRu ?? Resources.Brand_CopyrightInfo;
            }

            return CopyrightInfoEn ?? Resources.Brand_CopyrightInfo;
        }

        public static string GetClientAppDescription()
        {
            // Only Russian text is configurable; other cultures, and a Russian culture with an
            // empty value, get an empty string.
            if (GlobalAppConfig.IsRussianCulture && !string.IsNullOrEmpty(ClientAppDescriptionRu))
            {
                return ClientAppDescriptionRu;
            }

            return string.Empty;
        }

        public static string GetServerAppDescription()
        {
            if (GlobalAppConfig.IsRussianCulture && !string.IsNullOrEmpty(ServerAppDescriptionRu))
            {
                return ServerAppDescriptionRu;
            }

            return string.Empty;
        }

        public static string GetPlayerAppDescription()
        {
            if (GlobalAppConfig.IsRussianCulture && !string.IsNullOrEmpty(PlayerAppDescriptionRu))
            {
                return PlayerAppDescriptionRu;
            }

            return string.Empty;
        }

        public static string PrepareErrorText(string errorMessage)
        {
            if (string.IsNullOrWhiteSpace(errorMessage) || IsDefault)
            {
                return errorMessage;
            }

            // Replaces each occurrence of the namespace text with the short product name, spaces
            // turned into dots; ProductShortName "Demo Vision" gives the replacement
            // "Demo.Vision".
            return errorMessage.Replace("Mivolor.VMS", ProductShortName.Replace(' ', '.'));
        }

        public static unsafe Image BrandIcon(Image image)
        {
            // Works on a new Bitmap copy, so the input image is never modified; the copy is
            // returned whether or not recoloring happened, and the caller owns it.
            Bitmap bmp = new Bitmap(image);
            if (IconColor != null)
            {
                // Only 32-bit formats are recolored, since the loop assumes four bytes per pixel;
                // other formats come back as an unchanged copy.
                if (bmp.PixelFormat == PixelFormat.Format32bppArgb || bmp.PixelFormat == PixelFormat.Format32bppPArgb || bmp.PixelFormat == PixelFormat.Format32bppRgb)
                {
                    const byte PIXEL_SIZE = 4;
                    BitmapData bmpData = null;
                    try
                    {
                        Rectangle rect = new Rectangle(Point.Empty, bmp.Size);
                        // LockBits gives direct access to pixel memory and must be paired with
                        // UnlockBits, which the finally block does even if the loop throws.
                        bmpData = bmp.LockBits(rect, ImageLockMode.ReadWrite, bmp.PixelFormat);

                        byte* ptr = (byte*)bmpData.Scan0;
                        for (int y = 0; y < bmpData.Height; y++)
                        {
                            for (int x = 0; x < bmpData.Width; x++)
                            {
                                // Stride is used for the row offset because rows can be padded
                                // beyond Width * 4 bytes; in memory the channels are ordered B, G,
                                // R, then alpha.
                                byte* pixel = ptr + (y * bmpData.Stride) + (x * PIXEL_SIZE);
                                byte pixelMax = Math.Max(pixel[0], Math.Max(pixel[1], pixel[2]));
                                byte pixelMin = Math.Min(pixel[0], Math.Min(pixel[1], pixel[2]));
                                // Pure red pixels, such as B=0, G=0, R=200, are kept as they are.
                                if (pixel[0] == 0 && pixel[1] == 0 && pixel[2] > 0)
                                {
                                    continue;
                                }

                                // Recolored are light neutral pixels when BrandWhiteIcons is on
                                // (all channels equal and above 200, e.g. 230,230,230) and colored
                                // pixels with a spread over 15 and a brightest channel over 10
                                // (e.g. B=40, G=100, R=200 has spread 160); greys like 128,128,128
                                // and black stay.
                                if ((BrandWhiteIcons && pixelMin == pixelMax && pixelMin > 200) || 
                                    (pixelMax - pixelMin > 15 && pixelMax > 10))
                                {
                                    // Only color channels are written, so the alpha byte and thus
                                    // transparency is kept.
                                    pixel[0] = IconColor.Value.B;
                                    pixel[1] = IconColor.Value.G;
                                    pixel[2] = IconColor.Value.R;
                                }
                            }
                        }
                    }
                    catch { }
                    finally
                    {
                        if (bmpData != null)
                        {
                            bmp.UnlockBits(bmpData);
                        }
                    }
                }
            }

            return bmp;
        }

        /// <summary>
        /// Every action type other than the messenger one is always supported here.
        /// </summary>
        public static bool IsCameraScriptActionSupported(CameraScriptActionType type)
        {
            if (type == CameraScriptActionType.SendToMessenger && 
                string.IsNullOrWhiteSpace(TelegramBotName))
            {
                return false;
            }

            return true;
        }

        public static bool IsEnglishDefaultInterfaceLanguage()
        {
            // Decided purely from a fixed case-insensitive prefix of BrandName.
            return BrandName.StartsWith("Jalsarix", StringComparison.OrdinalIgnoreCase);
        }

        private static Color? ColorFromNodeSafe(XmlNode xmlNode)
        {
            if (xmlNode != null)
            {
                try
                {
                    // Separators ';' and ',' may be mixed and empty pieces are dropped, so
                    // "255,,0;0" gives three channels.
                    string[] channels = xmlNode.InnerText.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (channels.Length == 1)
                    {
                        // A single token is passed to Color.FromName, e.g. "SteelBlue"; no numeric
                        // parsing happens.
                        return Color.FromName(channels[0]);
                    }
                    if (channels.Length == 3)
                    {
                        // Three numbers are red, green and blue with full opacity.
                        return Color.FromArgb(int.Parse(channels[0].Trim()), int.Parse(channels[1].Trim()), int.Parse(channels[2].Trim()));
                    }
                    if (channels.Length == 4)
                    {
                        // Four numbers are alpha first, then red, green and blue, so "128;0;0;255"
                        // is half-transparent blue; a value outside 0-255 or a non-number throws
                        // and is caught, and null results, as it does for two or five or more
                        // tokens.
                        return Color.FromArgb(int.Parse(channels[0].Trim()), int.Parse(channels[1].Trim()), int.Parse(channels[2].Trim()), int.Parse(channels[3].Trim()));
                    }
                }
                catch { }
            }

            return null;
        }

        private static string StringFromNodeSafe(XmlNode xmlNode, string defaultValue)
        {
            // Whitespace-only text counts as missing, but a non-blank value is returned untrimmed.
            if (xmlNode != null && !string.IsNullOrWhiteSpace(xmlNode.InnerText))
            {
                return xmlNode.InnerText;
            }

            return defaultValue;
        }

        private static bool BoolFromNodeSafe(XmlNode xmlNode, bool defaultValue)
        {
            if (xmlNode != null && !string.IsNullOrWhiteSpace(xmlNode.InnerText))
            {
                // Matching is case-insensitive after trimming; text outside the two sets, such as
                // "on", yields the default.
                string val = xmlNode.InnerText.Trim().ToLowerInvariant();
                if (val.In("true", "yes", "1"))
                {
                    return true;
                }

                if (val.In("false", "no", "0"))
                {
                    return false;
                }
            }

            return defaultValue;
        }

        private static int IntFromNodeSafe(XmlNode xmlNode, int defaultValue)
        {
            int value;
            if (xmlNode != null && !string.IsNullOrWhiteSpace(xmlNode.InnerText))
            {
                // Non-numeric or out-of-range text, e.g. "99999999999", makes TryParse fail, and
                // the default is used.
                if (int.TryParse(xmlNode.InnerText.Trim(), out value))
                {
                    return value;
                }
            }

            return defaultValue;
        }

        private static byte[] ImageToBytes(Bitmap bitmap)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    bitmap.Save(ms, ImageFormat.Jpeg);
                    return ms.ToArray();
                }
            }
            catch { }

            return null;
        }

        private static byte[] DecryptBytes(byte[] inBuffer)
        {
            // The same bytes serve as both DES key and IV, and they must match how the brand file
            // was encrypted.
            byte[] key = Encoding.ASCII.GetBytes("CHANGEME");
            using (DESCryptoServiceProvider provider = new DESCryptoServiceProvider())
            {
                using (ICryptoTransform transform = provider.CreateDecryptor(key, key))
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                        {
                            cs.Write(inBuffer, 0, inBuffer.Length);
                            // FlushFinalBlock decrypts the last block and strips its padding;
                            // without it the tail of the plaintext would be missing, and a padding
                            // mismatch throws, which the constructor turns into the built-in
                            // brand.
                            cs.FlushFinalBlock();
                            byte[] buff = new byte[ms.Length];
                            ms.Position = 0;
                            // Rewinds ms before copying, since writing left its position at the
                            // end.
                            ms.Read(buff, 0, buff.Length);
                            return buff;
                        }
                    }
                }
            }
        }

        private static string[] GetVendorListFromString(string vendorsString)
        {
            // Entries are trimmed after splitting, so "A; B,,C" gives A, B, C, but a piece of only
            // spaces survives as an empty string.
            return vendorsString.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToArray();
        }

        /// <summary>
        /// Behaves like StringFromNodeSafe: blank text gives the default, and other text is
        /// returned untrimmed.
        /// </summary>
        private static string GetNodeValueOrDefault(XmlNode xmlNode, string defaultValue)
        {
            if (xmlNode != null && !string.IsNullOrWhiteSpace(xmlNode.InnerText))
            {
                return xmlNode.InnerText;
            }

            return defaultValue;
        }

        private static byte[] ReadBrandFileIfExists()
        {
            // Only the encrypted file name is looked for, in Kernel.Directory; its absence is not
            // an error.
            string encryptedFilePath = Path.Combine(Kernel.Directory, ENCRYPTED_CONFIG_NAME);
            if (File.Exists(encryptedFilePath))
            {
                return DecryptBytes(File.ReadAllBytes(encryptedFilePath));
            }

            return null;
        }
    }
}
