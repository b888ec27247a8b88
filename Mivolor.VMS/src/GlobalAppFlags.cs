/*
 * Loads a text file of "+Name" and "+Name=value" flags once and publishes each setting as a static
 * field for the rest of the program. The static constructor reads the whole file into one string
 * through LoadFlagsFileSafe. It then assigns every field in sequence, each through a typed
 * extractor that searches that string and falls back to a per-setting default when the flag is
 * missing or its lookup throws. Most integers then pass through LimitToRange with bounds chosen
 * per setting. Lines starting with "+DebugLog:" are parsed into LogSourceDesc rules held in
 * _logDescs, which IsLogEnabled and IsLogSourceEnabled consult whenever callers ask whether a log
 * source is on.
 */
#region Using directives

using System;
using System.IO;
using System.Linq;
using Mivolor;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;

#endregion

namespace Mivolor.VMS
{
	/// <summary>
	/// Every member is static and set from the static constructor, so touching any field or method
	/// triggers loading. The flags text is read once per application domain, which means a process
	/// running several domains reads it in each of them.
	/// </summary>
	public static class GlobalAppFlags
	{
		/// <summary>
		/// Holds the named integer values for RtspRTCPReportingType and RtspSimpleKeepAliveType,
		/// which are stored as plain int fields and compared against these constants.
		/// </summary>
		public static class Constants
		{
			/// <summary>
			/// These values must match the 0..2 bound applied to RtspRTCPReportingType in the
			/// static constructor.
			/// </summary>
			public const int RtspRTCPReportingType_Always = 0;
			public const int RtspRTCPReportingType_WhenReceivingSenderReports = 1;
			public const int RtspRTCPReportingType_Never = 2;

			/// <summary>
			/// These values must match the 0..4 bound applied to RtspSimpleKeepAliveType in the
			/// static constructor.
			/// </summary>
			public const int RtspSimpleKeepAliveType_Auto = 0;
			public const int RtspSimpleKeepAliveType_SuppressWhenReceivingReports = 1;
			public const int RtspSimpleKeepAliveType_Never = 2;
			public const int RtspSimpleKeepAliveType_ForceGetParameters = 3;
			public const int RtspSimpleKeepAliveType_ForceOptions = 4;
		}

		/// <summary>
		/// This holds one parsed "+DebugLog:" rule. The All* fields cache whether the corresponding
		/// part is "*".
		/// </summary>
		class LogSourceDesc
		{
			/// <summary>
			/// Compared whole against the caller's source, ignoring case; it was trimmed when the
			/// rule was parsed.
			/// </summary>
			public string Source;
			/// <summary>
			/// Searched for as a case-insensitive substring of the caller's subSource. It holds "*"
			/// when the rule omitted this part or left it blank.
			/// </summary>
			public string SubSource;
			/// <summary>
			/// Searched for inside the caller's subSubSource in the same way, and it also falls
			/// back to "*" under the same conditions.
			/// </summary>
			public string SubSubSource;
			public bool AllSources;
			/// <summary>
			/// When set, IsLogSourceEnabled lets any subSource through unless the caller passes
			/// strictSubsource.
			/// </summary>
			public bool AllSubSources;
			/// <summary>
			/// When set, the third level passes for any subSubSource, including null or blank ones,
			/// which no other rule admits.
			/// </summary>
			public bool AllSubSubSources;
		}

		/// <summary>
		/// Includes the colon, so "+DebugLogLevel=" lines and other "+DebugLog" spellings never
		/// become rules.
		/// </summary>
		private const string LOG_DESC_STARTER = "+DebugLog:";
		/// <summary>
		/// Wildcard text stored in any rule level that is missing or blank.
		/// </summary>
		private const string LOG_SOURCE_ALL = "*";

		/// <summary>
		/// This is filled only by the static constructor. An empty list means IsLogEnabled returns
		/// false.
		/// </summary>
		private static List<LogSourceDesc> _logDescs = new List<LogSourceDesc>();

		/// <summary>
		/// Assigned through LoadDebugLogLevel from "+DebugLogLevel=". It is independent of whether
		/// any "+DebugLog:" rule exists.
		/// </summary>
		public static readonly LogMessageType DebugLogLevel;
		public static readonly bool DebugToConsole;
		public static readonly bool ShowDebugFps;
		public static readonly bool AppDomainsForClientWindows;
		public static readonly bool AllowMultipleInstances;
		public static readonly bool DisableServerWatchDog;
		public static readonly bool DisableDBNetworkLocker;
		public static readonly bool EnableServerStackTraceLogging;
		public static readonly bool EnableReceiveTasks;
		public static readonly bool EnableHttpTasks;
		public static readonly bool EnableCSPETasks;
		public static readonly bool EnableAnalyticsTasks;
		public static readonly bool EnableRemoteReceiveTasks;
		public static readonly bool EnableAnalyticsWorkers;
		public static readonly bool EnableAnalyticsAsyncWorkers;
		/// <summary>
		/// Read from "+MaxAnalyticsWorkerCount", default 10, limited to 1..100.
		/// </summary>
		public static readonly int MaxAnalyticsWorkerCount;
		public static readonly bool EnableReceiveYield;
		public static readonly bool EnableLifeViewYield;
		public static readonly bool EnableAnalyticsYield;
		/// <summary>
		/// Default 40, limited to 0..500.
		/// </summary>
		public static readonly int MinServerTaskCount;
		/// <summary>
		/// This count and the next two default to 0, and each is limited to 0..1200.
		/// </summary>
		public static readonly int MaxReceiveTaskCount;
		public static readonly int MaxClientSendTaskCount;
		public static readonly int MaxAnalyticsTaskCount;
		public static readonly bool EnableNextMainReleaseFeatures;
		public static readonly bool UseLegacyWaveOutSoundPlayer;
		public static readonly bool SearchShowPrinterAlikeDefices;
		public static readonly bool IndexKeyFramesOnly;
		public static readonly bool RewriteAudioFramesTimeOnExport;
		/// <summary>
		/// Empty when "+PackageModuleMode=" does not appear. The FR and WNR mode strings behave the
		/// same way.
		/// </summary>
		public static readonly string PackageModuleMode;
		/// <summary>
		/// Default 30 seconds, limited to 1..600.
		/// </summary>
		public static readonly int FirebirdTransactionWaitTimeoutSec;
		public static readonly bool EnableVideoFileDriver;
		/// <summary>
		/// Default 5, limited to 1..30. JpegCameraEmulatorFPS shares these bounds with a default of
		/// 25.
		/// </summary>
		public static readonly int MicrophoneFPS;
		public static readonly int CameraTimeoutMs;
		public static readonly int JpegCameraEmulatorFPS;
		/// <summary>
		/// Default 7 and not range-limited. The H.265 counterpart reads its own flag with the same
		/// default.
		/// </summary>
		public static readonly int FFmpegH264ErrorRecognition;
		public static readonly int FFmpegH265ErrorRecognition;
		public static readonly string FaceLoggingDirectory;
		public static readonly string CarLoggingDirectory;
		public static readonly string PackageLoggingDirectory;
		public static readonly string CounterImageLoggingDirectory;
		public static readonly int HeatmapWriteStatisticsPeriodMin;
		/// <summary>
		/// Defaults to "ipc" when "+LPRModuleMode=" never occurs, unlike the other module-mode
		/// strings, which default to empty.
		/// </summary>
		public static readonly string LPRModuleMode;
		public static readonly int LPRMaxRealtimeEventCount;
		public static readonly bool LPRModuleDebug;
		/// <summary>
		/// Default 8, limited to 1..16. WNRThreadCount defaults to 4 within the same bounds.
		/// </summary>
		public static readonly int LPRThreadCount;
		public static readonly bool LPRModuleInternalLogging;
		/// <summary>
		/// Non-readonly fields like this one can be reassigned at runtime after loading, while
		/// readonly ones are fixed once the static constructor ends.
		/// </summary>
		public static int LPRDetectMode;
		/// <summary>
		/// Default 2 with no bounds, like WNRNumberGroupMaxDifChars.
		/// </summary>
		public static int LPRNumberGroupMaxDifChars;
		public static float LPRTreeLetterRegionPriorityFactor;
		/// <summary>
		/// Defaults to true, as does LPRNoLowReliability, so each needs an explicit false-like
		/// value to turn off.
		/// </summary>
		public static readonly bool LPRDisableLongestPlatesOnly;
		public static readonly bool LPRNoLowReliability;
		/// <summary>
		/// Default 5, limited to 1..100.
		/// </summary>
		public static readonly int LPRDirectionMinYDiff;
		public static readonly string LPRImageLoggingDirectory;
		public static readonly bool LPRCarEnableDetection;
		public static readonly bool LPRCarAllowScriptEvents;
		/// <summary>
		/// Default 15 seconds, limited to 5..300.
		/// </summary>
		public static readonly int LPRAnalyseAfterMotionSec;
		public static readonly string LPRCarLoggingDirectory;
		public static readonly bool LPRAllowAdvancedTCPMode;
		public static readonly bool LPRFixPlateRegionFromDBCard;
		public static readonly bool LPRFixPlateWithHashFromDBCard;
		/// <summary>
		/// Filled from repeatable "+LPRRegionFix:" lines through ExtractStringListValue.
		/// </summary>
		public static readonly string[] LPRRegionFixes;
		/// <summary>
		/// Default 0, limited to 0..100.
		/// </summary>
		public static readonly int LPRSimilarityFilterThreshold;
		public static readonly string FRModuleMode;
		public static readonly bool FRModuleDebug;
		/// <summary>
		/// Default 60000 ms, limited to 10000..600000.
		/// </summary>
		public static readonly int FRModuleSinkTimeoutMs;
		public static readonly bool FRModuleAllowChangeMatcherAlgorithm;
		public static readonly bool FRModuleUseSimpleTracker;
		/// <summary>
		/// Default 2, limited to 1..10. FRModuleMaxMatchFactorDiff defaults to 5 within 1..20.
		/// </summary>
		public static readonly int FRModuleMaxMatchCount;
		public static readonly int FRModuleMaxMatchFactorDiff;
		/// <summary>
		/// Default 800, limited to 320..5120. The NN and PPE result-frame widths use the same
		/// default and bounds.
		/// </summary>
		public static readonly int FRModuleMaxResultFrameWidth;
		/// <summary>
		/// Default 200, limited to 32..512.
		/// </summary>
		public static readonly int FRModuleResultFaceWidth;
		public static readonly bool FRModuleEncodeFrame;
		/// <summary>
		/// Default 250, limited to 10..10000.
		/// </summary>
		public static readonly int FRModuleMaxClientEventCount;
		public static readonly bool FRModuleVerificationFullDBMatch;
		/// <summary>
		/// Default 8011, limited to the valid TCP port range 1..65535.
		/// </summary>
		public static readonly int FRCameraServicePort;
		public static readonly bool FRCameraExtendedLogging;
		public static readonly bool FRAllowAdvancedTCPMode;
		/// <summary>
		/// Read with a name lacking "=", which ExtractStringValue appends before searching.
		/// </summary>
		public static readonly string FRDefaultGroupNames;
		public static readonly bool PosExtendedLogging;
		/// <summary>
		/// Default 30 seconds, limited to 1..65535.
		/// </summary>
		public static readonly int PosCacheTimeSec;
		public static readonly string WNRModuleMode;
		public static readonly bool WNRModuleDebug;
		public static readonly int WNRThreadCount;
		/// <summary>
		/// Default 1000 ms, limited to 0..10000. The next field defaults to 3000 within the same
		/// bounds.
		/// </summary>
		public static readonly int WNRIgnoreMarkerChangeTimeMs;
		public static readonly int WNRBestEmptyResultFrameTimeAfterWagonStartMs;
		/// <summary>
		/// Default 7000 ms, limited to 1000..60000.
		/// </summary>
		public static readonly int WNRResetWagonNumberTimeMs;
		public static readonly string WNRImageLoggingDirectory;
		public static readonly bool WNRLogNegativeImages;
		public static readonly bool WNRModuleInternalLogging;
		public static int WNRNumberGroupMaxDifChars;
		/// <summary>
		/// Default 4.0, bounded to 0.1..10 by the float parser rather than by LimitToRange.
		/// </summary>
		public static float WNRRecognizedCharPriorityFactor;
		public static readonly bool WNRDisableLongestPlatesOnly;
		public static readonly bool WNREnableSimpleFalseDetection;
		public static readonly bool FRModuleForceUseMTDetector;
		/// <summary>
		/// Has no explicit default, so an absent flag gives 0. It is limited to 0..1.
		/// </summary>
		public static readonly int FRModulePointsDetectorALG;
		public static readonly bool NNModuleDebug;
		public static readonly string NNLoggingDirectory;
		public static readonly string NNAdvancedObjectTypes;
		public static readonly int NNModuleMaxResultFrameWidth;
		public static readonly bool PPEModuleDebug;
		public static readonly bool PPEDetailsLogging;
		public static readonly bool PPEEventLogging;
		public static readonly int PPEModuleMaxResultFrameWidth;
		public static readonly string PPEModuleServerAddress;
		public static readonly string PPESubscriptionAddress;
		public static readonly bool PPECompressImages;
		/// <summary>
		/// Default 5 seconds and not range-limited.
		/// </summary>
		public static readonly int VADArchiveShiftSec;
		public static readonly bool FaceSuppressMotionFilter;
		public static readonly bool UseLegacyRecordIndexing;
		public static readonly bool UseDiskKeeperRemoveAlgorithm;
		public static readonly int DiskWriterEmulateCount;
		/// <summary>
		/// Defaults are 1.0 here and 1.1 and 1.7 for the next two fields, all bounded to 0.1..10.
		/// </summary>
		public static float HttpDefaultViewSizeScaleFactor;
		public static float HttpIOSViewSizeScaleFactor;
		public static float HttpAndroidViewSizeScaleFactor;
		public static bool HttpTranscodeParallelDecoding;
		public static bool HttpTranscodePartialDecoding;
		public static bool HttpArchiveParallelDecoding;
		/// <summary>
		/// Default 30 seconds, limited to 2..300. The MP4 file lifetime shares these bounds with a
		/// default of 10.
		/// </summary>
		public static int HttpMpegTSFileLifeTimeSec;
		public static int HttpMpegTSMaxPlaylistChunks;
		/// <summary>
		/// Default 2000 ms, limited to 500..30000, the same as HttpArchiveMP4ChunkLengthMs.
		/// </summary>
		public static int HttpMpegTSChunkLengthMs;
		public static bool HttpMpegTSForceAACTranscoding;
		public static int HttpArchiveMP4FileLifeTimeSec;
		public static int HttpArchiveMP4MaxReadyChunks;
		public static int HttpArchiveMP4ChunkLengthMs;
		/// <summary>
		/// Default 200 ms, limited to 50..30000.
		/// </summary>
		public static int HttpAACChunkLengthMs;
		public static bool HttpForceAACTranscoding;
		/// <summary>
		/// Default 1460 bytes, limited to 100..1500.
		/// </summary>
		public static int MaximumTransferUnitSize;
		/// <summary>
		/// Default 10 frames, limited to 1..100. ArchiveCacheSecondCount defaults to 5 within
		/// 1..20.
		/// </summary>
		public static int ArchiveCacheFrameCount;
		public static int ArchiveCacheSecondCount;
		/// <summary>
		/// Default 1000, limited to 1..50000.
		/// </summary>
		public static int ArchiveMaxContainersPerFolder;
		/// <summary>
		/// Default 250 MB, limited to 1..2000.
		/// </summary>
		public static int ArchiveDBFileMaxSizeMb;
		public static bool ArchiveRestrictFirebird3;
		/// <summary>
		/// Default 700, limited to 100..2000.
		/// </summary>
		public static int ArchiveMaxCameraQueueCount;
		/// <summary>
		/// Default 0, limited to 0..250.
		/// </summary>
		public static int ArchiveOverridedContainerSizeMb;
		/// <summary>
		/// Default 32 KB, limited to 1..2048.
		/// </summary>
		public static int ArchiveIndexFilePageSizeKb;
		/// <summary>
		/// Default 5000 ms, limited to 0..600000.
		/// </summary>
		public static int ArchiveContainerFlushPeriodMs;
		public static int ArchiveParallelLoadDiskCount;
		/// <summary>
		/// Default 0, limited to 0..20.
		/// </summary>
		public static int ArchiveDiskWriterCount;
		/// <summary>
		/// Default 10000, limited to 10..100000.
		/// </summary>
		public static int ArchiveEventSearchMaxCount;
		/// <summary>
		/// Default 5 percent, limited to 0..100.
		/// </summary>
		public static int ArchiveObjectSearchMinCommonAreaPercent;
		/// <summary>
		/// Default 30000 ms, limited to 1000..600000. CSPEClientTimeoutMs has the same default but
		/// allows up to 1200000.
		/// </summary>
		public static int ClientTimeoutMs;
		public static bool DisableCSPE;
		public static int CSPEClientTimeoutMs;
		public static bool CSPEArchiveSkipTEST;
		/// <summary>
		/// Defaults are 1000, 2000 and 3000 ms for low, medium and high. Each is limited to
		/// 100..60000 on its own, so their relative order comes only from the file.
		/// </summary>
		public static int CSPEArchiveNormalSpeedCacheLowMS;
		public static int CSPEArchiveNormalSpeedCacheMediumMS;
		public static int CSPEArchiveNormalSpeedCacheHighMS;
		public static float CSPEArchiveFastCachingFactor;
		/// <summary>
		/// Defaults to true, unlike most CSPE switches here.
		/// </summary>
		public static bool CSPELifeViewDontAlignFrames;
		/// <summary>
		/// No explicit default, so it is 0 when absent. It is limited to 0..60.
		/// </summary>
		public static int CSPELifeViewStatsPeriodSec;
		/// <summary>
		/// Default 2000 ms, limited to 1000..30000. The send-process time that follows defaults to
		/// 900 within 100..1000.
		/// </summary>
		public static int CSPELifeViewControlDelayMs;
		public static int CSPELifeViewControlSendProcessMs;
		/// <summary>
		/// Default 0, limited to 0..2. CSPELifeViewLimitFps also defaults to 0, within 0..60.
		/// </summary>
		public static int CSPELifeViewControlAlgorithm;
		public static int CSPELifeViewLimitFps;
		public static bool CSPEAllowVideoUpdateRequests;
		public static bool CSPELifeViewUseCaching;
		public static readonly string DirectShowAudioEncoder;
		/// <summary>
		/// Default 96000, limited to 8000..320000.
		/// </summary>
		public static readonly int DirectShowAACEncoderBitrate;
		public static readonly bool ClientSideViewProfileStorage;
		public static string ClientCoercedDemoSession;
		public static bool ClientShowTimeInToolbar;
		public static bool InteropBitmapGCCollect;
		/// <summary>
		/// Holds one of the RtspSimpleKeepAliveType_* constants, 0 to 4.
		/// </summary>
		public static int RtspSimpleKeepAliveType;
		/// <summary>
		/// Holds one of the RtspRTCPReportingType_* constants, 0 to 2.
		/// </summary>
		public static int RtspRTCPReportingType;
		public static bool RtspClientConsoleLogging;
		public static bool RtspDisableFrameAligner;
		public static bool RtspOldFrameAligner;
		/// <summary>
		/// Default 200, limited to 100..2000.
		/// </summary>
		public static int RtspAlignerDeviation;
		public static bool RtspUseSingleAligner;
		public static bool RtspAudioWithVideoByDefault;
		public static bool RtspUseAsyncMethods;
		public static bool RtspAsyncUseNoWait;
		public static bool RtspSyncCheckDataAvailable;
		/// <summary>
		/// Default true, like RtspSyncCheckDataAvailable above it.
		/// </summary>
		public static bool RtspAsyncCheckDataAvailable;
		public static readonly bool RtspUseBufferV2;
		/// <summary>
		/// Default true, so protocol switching stays allowed unless the file sets it off.
		/// </summary>
		public static readonly bool RtspAllowProtocolAutoSwitch;
		public static readonly bool RtspH264PayloadParserV4;
		public static bool EnableServerGCMonitor;
		public static bool UseLifeViewPaintCoordinator;
		public static int LifeViewPaintCoordinatorWaitAfterCount;
		public static bool DisableReusableStorage;
		public static bool EnableRefFrameMonitor;
		public static bool UseDitExecuteInUrlCameraSettings;
		/// <summary>
		/// Never blank after loading, because LoadAutoExportDefaultDirectory substitutes a
		/// temp-based folder.
		/// </summary>
		public static string ArchiveAutoExportDefaultDirectory;
		/// <summary>
		/// Resolved by LoadHttpTempDirectory, which also creates a configured folder.
		/// </summary>
		public static string HttpTempDirectory;
		public static bool ArchiveDisableParallelDecoding;
		/// <summary>
		/// The initializer is overwritten in the static constructor with the same 11033 default
		/// whenever the flag is absent.
		/// </summary>
		public static int HuaweiSdkWrapperPort = 11033;
		public static readonly bool HuaweiSdkWrapperDebug;
		/// <summary>
		/// Default 0 with bounds 0..10000, passed positionally. The next field defaults to 0.1
		/// within the same bounds.
		/// </summary>
		public static readonly float OnvifDefaultPtzSpeed;
		public static readonly float OnvifDefaultPtzTranslation;
		/// <summary>
		/// Default 0 ms, limited to 0..10000.
		/// </summary>
		public static readonly int OnvifForceRelativeStopMs;
		public static readonly bool OnvifMonoErrorControl;
		/// <summary>
		/// Default 1.0, bounded to 0.01..10.
		/// </summary>
		public static readonly float PtzWaitBeforeStopFactor;
		public static readonly bool DisableDirectX;
		public static readonly bool UseThreadRendering;
		/// <summary>
		/// The first three Block flags default to false, and the two remoting ones default to true.
		/// </summary>
		public static readonly bool BlockArchive;
		public static readonly bool BlockUsers;
		public static readonly bool BlockAnalytics;
		public static readonly bool BlockRemotingLifeView;
		public static readonly bool BlockRemotingArchive;
		/// <summary>
		/// Default true. The skip count that follows defaults to 4 within 0..100.
		/// </summary>
		public static readonly bool AnalyticsRealtimeDecode;
		public static readonly int AnalyticsRealtimeDecodeSkipErrorCount;
		/// <summary>
		/// Default 1000 ms; NeuralNetworksExpireTimeMs defaults to 3000 ms. Both are limited to
		/// 100..60000.
		/// </summary>
		public static readonly int DetectionExpireTimeMs;
		public static readonly int NeuralNetworksExpireTimeMs;
		/// <summary>
		/// Default true.
		/// </summary>
		public static readonly bool ActiveDirectoryForceKerberos;
		public static readonly bool InteractiveDomeUseOldAlgorithm;
		/// <summary>
		/// Default 500 ms, limited to 0..30000.
		/// </summary>
		public static readonly int InteractiveDomeMinTimeBetweenNavigationMs;
		public static readonly bool UseSeparateTaskForCameraSubscribers;
		/// <summary>
		/// Default 0, limited to 0..500.
		/// </summary>
		public static readonly int MaxParallelOpenVideoCallCount;
		/// <summary>
		/// Default 100, limited to 0..10000.
		/// </summary>
		public static readonly int MaxConfigBackupCountPerDisk;
		public static readonly bool VBCEmulateData;
		public static readonly bool VBCModuleExtendedLogging;
		/// <summary>
		/// Default 100, limited to 1..100.
		/// </summary>
		public static readonly int JpegExportQuality;
		public static readonly bool ForceAnalyticsSleep;
		/// <summary>
		/// Default 50, limited to 10..100.
		/// </summary>
		public static readonly int FrameSkipperSmallCacheSize;
		public static readonly bool UsePreRecordBufferV2;
		public static readonly string VioletControlColorValues;
		/// <summary>
		/// Default 50, limited to 10..100. The check period defaults to 60 seconds within 1..60000.
		/// </summary>
		public static readonly int VioletControlAlarmPercent;
		public static readonly int VioletControlCheckPeriodSec;
		/// <summary>
		/// Default 20, limited to 1..1000.
		/// </summary>
		public static readonly int TwoWayAudioDriverCacheSize;
		public static readonly bool AddUserNameWhenExportingFromMobile;
		/// <summary>
		/// Null unless "+PPEInactiveZoneColor=" is present and its value converts to a Color.
		/// </summary>
		public static readonly Color? PPEInactiveZoneColor;
		/// <summary>
		/// The relay server TelegramAPI reaches the Telegram bot through.
		/// </summary>
		public static readonly string TelegramRelayAddress;

		/// <summary>
		/// This runs once, on first access to the class. Each extractor swallows its own failures,
		/// so a malformed entry only costs that one value its default.
		/// </summary>
		static GlobalAppFlags()
		{
			// Every extractor below searches this one string, so the file is read once, before any
			// field is assigned. Later changes to the file on disk are not seen.
			var flagsFileText = LoadFlagsFileSafe();
			// Two spellings are accepted, and either being on enables console output.
			DebugToConsole = ExtractBoolValue(flagsFileText, "+DebugToConsole") || ExtractBoolValue(flagsFileText, "+Debug2Console");
			DebugLogLevel = LoadDebugLogLevel(flagsFileText);
			// Appends to _logDescs without clearing it, which holds together only because the
			// static constructor runs once.
			LoadDebugLogSources(flagsFileText);
			// Any of the three names turns this on.
			ShowDebugFps = ExtractBoolValue(flagsFileText, "+ShowDebugFps") || ExtractBoolValue(flagsFileText, "+ShowDebugPaintFps") || ExtractBoolValue(flagsFileText, "+ShowPaintFps");
			// This is on by default except in Linux builds, where the flag must be set to enable
			// it.
			AppDomainsForClientWindows = ExtractBoolValue(flagsFileText, "+AppDomainsForClientWindows", defaultValue: !PlatformHelper.IsCompiledForLinux);
			AllowMultipleInstances = ExtractBoolValue(flagsFileText, "+AllowMultipleInstances");
			DisableServerWatchDog = ExtractBoolValue(flagsFileText, "+DisableServerWatchDog");
			DisableDBNetworkLocker = ExtractBoolValue(flagsFileText, "+DisableDBNetworkLocker");
			EnableServerStackTraceLogging = ExtractBoolValue(flagsFileText, "+EnableServerStackTraceLogging");
			// These five task switches default to true. Absent means on, and only a false-like
			// value such as "+EnableReceiveTasks=0" turns one off.
			EnableReceiveTasks = ExtractBoolValue(flagsFileText, "+EnableReceiveTasks", defaultValue: true);
			EnableHttpTasks = ExtractBoolValue(flagsFileText, "+EnableHttpTasks", defaultValue: true);
			EnableCSPETasks = ExtractBoolValue(flagsFileText, "+EnableCSPETasks", defaultValue: true);
			EnableAnalyticsTasks = ExtractBoolValue(flagsFileText, "+EnableAnalyticsTasks", defaultValue: true);
			EnableRemoteReceiveTasks = ExtractBoolValue(flagsFileText, "+EnableRemoteReceiveTasks", defaultValue: true);
			EnableAnalyticsWorkers = ExtractBoolValue(flagsFileText, "+EnableAnalyticsWorkers");
			EnableAnalyticsAsyncWorkers = ExtractBoolValue(flagsFileText, "+EnableAnalyticsAsyncWorkers");
			// Example: "+MaxAnalyticsWorkerCount=25" reads 25, which passes the range. With the
			// flag absent, 10 is used and also goes through LimitToRange.
			MaxAnalyticsWorkerCount = ExtractIntValue(flagsFileText, "+MaxAnalyticsWorkerCount", 10).LimitToRange(1, 100);
			EnableReceiveYield = ExtractBoolValue(flagsFileText, "+EnableReceiveYield");
			EnableLifeViewYield = ExtractBoolValue(flagsFileText, "+EnableLifeViewYield");
			EnableAnalyticsYield = ExtractBoolValue(flagsFileText, "+EnableAnalyticsYield");
			MinServerTaskCount = ExtractIntValue(flagsFileText, "+MinServerTaskCount", 40).LimitToRange(0, 500);
			MaxReceiveTaskCount = ExtractIntValue(flagsFileText, "+MaxReceiveTaskCount", 0).LimitToRange(0, 1200);
			MaxClientSendTaskCount = ExtractIntValue(flagsFileText, "+MaxClientSendTaskCount", 0).LimitToRange(0, 1200);
			MaxAnalyticsTaskCount = ExtractIntValue(flagsFileText, "+MaxAnalyticsTaskCount", 0).LimitToRange(0, 1200);
			EnableNextMainReleaseFeatures = ExtractBoolValue(flagsFileText, "+EnableNextMainReleaseFeatures");
			UseLegacyWaveOutSoundPlayer = ExtractBoolValue(flagsFileText, "+UseLegacyWaveOutSoundPlayer");
			SearchShowPrinterAlikeDefices = ExtractBoolValue(flagsFileText, "+SearchShowPrinterAlikeDefices");
			IndexKeyFramesOnly = ExtractBoolValue(flagsFileText, "+IndexKeyFramesOnly");
			RewriteAudioFramesTimeOnExport = ExtractBoolValue(flagsFileText, "+RewriteAudioFramesTimeOnExport");
			PackageModuleMode = ExtractStringValue(flagsFileText, "+PackageModuleMode=");
			FirebirdTransactionWaitTimeoutSec = ExtractIntValue(flagsFileText, "+FirebirdTransactionWaitTimeoutSec", 30).LimitToRange(1, 600);
			FRModuleMode = ExtractStringValue(flagsFileText, "+FRModuleMode=");
			FRModuleDebug = ExtractBoolValue(flagsFileText, "+FRModuleDebug");
			FRModuleSinkTimeoutMs = ExtractIntValue(flagsFileText, "+FRModuleSinkTimeoutMs", 60000).LimitToRange(10000, 600000);
			FRModuleAllowChangeMatcherAlgorithm = ExtractBoolValue(flagsFileText, "+FRModuleAllowChangeMatcherAlgorithm");
			FRModuleForceUseMTDetector = ExtractBoolValue(flagsFileText, "+FRModuleForceUseMTDetector");
			// Called without a default, so the int extractor's own default of 0 applies when the
			// flag is absent.
			FRModulePointsDetectorALG = ExtractIntValue(flagsFileText, "+FRModulePointsDetectorALG=").LimitToRange(0, 1);
			FRModuleUseSimpleTracker = ExtractBoolValue(flagsFileText, "+FRModuleUseSimpleTracker");
			// Names with a trailing "=" and names without it are interchangeable for
			// ExtractIntValue, which appends the sign when it is missing.
			FRModuleMaxMatchCount = ExtractIntValue(flagsFileText, "+FRModuleMaxMatchCount=", 2).LimitToRange(1, 10);
			FRModuleMaxMatchFactorDiff = ExtractIntValue(flagsFileText, "+FRModuleMaxMatchFactorDiff=", 5).LimitToRange(1, 20);
			FRModuleMaxResultFrameWidth = ExtractIntValue(flagsFileText, "+FRModuleMaxResultFrameWidth=", 800).LimitToRange(320, 5120);
			FRModuleResultFaceWidth = ExtractIntValue(flagsFileText, "+FRModuleResultFaceWidth=", 200).LimitToRange(32, 512);
			FRModuleMaxClientEventCount = ExtractIntValue(flagsFileText, "+FRModuleMaxClientEventCount=", 250).LimitToRange(10, 10_000);
			FRModuleVerificationFullDBMatch = ExtractBoolValue(flagsFileText, "+FRModuleVerificationFullDBMatch");
			FRCameraServicePort = ExtractIntValue(flagsFileText, "+FRCameraServicePort=", 8011).LimitToRange(1, 65535);
			FRCameraExtendedLogging = ExtractBoolValue(flagsFileText, "+FRCameraExtendedLogging");
			// Default true, like LPRAllowAdvancedTCPMode and unlike the other FR booleans.
			FRAllowAdvancedTCPMode = ExtractBoolValue(flagsFileText, "+FRAllowAdvancedTCPMode", defaultValue: true);
			// Passed without "=", so ExtractStringValue appends it. A bare "+FRDefaultGroupNames"
			// line with no "=" leaves the empty default.
			FRDefaultGroupNames = ExtractStringValue(flagsFileText, "+FRDefaultGroupNames");
			PosExtendedLogging = ExtractBoolValue(flagsFileText, "+PosExtendedLogging");
			PosCacheTimeSec = ExtractIntValue(flagsFileText, "+PosCacheTimeSec=", 30).LimitToRange(1, 65535);
			WNRModuleMode = ExtractStringValue(flagsFileText, "+WNRModuleMode=");
			WNRModuleDebug = ExtractBoolValue(flagsFileText, "+WNRModuleDebug");
			WNRThreadCount = ExtractIntValue(flagsFileText, "+WNRThreadCount=", 4).LimitToRange(1, 16);
			WNRModuleInternalLogging = ExtractBoolValue(flagsFileText, "+WNRModuleInternalLogging");
			WNRImageLoggingDirectory = ExtractStringValue(flagsFileText, "+WNRImageLoggingDirectory=");
			WNRLogNegativeImages = ExtractBoolValue(flagsFileText, "+WNRLogNegativeImages");
			WNRIgnoreMarkerChangeTimeMs = ExtractIntValue(flagsFileText, "+WNRIgnoreMarkerChangeTimeMs=", 1000).LimitToRange(0, 10_000);
			WNRBestEmptyResultFrameTimeAfterWagonStartMs = ExtractIntValue(flagsFileText, "+WNRBestEmptyResultFrameTimeAfterWagonStartMs=", 3000).LimitToRange(0, 10_000);
			WNRResetWagonNumberTimeMs = ExtractIntValue(flagsFileText, "+WNRResetWagonNumberTimeMs=", 7000).LimitToRange(1_000, 60_000);
			// This is not range-limited, so the file's value is used directly.
			WNRNumberGroupMaxDifChars = ExtractIntValue(flagsFileText, "+WNRNumberGroupMaxDifChars=", 2);
			// The float extractor receives the bounds itself instead of chaining LimitToRange.
			WNRRecognizedCharPriorityFactor = ExtractFloatValue(flagsFileText, "+WNRRecognizedCharPriorityFactor=", 4.0f, min: 0.1f, max: 10.0f);
			WNRDisableLongestPlatesOnly = ExtractBoolValue(flagsFileText, "+WNRDisableLongestPlatesOnly");
			WNREnableSimpleFalseDetection = ExtractBoolValue(flagsFileText, "+WNREnableSimpleFalseDetection");
			NNModuleDebug = ExtractBoolValue(flagsFileText, "+NNModuleDebug");
			NNLoggingDirectory = ExtractStringValue(flagsFileText, "+NNLoggingDirectory=");
			NNAdvancedObjectTypes = ExtractStringValue(flagsFileText, "+NNAdvancedObjectTypes=");
			NNModuleMaxResultFrameWidth = ExtractIntValue(flagsFileText, "+NNModuleMaxResultFrameWidth=", 800).LimitToRange(320, 5120);
			PPEModuleDebug = ExtractBoolValue(flagsFileText, "+PPEModuleDebug");
			PPEDetailsLogging = ExtractBoolValue(flagsFileText, "+PPEDetailsLogging");
			PPEEventLogging = ExtractBoolValue(flagsFileText, "+PPEEventLogging");
			PPEModuleMaxResultFrameWidth = ExtractIntValue(flagsFileText, "+PPEModuleMaxResultFrameWidth=", 800).LimitToRange(320, 5120);
			PPEModuleServerAddress = ExtractStringValue(flagsFileText, "+PPEModuleServerAddress=");
			PPESubscriptionAddress = ExtractStringValue(flagsFileText, "+PPESubscriptionAddress=");
			PPECompressImages = ExtractBoolValue(flagsFileText, "+PPECompressImages");
			EnableVideoFileDriver = ExtractBoolValue(flagsFileText, "+EnableVideoFileDriver");
			MicrophoneFPS = ExtractIntValue(flagsFileText, "+MicrophoneFPS=", 5).LimitToRange(1, 30);
			// This is not range-limited, so the file's value is used directly.
			CameraTimeoutMs = ExtractIntValue(flagsFileText, "+CameraTimeoutMs=", 15000);
			JpegCameraEmulatorFPS = ExtractIntValue(flagsFileText, "+JpegCameraEmulatorFPS=", 25).LimitToRange(1, 30);
			FFmpegH264ErrorRecognition = ExtractIntValue(flagsFileText, "+FFmpegH264ErrorRecognition=", 7);
			FFmpegH265ErrorRecognition = ExtractIntValue(flagsFileText, "+FFmpegH265ErrorRecognition=", 7);
			FaceLoggingDirectory = ExtractStringValue(flagsFileText, "+FaceLoggingDirectory=");
			FaceSuppressMotionFilter = ExtractBoolValue(flagsFileText, "+FaceSuppressMotionFilter");
			CarLoggingDirectory = ExtractStringValue(flagsFileText, "+CarLoggingDirectory=");
			CounterImageLoggingDirectory = ExtractStringValue(flagsFileText, "+CounterImageLoggingDirectory=");
			PackageLoggingDirectory = ExtractStringValue(flagsFileText, "+PackageLoggingDirectory=");
			HeatmapWriteStatisticsPeriodMin = ExtractIntValue(flagsFileText, "+HeatmapWriteStatisticsPeriodMin=", 5).LimitToRange(1, 10);
			LPRModuleMode = ExtractStringValue(flagsFileText, "+LPRModuleMode=", "ipc");
			LPRMaxRealtimeEventCount = ExtractIntValue(flagsFileText, "+LPRMaxRealtimeEventCount=", 50).LimitToRange(10, 10_000);
			LPRModuleDebug = ExtractBoolValue(flagsFileText, "+LPRModuleDebug");
			LPRThreadCount = ExtractIntValue(flagsFileText, "+LPRThreadCount=", 8).LimitToRange(1, 16);
			LPRModuleInternalLogging = ExtractBoolValue(flagsFileText, "+LPRModuleInternalLogging");
			LPRDetectMode = ExtractIntValue(flagsFileText, "+LPRDetectMode=", 6).LimitToRange(1, 15);
			LPRNumberGroupMaxDifChars = ExtractIntValue(flagsFileText, "+LPRNumberGroupMaxDifChars=", 2);
			// The "Three" spelling is read first and wins. The older "Tree" spelling only supplies
			// the default for it. Both are bounded to 0.1..10, so with neither present the result
			// is 1.2.
			LPRTreeLetterRegionPriorityFactor = ExtractFloatValue(flagsFileText, "+LPRThreeLetterRegionPriorityFactor=", ExtractFloatValue(flagsFileText, "+LPRTreeLetterRegionPriorityFactor=", 1.2f, min: 0.1f, max: 10.0f), min: 0.1f, max: 10.0f);
			// Named arguments put defaultValue ahead of flagName. The call is equivalent to
			// passing the name second and true third.
			LPRDisableLongestPlatesOnly = ExtractBoolValue(flagsFileText, defaultValue: true, flagName: "+LPRDisableLongestPlatesOnly");
			LPRNoLowReliability = ExtractBoolValue(flagsFileText, defaultValue: true, flagName: "+LPRNoLowReliability");
			LPRDirectionMinYDiff = ExtractIntValue(flagsFileText, "+LPRDirectionMinYDiff=", 5).LimitToRange(1, 100);
			LPRImageLoggingDirectory = ExtractStringValue(flagsFileText, "+LPRImageLoggingDirectory=");
			LPRCarEnableDetection = ExtractBoolValue(flagsFileText, "+LPRCarEnableDetection");
			LPRCarAllowScriptEvents = ExtractBoolValue(flagsFileText, "+LPRCarAllowScriptEvents");
			// The flag name lacks "=" and is handled the same way after the sign is appended.
			LPRAnalyseAfterMotionSec = ExtractIntValue(flagsFileText, "+LPRAnalyseAfterMotionSec", 15).LimitToRange(5, 300);
			LPRCarLoggingDirectory = ExtractStringValue(flagsFileText, "+LPRCarLoggingDirectory=");
			LPRAllowAdvancedTCPMode = ExtractBoolValue(flagsFileText, "+LPRAllowAdvancedTCPMode", defaultValue: true);
			LPRFixPlateRegionFromDBCard = ExtractBoolValue(flagsFileText, "+LPRFixPlateRegionFromDBCard");
			LPRFixPlateWithHashFromDBCard = ExtractBoolValue(flagsFileText, "+LPRFixPlateWithHashFromDBCard");
			// Uses ":" rather than "=" and may occur on several lines, each adding one element.
			LPRRegionFixes = ExtractStringListValue(flagsFileText, "+LPRRegionFix");
			LPRSimilarityFilterThreshold = ExtractIntValue(flagsFileText, "+LPRSimilarityFilterThreshold", 0).LimitToRange(0, 100);
			VADArchiveShiftSec = ExtractIntValue(flagsFileText, "+VADArchiveShiftSec=", 5);
			UseLegacyRecordIndexing = ExtractBoolValue(flagsFileText, "+UseLegacyRecordIndexing");
			UseDiskKeeperRemoveAlgorithm = ExtractBoolValue(flagsFileText, "+UseDiskKeeperRemoveAlgorithm");
			// A value of -1 is the default when the flag is absent.
			DiskWriterEmulateCount = ExtractIntValue(flagsFileText, "+DiskWriterEmulateCount=", defaultValue: -1);
			ClientSideViewProfileStorage = ExtractBoolValue(flagsFileText, "+ClientSideViewProfileStorage");
			HttpDefaultViewSizeScaleFactor = ExtractFloatValue(flagsFileText, "+HttpDefaultViewSizeScaleFactor=", 1f, min: 0.1f, max: 10.0f);
			HttpIOSViewSizeScaleFactor = ExtractFloatValue(flagsFileText, "+HttpIOSViewSizeScaleFactor=", 1.1f, min: 0.1f, max: 10.0f);
			HttpAndroidViewSizeScaleFactor = ExtractFloatValue(flagsFileText, "+HttpAndroidViewSizeScaleFactor=", 1.7f, min: 0.1f, max: 10.0f);
			MaximumTransferUnitSize = ExtractIntValue(flagsFileText, "+MaximumTransferUnitSize=", 1460).LimitToRange(100, 1500);
			HttpTranscodeParallelDecoding = ExtractBoolValue(flagsFileText, "+HttpTranscodeParallelDecoding");
			HttpTranscodePartialDecoding = ExtractBoolValue(flagsFileText, "+HttpTranscodePartialDecoding");
			HttpArchiveParallelDecoding = ExtractBoolValue(flagsFileText, "+HttpArchiveParallelDecoding");
			HttpMpegTSFileLifeTimeSec = ExtractIntValue(flagsFileText, "+HttpMpegTSFileLifeTimeSec=", 30).LimitToRange(2, 300);
			HttpMpegTSMaxPlaylistChunks = ExtractIntValue(flagsFileText, "+HttpMpegTSMaxPlaylistChunks=", 10).LimitToRange(1, 30);
			HttpMpegTSChunkLengthMs = ExtractIntValue(flagsFileText, "+HttpMpegTSChunkLengthMs=", 2000).LimitToRange(500, 30_000);
			HttpMpegTSForceAACTranscoding = ExtractBoolValue(flagsFileText, "+HttpMpegTSForceAACTranscoding");
			HttpArchiveMP4FileLifeTimeSec = ExtractIntValue(flagsFileText, "+HttpArchiveMP4FileLifeTimeSec=", 10).LimitToRange(2, 300);
			HttpArchiveMP4MaxReadyChunks = ExtractIntValue(flagsFileText, "+HttpArchiveMP4MaxReadyChunks=", 2).LimitToRange(1, 30);
			HttpArchiveMP4ChunkLengthMs = ExtractIntValue(flagsFileText, "+HttpArchiveMP4ChunkLengthMs=", 2000).LimitToRange(500, 30_000);
			HttpAACChunkLengthMs = ExtractIntValue(flagsFileText, "+HttpAACChunkLengthMs=", 200).LimitToRange(50, 30_000);
			HttpForceAACTranscoding = ExtractBoolValue(flagsFileText, "+HttpForceAACTranscoding");
			ArchiveCacheFrameCount = ExtractIntValue(flagsFileText, "+ArchiveCacheFrameCount=", 10).LimitToRange(1, 100);
			ArchiveCacheSecondCount = ExtractIntValue(flagsFileText, "+ArchiveCacheSecondCount=", 5).LimitToRange(1, 20);
			ArchiveMaxContainersPerFolder = ExtractIntValue(flagsFileText, "+ArchiveMaxContainersPerFolder=", 1000).LimitToRange(1, 50_000);
			ArchiveDBFileMaxSizeMb = ExtractIntValue(flagsFileText, "+ArchiveDBFileMaxSizeMb=", 250).LimitToRange(1, 2000);
			ArchiveMaxCameraQueueCount = ExtractIntValue(flagsFileText, "+ArchiveMaxCameraQueueCount=", 700).LimitToRange(100, 2000);
			ArchiveOverridedContainerSizeMb = ExtractIntValue(flagsFileText, "+ArchiveOverridedContainerSizeMb=", 0).LimitToRange(0, 250);
			ArchiveIndexFilePageSizeKb = ExtractIntValue(flagsFileText, "+ArchiveIndexFilePageSizeKb=", 32).LimitToRange(1, 2048);
			ArchiveRestrictFirebird3 = ExtractBoolValue(flagsFileText, "+ArchiveRestrictFirebird3");
			// Names without "=" here and on the next lines read the same entries as their "="
			// forms.
			ArchiveContainerFlushPeriodMs = ExtractIntValue(flagsFileText, "+ArchiveContainerFlushPeriodMs", 5000).LimitToRange(0, 600_000);
			// The lower bound equals the default, so values below 2 are not accepted.
			ArchiveParallelLoadDiskCount = ExtractIntValue(flagsFileText, "+ArchiveParallelLoadDiskCount", 2).LimitToRange(2, 10);
			ArchiveDiskWriterCount = ExtractIntValue(flagsFileText, "+ArchiveDiskWriterCount", 0).LimitToRange(0, 20);
			ArchiveEventSearchMaxCount = ExtractIntValue(flagsFileText, "+ArchiveEventSearchMaxCount", 10_000).LimitToRange(10, 100_000);
			ArchiveObjectSearchMinCommonAreaPercent = ExtractIntValue(flagsFileText, "+ArchiveObjectSearchMinCommonAreaPercent", 5).LimitToRange(0, 100);
			DirectShowAudioEncoder = ExtractStringValue(flagsFileText, "+DirectShowAudioEncoder=");
			DirectShowAACEncoderBitrate = ExtractIntValue(flagsFileText, "+DirectShowAACEncoderBitrate=", 96_000).LimitToRange(8_000, 320_000);
			ClientTimeoutMs = ExtractIntValue(flagsFileText, "+ClientTimeoutMs=", 30_000).LimitToRange(1_000, 600_000);
			DisableCSPE = ExtractBoolValue(flagsFileText, "+DisableCSPE");
			CSPEClientTimeoutMs = ExtractIntValue(flagsFileText, "+CSPEClientTimeoutMs=", 30_000).LimitToRange(1_000, 1_200_000);
			CSPEArchiveSkipTEST = ExtractBoolValue(flagsFileText, "+CSPEArchiveSkipTEST");
			CSPEArchiveNormalSpeedCacheLowMS = ExtractIntValue(flagsFileText, "+CSPEArchiveNormalSpeedCacheLowMS=", 1_000).LimitToRange(100, 60_000);
			CSPEArchiveNormalSpeedCacheMediumMS = ExtractIntValue(flagsFileText, "+CSPEArchiveNormalSpeedCacheMediumMS=", 2_000).LimitToRange(100, 60_000);
			CSPEArchiveNormalSpeedCacheHighMS = ExtractIntValue(flagsFileText, "+CSPEArchiveNormalSpeedCacheHighMS=", 3_000).LimitToRange(100, 60_000);
			// The minimum is 1, so this factor never shrinks the cache.
			CSPEArchiveFastCachingFactor = ExtractFloatValue(flagsFileText, "+CSPEArchiveFastCachingFactor=", 1f, min: 1f, max: 5f);
			CSPELifeViewDontAlignFrames = ExtractBoolValue(flagsFileText, "+CSPELifeViewDontAlignFrames", defaultValue: true);
			// No default argument, so the value is 0 when the flag is absent.
			CSPELifeViewStatsPeriodSec = ExtractIntValue(flagsFileText, "+CSPELifeViewStatsPeriodSec").LimitToRange(0, 60);
			CSPELifeViewControlDelayMs = ExtractIntValue(flagsFileText, "+CSPELifeViewControlDelayMs", 2000).LimitToRange(1_000, 30_000);
			CSPELifeViewControlSendProcessMs = ExtractIntValue(flagsFileText, "+CSPELifeViewControlSendProcessMs", 900).LimitToRange(100, 1_000);
			CSPELifeViewControlAlgorithm = ExtractIntValue(flagsFileText, "+CSPELifeViewControlAlgorithm").LimitToRange(0, 2);
			CSPELifeViewLimitFps = ExtractIntValue(flagsFileText, "+CSPELifeViewLimitFps").LimitToRange(0, 60);
			CSPEAllowVideoUpdateRequests = ExtractBoolValue(flagsFileText, "+CSPEAllowVideoUpdateRequests");
			CSPELifeViewUseCaching = ExtractBoolValue(flagsFileText, "+CSPELifeViewUseCaching");
			ClientCoercedDemoSession = ExtractStringValue(flagsFileText, "+ClientCoercedDemoSession=");
			InteropBitmapGCCollect = ExtractBoolValue(flagsFileText, "+InteropBitmapGCCollect");
			ClientShowTimeInToolbar = ExtractBoolValue(flagsFileText, "+ClientShowTimeInToolbar");
			// Absent flags give 0, which is RtspSimpleKeepAliveType_Auto here and
			// RtspRTCPReportingType_Always on the next line.
			RtspSimpleKeepAliveType = ExtractIntValue(flagsFileText, "+RtspSimpleKeepAliveType").LimitToRange(0, 4);
			RtspRTCPReportingType = ExtractIntValue(flagsFileText, "+RtspRTCPReportingType").LimitToRange(0, 2);
			RtspClientConsoleLogging = ExtractBoolValue(flagsFileText, "+RtspClientConsoleLogging");
			// Both the server-style and client-style names disable the aligner.
			RtspDisableFrameAligner = ExtractBoolValue(flagsFileText, "+RtspDisableFrameAligner") || ExtractBoolValue(flagsFileText, "+RtspClientDisableFrameAligner");
			RtspOldFrameAligner = ExtractBoolValue(flagsFileText, "+RtspOldFrameAligner");
			RtspAlignerDeviation = ExtractIntValue(flagsFileText, "+RtspAlignerDeviation=", 200).LimitToRange(100, 2000);
			RtspUseSingleAligner = ExtractBoolValue(flagsFileText, "+RtspUseSingleAligner");
			RtspAudioWithVideoByDefault = ExtractBoolValue(flagsFileText, "+RtspAudioWithVideoByDefault");
			RtspUseAsyncMethods = ExtractBoolValue(flagsFileText, "+RtspUseAsyncMethods");
			RtspAsyncUseNoWait = ExtractBoolValue(flagsFileText, "+RtspAsyncUseNoWait");
			// This field is read from "+RtspSynchronousRead", not from a flag named after the
			// field, and it is on unless explicitly set off.
			RtspSyncCheckDataAvailable = ExtractBoolValue(flagsFileText, "+RtspSynchronousRead", defaultValue: true);
			RtspAsyncCheckDataAvailable = ExtractBoolValue(flagsFileText, "+RtspAsyncCheckDataAvailable", defaultValue: true);
			RtspUseBufferV2 = ExtractBoolValue(flagsFileText, "+RtspUseBufferV2");
			RtspAllowProtocolAutoSwitch = ExtractBoolValue(flagsFileText, "+RtspAllowProtocolAutoSwitch", defaultValue: true);
			RtspH264PayloadParserV4= ExtractBoolValue(flagsFileText, "+RtspH264PayloadParserV4");
			EnableServerGCMonitor = ExtractBoolValue(flagsFileText, "+EnableServerGCMonitor");
			UseLifeViewPaintCoordinator = ExtractBoolValue(flagsFileText, "+UseLifeViewPaintCoordinator");
			LifeViewPaintCoordinatorWaitAfterCount = ExtractIntValue(flagsFileText, "+LifeViewPaintCoordinatorWaitAfterCount=", 100).LimitToRange(1, 1000);
			DisableReusableStorage = ExtractBoolValue(flagsFileText, "+DisableReusableStorage");
			EnableRefFrameMonitor = ExtractBoolValue(flagsFileText, "+EnableRefFrameMonitor");
			UseDitExecuteInUrlCameraSettings = ExtractBoolValue(flagsFileText, "+UseDitExecuteInUrlCameraSettings");
			// Unlike the next line, this only computes a path and touches nothing on disk.
			ArchiveAutoExportDefaultDirectory = LoadAutoExportDefaultDirectory(flagsFileText);
			// May create the configured directory, so the first access to any GlobalAppFlags
			// member can have that side effect on disk.
			HttpTempDirectory = LoadHttpTempDirectory(flagsFileText);
			ArchiveDisableParallelDecoding = ExtractBoolValue(flagsFileText, "+ArchiveDisableParallelDecoding");
			// This is not range-limited, so any integer the file gives is used as the port.
			HuaweiSdkWrapperPort = ExtractIntValue(flagsFileText, "+HuaweiSdkWrapperPort", 11033);
			HuaweiSdkWrapperDebug = ExtractBoolValue(flagsFileText, "+HuaweiSdkWrapperDebug");
			OnvifDefaultPtzSpeed = ExtractFloatValue(flagsFileText, "+OnvifDefaultPtzSpeed=", 0, 0, 10000);
			OnvifDefaultPtzTranslation = ExtractFloatValue(flagsFileText, "+OnvifDefaultPtzTranslation=", 0.1f, 0, 10000);
			OnvifForceRelativeStopMs = ExtractIntValue(flagsFileText, "+OnvifForceRelativeStopMs=").LimitToRange(0, 10_000);
			OnvifMonoErrorControl = ExtractBoolValue(flagsFileText, "+OnvifMonoErrorControl", defaultValue: true);
			PtzWaitBeforeStopFactor = ExtractFloatValue(flagsFileText, "+PtzWaitBeforeStopFactor=", 1.0f, min: 0.01f, max: 10.0f);
			DisableDirectX = ExtractBoolValue(flagsFileText, "+DisableDirectX");
			UseThreadRendering = ExtractBoolValue(flagsFileText, "+UseThreadRendering");
			BlockArchive = ExtractBoolValue(flagsFileText, "+BlockArchive");
			BlockUsers = ExtractBoolValue(flagsFileText, "+BlockUsers");
			BlockAnalytics = ExtractBoolValue(flagsFileText, "+BlockAnalytics");
			// The default is true, so this is blocked unless the file explicitly sets it off.
			BlockRemotingLifeView = ExtractBoolValue(flagsFileText, "+BlockRemotingLifeView", true);
			BlockRemotingArchive = ExtractBoolValue(flagsFileText, "+BlockRemotingArchive", true);
			AnalyticsRealtimeDecode = ExtractBoolValue(flagsFileText, "+AnalyticsRealtimeDecode", true);
			AnalyticsRealtimeDecodeSkipErrorCount = ExtractIntValue(flagsFileText, "+AnalyticsRealtimeDecodeSkipErrorCount", 4).LimitToRange(0, 100);
			DetectionExpireTimeMs = ExtractIntValue(flagsFileText, "+DetectionExpireTimeMs", 1000).LimitToRange(100, 60_000);
			NeuralNetworksExpireTimeMs = ExtractIntValue(flagsFileText, "+NeuralNetworksExpireTimeMs", 3000).LimitToRange(100, 60_000);
			ActiveDirectoryForceKerberos = ExtractBoolValue(flagsFileText, "+ActiveDirectoryForceKerberos", true);
			InteractiveDomeUseOldAlgorithm = ExtractBoolValue(flagsFileText, "+InteractiveDomeUseOldAlgorithm");
			InteractiveDomeMinTimeBetweenNavigationMs = ExtractIntValue(flagsFileText, "+InteractiveDomeMinTimeBetweenNavigationMs", 500).LimitToRange(0, 30_000);
			UseSeparateTaskForCameraSubscribers = ExtractBoolValue(flagsFileText, "+UseSeparateTaskForCameraSubscribers");
			MaxParallelOpenVideoCallCount = ExtractIntValue(flagsFileText, "+MaxParallelOpenVideoCallCount", 0).LimitToRange(0, 500);
			MaxConfigBackupCountPerDisk = ExtractIntValue(flagsFileText, "+MaxConfigBackupCountPerDisk", 100).LimitToRange(0, 10_000);
			VBCEmulateData = ExtractBoolValue(flagsFileText, "+VBCEmulateData");
			VBCModuleExtendedLogging = ExtractBoolValue(flagsFileText, "+VBCModuleExtendedLogging");
			JpegExportQuality = ExtractIntValue(flagsFileText, "+JpegExportQuality", 100).LimitToRange(1, 100);
			ForceAnalyticsSleep = ExtractBoolValue(flagsFileText, "+ForceAnalyticsSleep");
			FrameSkipperSmallCacheSize = ExtractIntValue(flagsFileText, "+FrameSkipperSmallCacheSize", 50).LimitToRange(10, 100);
			UsePreRecordBufferV2 = ExtractBoolValue(flagsFileText, "+UsePreRecordBufferV2");
			VioletControlColorValues = ExtractStringValue(flagsFileText, "+VioletControlColorValues=");
			VioletControlAlarmPercent = ExtractIntValue(flagsFileText, "+VioletControlAlarmPercent", 50).LimitToRange(10, 100);
			VioletControlCheckPeriodSec = ExtractIntValue(flagsFileText, "+VioletControlCheckPeriodSec", 60).LimitToRange(1, 60000);
			TwoWayAudioDriverCacheSize = ExtractIntValue(flagsFileText, "+TwoWayAudioDriverCacheSize", 20).LimitToRange(1, 1000);
			// With false as the default, this behaves like the plain presence form.
			AddUserNameWhenExportingFromMobile = ExtractBoolValue(flagsFileText, "+AddUserNameWhenExportingFromMobile", false);
			// Returns null rather than a default color, so callers must handle absence.
			PPEInactiveZoneColor = ExtractColorValue(flagsFileText, "+PPEInactiveZoneColor=");
			// The built-in default applies only when this flag does not appear in the text at all.
			// An entry that is present replaces it with whatever the parser returns.
			TelegramRelayAddress = ExtractStringValue(flagsFileText, "+TelegramRelayAddress=", "https://cloud.bot-relay.example:8443");
		}

		/// <summary>
		/// Counts parsed rules only. It ignores DebugLogLevel and DebugToConsole.
		/// </summary>
		public static bool IsLogEnabled() => _logDescs.Count > 0;
		/// <summary>
		/// The source must equal a rule's Source, or the rule must be "*". SubSource and
		/// SubSubSource are substring matches, so a rule "Cli" admits "Client". A null or blank
		/// subSource passes every rule. strictSubsource stops a "*" SubSource rule from admitting a
		/// non-blank subSource. A null source never matches.
		/// </summary>
		public static bool IsLogSourceEnabled(string source, string subSource = null, bool strictSubsource = false, string subSubSource = null)
		{
			// The sub-sub level only passes for a rule whose third part is "*" or for a non-empty
			// subSubSource containing it. A blank subSubSource therefore matches only "*" rules.
			if (source != null)
				foreach (var desc in _logDescs)
					if (desc.AllSources || source.Equals(desc.Source, StringComparison.OrdinalIgnoreCase))
						if ((desc.AllSubSources && !strictSubsource) || string.IsNullOrWhiteSpace(subSource) || subSource.Contains(desc.SubSource, StringComparison.OrdinalIgnoreCase))
							if (desc.AllSubSubSources || (!string.IsNullOrEmpty(subSubSource) && subSubSource.Contains(desc.SubSubSource, StringComparison.OrdinalIgnoreCase)))
								return true;
			// Reached when source is null or no rule passes all three levels. With the single rule
			// "+DebugLog:Rtsp,Client", ("rtsp", "RtspClient") returns true earlier: Source matches
			// ignoring case, "RtspClient" contains "Client", and the third level is "*". ("rtsp",
			// "Server") ends here. With the rule "+DebugLog:Rtsp", ("Rtsp", "X", strictSubsource:
			// true) also ends here, because "X" does not contain "*".
			return false;
		}

		/// <summary>
		/// The "=" is appended when absent, so names with and without it address the same entry.
		/// Bounds are passed to the parser. Any exception returns defaultValue unbounded.
		/// </summary>
		private static float ExtractFloatValue(string flagsFileText, string flagName, float defaultValue, float min, float max)
		{
			// Kernel's lookup is given the name with "=" plus Environment.NewLine, the same
			// separator the line-based parsers below use.
			if (!flagName.EndsWith("="))
				flagName += "=";
			float floatValue = defaultValue;
			try {
				// Bounds are handed to Kernel here rather than applied afterwards, so how an
				// out-of-range value is treated depends on that method.
				floatValue = Kernel.ExtractFloatValueFromString(flagsFileText, flagName, Environment.NewLine, defaultValue, min, max);
			}
			catch {
			}
			return floatValue;
		}

		/// <summary>
		/// The "=" is appended when absent, so "+ArchiveContainerFlushPeriodMs" and
		/// "+ArchiveContainerFlushPeriodMs=" read the same entry. Any exception returns
		/// defaultValue.
		/// </summary>
		private static int ExtractIntValue(string flagsFileText, string flagName, int defaultValue = 0)
		{
			if (!flagName.EndsWith("="))
				flagName += "=";
			int intValue = defaultValue;
			try {
				// No bounds are applied here. Callers chain LimitToRange, which also receives
				// defaultValue. Callers that skip it, such as DiskWriterEmulateCount with -1, keep
				// the raw value.
				intValue = Kernel.ExtractIntValueFromString(flagsFileText, flagName, Environment.NewLine, defaultValue);
			}
			catch {
			}
			return intValue;
		}

		/// <summary>
		/// Presence decides the result. A line "+DisableCSPE" gives true, "+DisableCSPE=No" gives
		/// false, "+DisableCSPE=off" gives true, and no occurrence gives defaultValue.
		/// </summary>
		private static bool ExtractBoolValue(string flagsFileText, string flagName, bool defaultValue = false)
		{
			var boolValue = defaultValue;
			// Once the name is present, a missing value, an unrecognised value or a failed lookup
			// all leave the flag true. The default only applies when the name is absent.
			if (flagsFileText.IndexOf(flagName, StringComparison.OrdinalIgnoreCase) != -1) {
				boolValue = true;
				try {
					// The "=" is added only after the presence test. That test used the bare name
					// anywhere in the text, ignoring case, and is not tied to a line start.
					if (!flagName.EndsWith("="))
						flagName += "=";
					var value = Kernel.ExtractValueFromString(flagsFileText, flagName, Environment.NewLine);
					// Only these four words, compared ignoring case, switch the flag off. Words
					// such as "off" or "disabled" keep it on.
					if (value.In(StringComparison.OrdinalIgnoreCase, "false", "0", "no", "n"))
						boolValue = false;
				}
				catch {
				}
			}
			return boolValue;
		}

		/// <summary>
		/// When the name is absent or the lookup throws, defaultValue is returned. Otherwise the
		/// parser's result is returned as is.
		/// </summary>
		private static string ExtractStringValue(string flagsFileText, string flagName, string defaultValue = "")
		{
			if (!flagName.EndsWith("="))
				flagName += "=";
			var strValue = defaultValue;
			// Unlike ExtractBoolValue, presence is tested with "=" attached, so a bare "+Name"
			// line leaves defaultValue.
			if (flagsFileText.IndexOf(flagName, StringComparison.OrdinalIgnoreCase) != -1) {
				try {
					// The result replaces defaultValue whenever the name is found. For
					// LPRModuleMode, "ipc" therefore survives only when "+LPRModuleMode=" is
					// missing entirely.
					strValue = Kernel.ExtractValueFromString(flagsFileText, flagName, Environment.NewLine);
				}
				catch {
				}
			}
			return strValue;
		}

		/// <summary>
		/// FromHtml accepts "#RRGGBB" hex and known color names. Null means the flag is absent or
		/// unparsable, and callers keep their own color.
		/// </summary>
		private static Color? ExtractColorValue(string flagsFileText, string flagName)
		{
			// The name already carries "=" and is used unchanged.
			if (flagsFileText.IndexOf(flagName, StringComparison.OrdinalIgnoreCase) != -1) {
				try {
					// "#FF0000" yields red, and a known name such as "Red" yields that named
					// color. Text FromHtml rejects throws and ends at null.
					return System.Drawing.ColorTranslator.FromHtml(Kernel.ExtractValueFromString(flagsFileText, flagName, Environment.NewLine));
				}
				catch {
				}
			}
			return null;
		}

		/// <summary>
		/// The file in the "config" subfolder takes precedence, and the one beside the binaries is
		/// only read when that file does not exist. Any I/O failure yields empty text, so every
		/// flag falls back to its default.
		/// </summary>
		private static string LoadFlagsFileSafe()
		{
			string fileText = string.Empty;
			try {
				string configFile = Path.Combine(Kernel.Directory, @"config", Brand.FlagsFileName);
				// Only one file is ever read, so flags in the two locations are not merged. An
				// empty file in the config folder still hides the other one.
				if (File.Exists(configFile))
					fileText = File.ReadAllText(configFile);
				else {
					string defaultFile = Path.Combine(Kernel.Directory, Brand.FlagsFileName);
					if (File.Exists(defaultFile))
						fileText = File.ReadAllText(defaultFile);
				}
			}
			catch {
			}
			return fileText;
		}

		/// <summary>
		/// An absent flag gives Information. A value that does not parse as a LogMessageType name
		/// or number gives Error.
		/// </summary>
		private static LogMessageType LoadDebugLogLevel(string flagsFileText)
		{
			// Passing Information's name as the string default routes the absent case through the
			// same TryParse. Parsing ignores case, and numeric text is accepted too, including
			// numbers that name no member.
			if (Enum.TryParse<LogMessageType>(ExtractStringValue(flagsFileText, "+DebugLogLevel=", LogMessageType.Information.ToString()), true, out var logLevel))
				return logLevel;
			// Reached for any text TryParse rejects, such as a misspelt name.
			return LogMessageType.Error;
		}

		/// <summary>
		/// Each line has the form "+DebugLog:Source,Sub,SubSub". For example,
		/// "+DebugLog:Rtsp,Client" gives Source "Rtsp", SubSource "Client" and SubSubSource "*".
		/// The prefix must begin the line, since lines are not trimmed before the check. Duplicate
		/// lines add duplicate rules.
		/// </summary>
		private static void LoadDebugLogSources(string flagsFileText)
		{
			// A failure partway through leaves the rules added so far in place; the list is not
			// rolled back.
			try {
				// Lines are split on Environment.NewLine. The per-line rules here and in
				// ExtractStringListValue therefore only see separate lines when the file uses the
				// running platform's line ending.
				foreach (var flag in flagsFileText.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)) {
					// Empty entries are dropped by the split, so blank lines are skipped before
					// the prefix test.
					if (flag.StartsWith(LOG_DESC_STARTER, StringComparison.OrdinalIgnoreCase)) {
						// Example: "+DebugLog:Rtsp,Client,Rx" leaves "Rtsp,Client,Rx", which
						// splits into three parts. A fourth part, as in "A,B,C,D", is ignored.
						var logSource = flag.Substring(LOG_DESC_STARTER.Length);
						var logFilters = logSource.Split(',');
						// A line that is just "+DebugLog:" still adds a rule, with an empty Source
						// that only an empty source argument matches.
						var logSourceDesc = new LogSourceDesc();
						// Without a comma, the whole remainder is the Source and both lower levels
						// become "*".
						logSourceDesc.Source = (logFilters.Length > 1 ? logFilters[0] : logSource).Trim();
						logSourceDesc.SubSource = (logFilters.Length > 1 ? logFilters[1] : LOG_SOURCE_ALL).Trim();
						logSourceDesc.SubSubSource = (logFilters.Length > 2 ? logFilters[2] : LOG_SOURCE_ALL).Trim();
						// An empty part between commas, as in "Rtsp,,X", widens that level to "*"
						// rather than matching nothing.
						if (string.IsNullOrWhiteSpace(logSourceDesc.SubSource))
							logSourceDesc.SubSource = LOG_SOURCE_ALL;
						if (string.IsNullOrWhiteSpace(logSourceDesc.SubSubSource))
							logSourceDesc.SubSubSource = LOG_SOURCE_ALL;
						// These tests run after trimming and blank-filling, so " * " counts as a
						// wildcard while "Rt*" stays a literal name.
						logSourceDesc.AllSources = logSourceDesc.Source == LOG_SOURCE_ALL;
						logSourceDesc.AllSubSources = logSourceDesc.SubSource == LOG_SOURCE_ALL;
						logSourceDesc.AllSubSubSources = logSourceDesc.SubSubSource == LOG_SOURCE_ALL;
						// Rules are kept in file order, and IsLogSourceEnabled returns on the
						// first match, so order does not change the yes-or-no result.
						_logDescs.Add(logSourceDesc);
					}
				}
			}
			catch {
			}
		}

		/// <summary>
		/// A blank setting resolves to "ArchiveAutoExport" under the user temp path, and a fixed
		/// drive path is used only if the temp path cannot be obtained. The directory is not
		/// created here.
		/// </summary>
		private static string LoadAutoExportDefaultDirectory(string flagsFileText)
		{
			// Passed without "=". A blank or whitespace-only value counts as unset below.
			var dir = ExtractStringValue(flagsFileText, "+ArchiveAutoExportDefaultDirectory");
			if (string.IsNullOrWhiteSpace(dir)) {
				try {
					// With a user temp folder of C:\Temp\, the result is
					// C:\Temp\ArchiveAutoExport.
					dir = Path.Combine(Path.GetTempPath(), "ArchiveAutoExport");
				}
				catch (Exception ex) {
					DebugLog.Errors.WriteError("Cannot take temp path.", ex);
					dir = @"C:\ArchiveAutoExport";
				}
			}
			return dir;
		}

		/// <summary>
		/// A configured directory is created up front so later writes can assume it exists. If
		/// creation or the temp lookup fails, the system temp path is used when known, otherwise a
		/// fixed drive path.
		/// </summary>
		private static string LoadHttpTempDirectory(string flagsFileText) {
			// Both locals start empty so the catch can tell whether the temp path was obtained
			// before the failure.
			string httpTempDirectory = string.Empty;
			string defaultSystemTempDirectory = string.Empty;
			try {
				httpTempDirectory = ExtractStringValue(flagsFileText, "+HttpTempDirectory");
				// The temp path is taken before creating the configured directory, so it is still
				// available as a fallback if creation throws.
				defaultSystemTempDirectory = Path.GetTempPath();
				// CreateDirectory does nothing when the folder already exists, so an existing
				// configured folder is returned unchanged. When the flag is unset, the temp root
				// itself is returned, not a subfolder of it.
				if (!string.IsNullOrWhiteSpace(httpTempDirectory))
					Directory.CreateDirectory(httpTempDirectory);
				else
					httpTempDirectory = defaultSystemTempDirectory;
			}
			catch (Exception ex) {
				DebugLog.Errors.WriteError("Cannot take temp path.", ex);
				// Example: a configured folder on a missing drive makes CreateDirectory throw
				// after the temp path is known, so the temp path is returned instead. The fixed
				// path is used only when GetTempPath itself failed.
				httpTempDirectory = !string.IsNullOrEmpty(defaultSystemTempDirectory) ? defaultSystemTempDirectory : @"C:\ArchiveAutoExport";
			}
			return httpTempDirectory;
		}

		/// <summary>
		/// List flags use ":" instead of "=" and may repeat. Each line starting with the name adds
		/// its remainder, unchanged and untrimmed, in file order. No matching line gives an empty
		/// array, never null.
		/// </summary>
		private static string[] ExtractStringListValue(string flagsFileText, string flagName)
		{
			var result = new List<string>();
			// Lines "+LPRRegionFix:AB" and "+lprregionfix: CD" give "AB" and " CD", the second
			// keeping its leading space.
			if (!flagName.EndsWith(":"))
				flagName += ":";
			try {
				// The split drops empty entries, so blank lines never add an element.
				foreach (var flag in flagsFileText.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
					if (flag.StartsWith(flagName, StringComparison.OrdinalIgnoreCase)) {
						var value = flag.Substring(flagName.Length);
						result.Add(value);
					}
			}
			catch {
			}
			return result.ToArray();
		}
	}
}
