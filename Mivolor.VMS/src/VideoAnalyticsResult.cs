/*
 * Holds everything the video analytics produced for one camera at one moment: flags for sabotage,
 * smoke and fire, rectangle lists for motion, faces, packages, fights and transport, and optional
 * result objects for queues, tracking, counters, heatmaps, plate and face recognition, neural
 * network, PPE, bar code, inactivity, POS and external analytics. List properties turn null into
 * an empty list, while single-object holders use null to mean nothing was detected, and the
 * emptiness, event and copy members are written around that convention. IsEvent maps each
 * CameraEventType to the member that carries it, and GetEvents and GetEventInfos build on that
 * mapping. The writing helpers select motion, face and transport rects plus counter, queue,
 * heatmap and face-recognition analytics for storage. Static helpers scale percent coordinates
 * onto an image rectangle, crop to it and place zone labels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Mivolor.VMS.Properties;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
    /// <summary>
    /// Contains video analytics result for single time point: camera id, time and analytics data corresponding to this time point.
    /// </summary>
    [Serializable]
    public class VideoAnalyticsResult : ICloneable
    {
		//Shift for linetext bkg
		public const int TextBackgroundShift = 2;
		//Alpha of linetext bkg
		public const int TextBackgroundAlpha = 96;

		/// <summary>
		/// Camera ID.
		/// </summary>
		public Guid CameraID
        {
            // CameraID is the only member GetHashCode uses, and PrepareRectsToWrite stamps it on
            // every rect it emits, so it ties stored rects back to their camera.
            get;
            set;
        }

		/// <summary>
		/// Time point.
		/// </summary>
		public DateTime Time
        {
            // Time is stamped on each rect from PrepareRectsToWrite and is what GetEventTime
            // returns unless an LPR or WNR event is present with its own time.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets if this result is for key frame.
        /// </summary>
        public bool IsKeyFrame
        {
            // IsKeyFrame is carried by the copy constructor, GetPartialCopyForWriting and Equals,
            // but IsEmpty, IsAnalytics and IsEvent never read it, so a key-frame result with no
            // detections still counts as empty.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets if sabotage happens.
        /// </summary>
        public bool IsSabotage
        {
            // IsSabotage, IsSmoke and IsFire are plain flags; any one of them being set makes
            // IsEmpty false and directly answers IsEvent for Sabotage, Smoke or Fire respectively.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets if smoke is present.
        /// </summary>
        public bool IsSmoke
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets if fire is present.
        /// </summary>
        public bool IsFire
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets motion data. 
        /// </summary>
        public List<CameraMotionRect> MotionData
        {
            get { return _motionData; }
            set
            {
                // Every list property follows this pattern: a null assigned here becomes a fresh
                // empty list, so IsEmpty, IsEvent, the copy constructor and the writing helpers
                // can read Count or iterate without null checks. The backing fields also start as
                // empty lists, so the getter never returns null after construction.
                _motionData = value ?? new List<CameraMotionRect>();
            }
        }
        
        /// <summary>
        /// Gets or sets motion event infos.
        /// </summary>
        public List<CameraMotionEventInfo> MotionEventInfos
        {
            get { return _motionEventInfos; }
            set
            {
	            _motionEventInfos = value ?? new List<CameraMotionEventInfo>();
            }
        }
        
        /// <summary>
        /// Gets or sets motion zone infos.
        /// </summary>
        public List<CameraMotionZoneInfo> MotionZoneInfos
        {
            get { return _motionZoneInfos; }
            set
            {
                // Motion zone infos are copied by the copy constructor and compared by Equals, but
                // the Motion event in IsEvent and GetEventInfos is driven by MotionEventInfos, not
                // by this list.
                _motionZoneInfos = value ?? new List<CameraMotionZoneInfo>();
            }
        }
        
        /// <summary>
        /// Gets or sets face data.
        /// </summary>
        public List<RectangleF> FaceData
        {
            get { return _faceData; }
            set
            {
                _faceData = value ?? new List<RectangleF>();
            }
        }

        /// <summary>
        /// Gets or sets package data.
        /// </summary>
        public List<RectangleF> PackageData
        {
            get { return _packageData; }
            set
            {
                _packageData = value ?? new List<RectangleF>();
            }
        }

        /// <summary>
        /// Fight rects raise the Fight event by count alone; GetEventInfos reduces them to the
        /// single largest rect, and the rect-writing helpers HasRectsToBeWrote and
        /// PrepareRectsToWrite do not include them.
        /// </summary>
        public List<RectangleF> FightData
        {
            get { return _fightData; }
            set
            {
                _fightData = value ?? new List<RectangleF>();
            }
        }

        public List<PosOperation> PosOperations
        {
            get => _posOperations;
            // Same null-to-empty rule as the other lists. GetEventInfos wraps each operation in
            // its own PosEventInfo, so three operations yield three event infos.
            set => _posOperations = value ?? new List<PosOperation>();
        }

		/// <summary>
		/// Null means no queue data. IsEvent, IsEmpty and GetEventInfos treat null as no events,
		/// whereas HasAnalyticsDataToBeWrote counts any non-null instance as data to write, even
		/// one with no events.
		/// </summary>
		public QueueAnalyticsResult QueueData { get; set; }

		/// <summary>
		/// Gets or sets object tracking data.
		/// </summary>
		public TrackAnalyticsResult TrackData { get; set; }

		/// <summary>
		/// Unlike the list properties, this is a struct, so it is never null and IsEmpty and
		/// IsAnalytics read CounterData.IsEmpty directly.
		/// </summary>
		private CounterAnalyticsResult _counterData;
        
		/// <summary>
		/// Gets or sets count data.
		/// </summary>
		public CounterAnalyticsResult CounterData
        {
            get { return _counterData; }
            set
            {
                // Assigned as given with no null handling; IsEmpty, IsAnalytics and
                // HasAnalyticsDataToBeWrote read CounterData.IsEmpty without a null check.
                _counterData = value;
            }
		}

		/// <summary>
		/// Gets or sets heatmap image.
		/// </summary>
		public ImageInfo HeatmapImage { get; set; }

		/// <summary>
		/// Gets or sets heatmap analytics data.
		/// </summary>
		public HeatmapAnalyticsData HeatmapAnalyticsData { get; set; }

        /// <summary>
        /// Gets or sets transport data.
        /// </summary>
        public List<RectangleF> TransportData
        {
            get { return _transportData; }
            set
            {
                _transportData = value ?? new List<RectangleF>();
            }
        }

        /// <summary>
        /// Gets or sets license plate recognition data.
        /// </summary>
        public LPREventInfo LPRData
        {
            // A single plate event rather than a list; its presence alone raises the LPR event,
            // and when set its own Time replaces this result's Time in GetEventTime.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets face recognition data.
        /// </summary>
        public List<FREventInfo> FRData
        {
            get { return _frData; }
            set
            {
                _frData = value ?? new List<FREventInfo>();
            }
        }

        /// <summary>
        /// Gets or sets face recognition analytics data.
        /// </summary>
        public List<FRAnalyticsResult> FRAnalyticsData
        {
            get { return _frAnalyticsData; }
            set
            {
                _frAnalyticsData = value ?? new List<FRAnalyticsResult>();
            }
        }

        /// <summary>
        /// Gets or sets neural network data.
        /// </summary>
        public NNAnalyticsResult NNData
        {
            // The three NN holders and the eight PPE holders that follow are nullable result
            // objects. Each counts as having no events when null; when present, IsEvent tests its
            // Events count and GetEventInfos converts its Events list.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets neural network data.
        /// </summary>
        public NNAnalyticsResult NNFireSmokeData
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets neural network data.
        /// </summary>
        public NNAnalyticsResult NNStaffControlData
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets personal protection equipment data.
        /// </summary>
        public PPEAnalyticsResult PPEData
        {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets PPE danger area analytics data.
        /// </summary>
        public PPEAnalyticsResult PPEDangerAreaData
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets personal protection equipment data.
        /// </summary>
        public PPEAnalyticsResult PPEStaffControlData
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets personal protection equipment data.
        /// </summary>
        public PPEAnalyticsResult PPEWeaponData
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets personal protection equipment data.
        /// </summary>
        public PPEAnalyticsResult PPEFireSmokeData
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets personal protection equipment data.
        /// </summary>
        public PPEAnalyticsResult PPEPackageData
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets personal protection equipment data.
        /// </summary>
        public PPEAnalyticsResult PPEPhoneData
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets personal protection equipment data.
        /// </summary>
        public PPEAnalyticsResult PPEPeopleActionData
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets wrong way riding.
        /// </summary>
        public WNREventInfo WNRData
        {
            // Like LPRData, one event object instead of a list: non-null means the WNR event is
            // present, and its own Time wins in GetEventTime.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets bar code.
        /// </summary>
        public BarCodeAnalyticsResult BarCodeData
        {
            // Bar code data joins the nullable holders: IsEmpty asks its IsEmpty, while IsEvent
            // and GetEventInfos read its Events list.
            get;
            set;
        }


        /// <summary>
        /// Gets or sets inactivity data.
        /// </summary>
        public List<InactivityEventInfo> InactivityData
        {
            get { return _inactivityData; }
            set
            {
                // Inactivity events are stored as a list; any entry raises the Inactivity event,
                // and GetEventInfos returns them all converted to CameraEventInfo.
                _inactivityData = value ?? new List<InactivityEventInfo>();
            }
        }

        /// <summary>
        /// Gets or sets external analytics data.
        /// </summary>
        public List<ExternalAnalyticsResult> ExternalAnalyticsData
        {
	        // Several external analytics results can sit side by side. The External event is
	        // raised when at least one of them has events, and GetEventInfos flattens the events
	        // of all of them in list order.
	        get { return _externalAnalyticsData; }
            set
            {
                _externalAnalyticsData = value ?? new List<ExternalAnalyticsResult>();
            }
        }

        /// <summary>
        /// Reports if any analytics data present.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Returns true only when every detection member is at its nothing value: flags
                // false, lists empty, single-event holders null, and each optional result object
                // either null or reporting its own IsEmpty. The ?? true makes a missing holder
                // count as empty. The final Find passes when no external result has data, which
                // includes an empty list. CameraID, Time and IsKeyFrame are not tested, so a
                // result holding only its identity is empty.
                return MotionData.Count == 0 &&
                       MotionEventInfos.Count == 0 &&
                       !IsSabotage && !IsSmoke && !IsFire &&
                       FaceData.Count == 0 &&
                       PackageData.Count == 0 &&
                       FightData.Count == 0 &&
                       TransportData.Count == 0 &&
                       LPRData == null &&
                       FRData.Count == 0 &&
                       FRAnalyticsData.Count == 0 &&
                       HeatmapImage == null &&
                       HeatmapAnalyticsData == null &&
                       WNRData == null &&
                       InactivityData.Count == 0 &&
                       PosOperations.Count == 0 &&
                       CounterData.IsEmpty &&
                       (BarCodeData?.IsEmpty ?? true) &&
					   (QueueData?.IsEmpty ?? true) &&
					   (TrackData?.IsEmpty ?? true) &&
					   (NNData?.IsEmpty ?? true) &&
                       (NNFireSmokeData?.IsEmpty ?? true) &&
                       (NNStaffControlData?.IsEmpty ?? true) &&
                       (PPEData?.IsEmpty ?? true) &&
                       (PPEDangerAreaData?.IsEmpty ?? true) &&
                       (PPEStaffControlData?.IsEmpty ?? true) &&
                       (PPEWeaponData?.IsEmpty ?? true) &&
                       (PPEFireSmokeData?.IsEmpty ?? true) &&
                       (PPEPackageData?.IsEmpty ?? true) &&
                       (PPEPhoneData?.IsEmpty ?? true) &&
                       (PPEPeopleActionData?.IsEmpty ?? true) &&
                       ExternalAnalyticsData.Find(d => !d.IsEmpty) == null;
            }
        }

        /// <summary>
        /// Reports if any analytics data other than motion present.
        /// </summary>
        public bool IsAnalytics =>
            IsSabotage ||
            IsSmoke ||
            IsFire ||
            FaceData.Count > 0 ||
            PackageData.Count > 0 ||
            FightData.Count > 0 ||
            TransportData.Count > 0 ||
            LPRData != null ||
            FRData.Count > 0 ||
            FRAnalyticsData.Count > 0 ||
            HeatmapImage != null ||
            HeatmapAnalyticsData != null ||
            WNRData != null ||
            InactivityData.Count > 0 ||
            PosOperations.Count > 0 ||
            CounterData.IsEmpty == false ||
            false == BarCodeData?.IsEmpty ||
            false == QueueData?.IsEmpty ||
            false == TrackData?.IsEmpty ||
            false == NNData?.IsEmpty ||
            false == NNFireSmokeData?.IsEmpty ||
            false == NNStaffControlData?.IsEmpty ||
            false == PPEData?.IsEmpty ||
            false == PPEDangerAreaData?.IsEmpty ||
            false == PPEStaffControlData?.IsEmpty ||
            false == PPEWeaponData?.IsEmpty ||
            false == PPEFireSmokeData?.IsEmpty ||
            false == PPEPackageData?.IsEmpty ||
            false == PPEPhoneData?.IsEmpty ||
            false == PPEPeopleActionData?.IsEmpty ||
            ExternalAnalyticsData.Find(d => !d.IsEmpty) != null;


		/// <summary>
		/// Field initializers run before either constructor body, so a result built by the
		/// parameterless constructor starts with all twelve lists empty rather than null.
		/// Formatter-based deserialization fills fields directly without running initializers or
		/// property setters, which is why OnDeserialized guards two of them.
		/// </summary>
		private List<CameraMotionRect> _motionData = new List<CameraMotionRect>();
        private List<CameraMotionZoneInfo> _motionZoneInfos = new List<CameraMotionZoneInfo>();
        private List<CameraMotionEventInfo> _motionEventInfos = new List<CameraMotionEventInfo>();
        private List<RectangleF> _faceData = new List<RectangleF>();
        private List<RectangleF> _packageData = new List<RectangleF>();
        private List<RectangleF> _fightData = new List<RectangleF>();
        private List<RectangleF> _transportData = new List<RectangleF>();
        private List<FREventInfo> _frData = new List<FREventInfo>();
        private List<FRAnalyticsResult> _frAnalyticsData = new List<FRAnalyticsResult>();
        private List<InactivityEventInfo> _inactivityData = new List<InactivityEventInfo>();
        private List<PosOperation> _posOperations = new List<PosOperation>();
        private List<ExternalAnalyticsResult> _externalAnalyticsData = new List<ExternalAnalyticsResult>();
        
        /// <summary>
        /// Constructs empty VideoAnalyticsResult.
        /// </summary>
        public VideoAnalyticsResult()
        {
        }

        /// <summary>
        /// Clone result.
        /// </summary>
        /// <param name="vresult">Vresult.</param>
        public VideoAnalyticsResult(VideoAnalyticsResult vresult)
        {
            // The source must exist; every later line dereferences it. The exception is thrown
            // without a parameter name.
            if (vresult == null)
            {
                throw new ArgumentNullException();
            }

            // Identity and flag members are value types, so plain assignment gives the new
            // instance independent values.
            CameraID = vresult.CameraID;
            Time = vresult.Time;
            IsKeyFrame = vresult.IsKeyFrame;
            IsSabotage = vresult.IsSabotage;
            IsSmoke = vresult.IsSmoke;
            IsFire = vresult.IsFire;
            // Some lists go through CreateItemsCopy and others through CloneAllItems; whatever
            // either returns still passes through the property setter, so the copy keeps the
            // non-null list rule.
            FaceData = vresult.FaceData.CreateItemsCopy();
            PackageData = vresult.PackageData.CreateItemsCopy();
            FightData = vresult.FightData.CreateItemsCopy();
            // Each nullable holder is cloned only when present and left null otherwise, which
            // keeps the copy's IsEmpty and IsEvent answers matching the source's. The cast is
            // needed because Clone returns object.
            QueueData = vresult.QueueData != null ? (QueueAnalyticsResult)vresult.QueueData.Clone() : null;
			TrackData = vresult.TrackData != null ? (TrackAnalyticsResult)vresult.TrackData.Clone() : null;
			TransportData = vresult.TransportData.CreateItemsCopy();
            LPRData = vresult.LPRData != null ? (LPREventInfo)vresult.LPRData.Clone() : null;
            FRData = vresult.FRData.CloneAllItems();
            FRAnalyticsData = vresult.FRAnalyticsData.CreateItemsCopy();
            NNData = vresult.NNData != null ? (NNAnalyticsResult)vresult.NNData.Clone() : null;
            NNFireSmokeData = vresult.NNFireSmokeData != null ? (NNAnalyticsResult)vresult.NNFireSmokeData.Clone() : null;
            NNStaffControlData = vresult.NNStaffControlData != null ? (NNAnalyticsResult)vresult.NNStaffControlData.Clone() : null;
            PPEData = vresult.PPEData != null ? (PPEAnalyticsResult)vresult.PPEData.Clone() : null;
            PPEDangerAreaData = vresult.PPEDangerAreaData != null ? (PPEAnalyticsResult)vresult.PPEDangerAreaData.Clone() : null;
            PPEStaffControlData = vresult.PPEStaffControlData != null ? (PPEAnalyticsResult)vresult.PPEStaffControlData.Clone() : null;
            PPEWeaponData = vresult.PPEWeaponData != null ? (PPEAnalyticsResult)vresult.PPEWeaponData.Clone() : null;
            PPEFireSmokeData = vresult.PPEFireSmokeData != null ? (PPEAnalyticsResult)vresult.PPEFireSmokeData.Clone() : null;
            PPEPackageData = vresult.PPEPackageData != null ? (PPEAnalyticsResult)vresult.PPEPackageData.Clone() : null;
            PPEPhoneData = vresult.PPEPhoneData != null ? (PPEAnalyticsResult)vresult.PPEPhoneData.Clone() : null;
            PPEPeopleActionData = vresult.PPEPeopleActionData != null ? (PPEAnalyticsResult)vresult.PPEPeopleActionData.Clone() : null;
            BarCodeData = vresult.BarCodeData != null ? (BarCodeAnalyticsResult)vresult.BarCodeData.Clone() : null;
            MotionData = vresult.MotionData.CreateItemsCopy();
            MotionEventInfos = vresult.MotionEventInfos.CloneAllItems();
            MotionZoneInfos = vresult.MotionZoneInfos.CreateItemsCopy();
            // CounterData is assigned directly rather than through Clone, unlike the other result
            // objects.
            CounterData = vresult.CounterData;
            HeatmapImage = vresult.HeatmapImage != null ? (ImageInfo)vresult.HeatmapImage.Clone() : null;
            HeatmapAnalyticsData = vresult.HeatmapAnalyticsData != null ? (HeatmapAnalyticsData)vresult.HeatmapAnalyticsData.Clone() : null;
            WNRData = vresult.WNRData != null ? (WNREventInfo)vresult.WNRData.Clone() : null;
            InactivityData = vresult.InactivityData.CloneAllItems();
            PosOperations = vresult.PosOperations.CloneAllItems();
            ExternalAnalyticsData = vresult.ExternalAnalyticsData.CloneAllItems();
        }

        /// <summary>
        /// Helper.
        /// </summary>
        /// <param name="obj">Compared others.</param>
        /// <returns>Equals or not</returns>
        public override bool Equals(object obj)
        {
            // Requiring the exact same runtime type means a derived result never equals a base
            // VideoAnalyticsResult, even with identical data, and the symmetric case holds too.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            VideoAnalyticsResult an = (VideoAnalyticsResult)obj;

            // Scalars compare directly, lists compare item by item through AreItemsEqual, and
            // single objects go through the static object.Equals, which returns true when both
            // sides are null, false when only one is, and otherwise defers to the instance Equals.
            // Unlike IsEmpty, MotionZoneInfos and IsKeyFrame do take part here.
            return CameraID == an.CameraID && Time == an.Time && IsKeyFrame == an.IsKeyFrame && IsSabotage == an.IsSabotage &&
                   IsSmoke == an.IsSmoke && IsFire == an.IsFire && 
                   FaceData.AreItemsEqual(an.FaceData) && PackageData.AreItemsEqual(an.PackageData) && FightData.AreItemsEqual(an.FightData) &&
                   Equals(QueueData, an.QueueData) && Equals(TrackData, an.TrackData) && TransportData.AreItemsEqual(an.TransportData) && 
                   Equals(LPRData, an.LPRData) && FRData.AreItemsEqual(an.FRData) &&
                   FRAnalyticsData.AreItemsEqual(an.FRAnalyticsData) &&
                   Equals(NNData, an.NNData) &&
                   Equals(NNFireSmokeData, an.NNFireSmokeData) &&
                   Equals(NNStaffControlData, an.NNStaffControlData) &&
                   Equals(PPEData, an.PPEData) &&
                   Equals(PPEDangerAreaData, an.PPEDangerAreaData) &&
                   Equals(PPEStaffControlData, an.PPEStaffControlData) &&
                   Equals(PPEWeaponData, an.PPEWeaponData) &&
                   Equals(PPEFireSmokeData, an.PPEFireSmokeData) &&
                   Equals(PPEPackageData, an.PPEPackageData) &&
                   Equals(PPEPhoneData, an.PPEPhoneData) &&
                   Equals(PPEPeopleActionData, an.PPEPeopleActionData) &&
                   Equals(BarCodeData, an.BarCodeData) &&
                   MotionData.AreItemsEqual(an.MotionData) && MotionEventInfos.AreItemsEqual(an.MotionEventInfos) && MotionZoneInfos.AreItemsEqual(an.MotionZoneInfos) &&
                   CounterData == an.CounterData && Equals(HeatmapImage, an.HeatmapImage) && Equals(HeatmapAnalyticsData, an.HeatmapAnalyticsData) && Equals(WNRData, an.WNRData) && 
                   InactivityData.AreItemsEqual(an.InactivityData) && PosOperations.AreItemsEqual(an.PosOperations) && ExternalAnalyticsData.AreItemsEqual(an.ExternalAnalyticsData);
        }

        /// <summary>
        /// Helper.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            // Hashing only CameraID stays consistent with Equals, since equal results must share a
            // camera; the cost is that all results from one camera land in the same hash bucket.
            return CameraID.GetHashCode();
        }

        /// <summary>
        /// Implements the ICloneable interface for convencience.
        /// </summary>
        /// <returns>Cloned result.</returns>
        public virtual object Clone()
        {
            // The base implementation always produces a plain VideoAnalyticsResult through the
            // copy constructor; the method is virtual so derived types can return their own type.
            return new VideoAnalyticsResult(this);
        }

        /// <summary>
        /// Reports if event exists.
        /// </summary>
        /// <param name="type">Event to check.</param>
        /// <returns>Is event present.</returns>
        public bool IsEvent(CameraEventType type)
        {
            // Each case reads only the member tied to that event type, so one event can be present
            // while others are absent. Types without a case fall to default and report false.
            switch (type)
            {
                case CameraEventType.Sabotage:
                    return IsSabotage;

                case CameraEventType.Smoke:
                    return IsSmoke;

                case CameraEventType.Fire:
                    return IsFire;

                case CameraEventType.Face:
                    return FaceData.Count > 0;

                case CameraEventType.Package:
                    return PackageData.Count > 0;

                case CameraEventType.Fight:
                    return FightData.Count > 0;

				case CameraEventType.Queue:
					// Queue presence is counted through GetEventCount, not an Events list; a null
					// QueueData means no queue event.
					return QueueData != null ? QueueData.GetEventCount() > 0 : false;

				case CameraEventType.TrackEvent:
					// Tracking reports an event only when its Events list has entries; a non-null
					// but event-less TrackData answers false.
					return TrackData != null ? TrackData.Events.Count > 0 : false;

                case CameraEventType.Transport:
                    return TransportData.Count > 0;

                case CameraEventType.Motion:
                    // The Motion event depends on motion event infos, not on MotionData, so motion
                    // rects alone do not raise it.
                    return MotionEventInfos.Count > 0;

                case CameraEventType.LPR:
                    return LPRData != null;

                case CameraEventType.FaceRecognition:
                    return FRData.Count > 0;

                case CameraEventType.NNEvent:
                    // The null test comes first so the Events access is skipped when the holder is
                    // absent; the same pattern repeats for every NN, PPE and bar code case.
                    return NNData != null && NNData.Events.Count > 0;

                case CameraEventType.NNFireSmokeEvent:
                    return NNFireSmokeData != null && NNFireSmokeData.Events.Count > 0;

                case CameraEventType.NNStaffControlEvent:
                    return NNStaffControlData != null && NNStaffControlData.Events.Count > 0;

                case CameraEventType.PPEEvent:
                    return PPEData != null && PPEData.Events.Count > 0;
                
                case CameraEventType.PPEDangerAreaEvent:
                    return PPEDangerAreaData != null && PPEDangerAreaData.Events.Count > 0;

                case CameraEventType.PPEStaffControlEvent:
                    return PPEStaffControlData != null && PPEStaffControlData.Events.Count > 0;

                case CameraEventType.PPEWeaponEvent:
                    return PPEWeaponData != null && PPEWeaponData.Events.Count > 0;

                case CameraEventType.PPEFireSmokeEvent:
                    return PPEFireSmokeData != null && PPEFireSmokeData.Events.Count > 0;

                case CameraEventType.PPEPackageEvent:
                    return PPEPackageData != null && PPEPackageData.Events.Count > 0;

                case CameraEventType.PPEPhoneEvent:
                    return PPEPhoneData != null && PPEPhoneData.Events.Count > 0;

                case CameraEventType.PPEPeopleActionEvent:
                    return PPEPeopleActionData != null && PPEPeopleActionData.Events.Count > 0;

                case CameraEventType.BarCodeEvent:
                    return BarCodeData != null && BarCodeData.Events.Count > 0;

                case CameraEventType.WNR:
                    return WNRData != null;

                case CameraEventType.Inactivity:
                    return InactivityData.Count > 0;

                case CameraEventType.POS:
                    return PosOperations.Count > 0;

                case CameraEventType.External:
                    // True when at least one external result has events; an empty list or results
                    // with empty Events lists give false.
                    return ExternalAnalyticsData.Find(d => d.Events.Count > 0) != null;

                default:
                    return false;
            }
        }
        
        /// <summary>
        /// Enums current event types.
        /// </summary>
        /// <returns>Is event present.</returns>
        public List<CameraEventType> GetEvents()
        {
            // The result starts empty, so a result with no events yields an empty list, not null.
            List<CameraEventType> events = new List<CameraEventType>();
            
            // The output follows the order of this array, not enum order; Motion is tested near
            // the end although it appears earlier in IsEvent. A type missing from this array is
            // never reported here even if IsEvent handles it.
            foreach (CameraEventType type in new CameraEventType[] { CameraEventType.Sabotage, CameraEventType.Smoke, CameraEventType.Fire, CameraEventType.Face,
                                                                     CameraEventType.Package, CameraEventType.Fight, CameraEventType.Queue, CameraEventType.TrackEvent, CameraEventType.NNEvent,
                                                                     CameraEventType.NNFireSmokeEvent, CameraEventType.NNStaffControlEvent,
                                                                     CameraEventType.PPEEvent, CameraEventType.PPEDangerAreaEvent, CameraEventType.PPEStaffControlEvent, CameraEventType.PPEWeaponEvent,
                                                                     CameraEventType.PPEFireSmokeEvent, CameraEventType.PPEPackageEvent, CameraEventType.PPEPhoneEvent, CameraEventType.PPEPeopleActionEvent,
                                                                     CameraEventType.BarCodeEvent, CameraEventType.Transport, CameraEventType.LPR,
                                                                     CameraEventType.FaceRecognition, CameraEventType.Motion, CameraEventType.WNR, CameraEventType.Inactivity, CameraEventType.POS, CameraEventType.External })
            {
                // Presence is decided entirely by IsEvent, so GetEvents and IsEvent cannot
                // disagree for any listed type.
                if (IsEvent(type))
                {
                    events.Add(type);
                }
            }

            return events;
        }

        /// <summary>
        /// Reports if result has events/objects rects needed to be  written/displayed.
        /// </summary>
        /// <param name="writeMotion">Should motion rects be written.</param>
        /// <returns></returns>
        public bool HasRectsToBeWrote(bool writeMotion)
        {
            // Checks exactly the three rect lists that PrepareRectsToWrite emits; the flag gates
            // only motion rects, while any face or transport rect is always reason to write.
            return (writeMotion && MotionData.Count > 0) || FaceData.Count > 0 || TransportData.Count > 0;
        }

        /// <summary>
        /// Reports if result has analitycs data needed to be  written.
        /// </summary>
        /// <returns>Analytics data present.</returns>
        public bool HasAnalyticsDataToBeWrote()
        {
            // Mirrors the analytics members that GetPartialCopyForWriting always copies, so a true
            // answer means the partial copy carries analytics data.
            return (FRAnalyticsData.Count > 0 || CounterData.IsEmpty == false || QueueData != null || HeatmapAnalyticsData != null);
        }

        /// <summary>
        /// Constructs the most detailed possible copy of result for writing.
        /// </summary>
        /// <param name="needMotionRects">Do we need motion rects.</param>
        /// <param name="needObjectRects">Do we need object rects.</param>
        /// <returns>Partial copy.</returns>
        public VideoAnalyticsResult GetPartialCopyForWriting(bool needMotionRects, bool needObjectRects)
        {
            // Identity, key-frame state and the four analytics members checked by
            // HasAnalyticsDataToBeWrote are always copied. Everything else stays at its default:
            // flags false, other lists empty, other holders null.
            VideoAnalyticsResult partialCopy = new VideoAnalyticsResult()
            {
                CameraID = CameraID,
                Time = Time,
                IsKeyFrame = IsKeyFrame,
                FRAnalyticsData = FRAnalyticsData.CreateItemsCopy(),
                CounterData = CounterData,
                QueueData = QueueData != null ? (QueueAnalyticsResult)QueueData.Clone() : null,
                HeatmapAnalyticsData = HeatmapAnalyticsData != null ? (HeatmapAnalyticsData)HeatmapAnalyticsData.Clone() : null
            };
            // Motion rects are included only on request; without them the copy's MotionData stays
            // empty.
            if (needMotionRects)
            {
                partialCopy.MotionData = MotionData.CreateItemsCopy();
            }

            // Object rects mean face and transport rects only; package and fight rects are never
            // copied here.
            if (needObjectRects)
            {
                partialCopy.FaceData = FaceData.CreateItemsCopy();
                partialCopy.TransportData = TransportData.CreateItemsCopy();
            }

            return partialCopy;
        }

        /// <summary>
        /// Prepares rectangles collection for write into database.
        /// </summary>
        /// <returns>Collection of rects.</returns>
        public List<VideoAnalyticsRect> PrepareRectsToWrite()
        {
            // The output groups rects in a fixed order: all motion rects, then all face rects,
            // then all transport rects, each stamped with this result's CameraID and Time.
            List<VideoAnalyticsRect> data = new List<VideoAnalyticsRect>();

            foreach (CameraMotionRect motionRect in MotionData)
            {
                // Motion rects use the overload without an event type, while face and transport
                // rects are tagged with Face or Transport explicitly.
                data.Add(new VideoAnalyticsRect(CameraID, Time, motionRect));
            }

            foreach (RectangleF faceRect in FaceData)
            {
                data.Add(new VideoAnalyticsRect(CameraID, Time, CameraEventType.Face, faceRect));
            }

            foreach (RectangleF transportRect in TransportData)
            {
                data.Add(new VideoAnalyticsRect(CameraID, Time, CameraEventType.Transport, transportRect));
            }

            return data;
        }

        /// <summary>
        /// Prepares event info collection if it exists.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        /// <returns>Collection of event infos.</returns>
        public List<CameraEventInfo> GetEventInfos(CameraEventType eventType)
        {
            switch (eventType)
            {
                case CameraEventType.Motion:
                    // Each motion event info is returned as its own CameraEventInfo.
                    return MotionEventInfos.Convert<CameraEventInfo>();

                case CameraEventType.LPR:
                    return new List<CameraEventInfo> { LPRData };

                case CameraEventType.FaceRecognition:
                    return FRData.Convert<CameraEventInfo>();

                case CameraEventType.NNEvent:
                    return NNData == null ? new List<CameraEventInfo>() : NNData.Events.Convert<CameraEventInfo>();

                case CameraEventType.NNFireSmokeEvent:
                    return NNFireSmokeData == null ? new List<CameraEventInfo>() : NNFireSmokeData.Events.Convert<CameraEventInfo>();

                case CameraEventType.NNStaffControlEvent:
                    return NNStaffControlData == null ? new List<CameraEventInfo>() : NNStaffControlData.Events.Convert<CameraEventInfo>();

                case CameraEventType.PPEEvent:
                    return PPEData == null ? new List<CameraEventInfo>() : PPEData.Events.Convert<CameraEventInfo>();

                case CameraEventType.PPEDangerAreaEvent:
                    return PPEDangerAreaData == null ? new List<CameraEventInfo>() : PPEDangerAreaData.Events.Convert<CameraEventInfo>();

                case CameraEventType.PPEStaffControlEvent:
                    return PPEStaffControlData == null ? new List<CameraEventInfo>() : PPEStaffControlData.Events.Convert<CameraEventInfo>();

                case CameraEventType.PPEWeaponEvent:
                    return PPEWeaponData == null ? new List<CameraEventInfo>() : PPEWeaponData.Events.Convert<CameraEventInfo>();

                case CameraEventType.PPEFireSmokeEvent:
                    return PPEFireSmokeData == null ? new List<CameraEventInfo>() : PPEFireSmokeData.Events.Convert<CameraEventInfo>();

                case CameraEventType.PPEPackageEvent:
                    return PPEPackageData == null ? new List<CameraEventInfo>() : PPEPackageData.Events.Convert<CameraEventInfo>();

                case CameraEventType.PPEPhoneEvent:
                    return PPEPhoneData == null ? new List<CameraEventInfo>() : PPEPhoneData.Events.Convert<CameraEventInfo>();

                case CameraEventType.PPEPeopleActionEvent:
                    return PPEPeopleActionData == null ? new List<CameraEventInfo>() : PPEPeopleActionData.Events.Convert<CameraEventInfo>();

                case CameraEventType.BarCodeEvent:
                    return BarCodeData == null ? new List<CameraEventInfo>() : BarCodeData.Events.Convert<CameraEventInfo>();

                case CameraEventType.WNR:
                    return new List<CameraEventInfo> { WNRData };

				case CameraEventType.TrackEvent:
					return TrackData == null ? new List<CameraEventInfo>() : TrackData.Events.Convert<CameraEventInfo>();

                case CameraEventType.Inactivity:
                    return InactivityData.Convert<CameraEventInfo>();

                case CameraEventType.Queue:
					return QueueData == null ? new List<CameraEventInfo>() : QueueData.GetEvents().Convert<CameraEventInfo>();

               case CameraEventType.Package:
                    // All package rects travel together in one RectsEventInfo built over a copy of
                    // the list, so two package rects give one event info, not two; no rects give
                    // an empty list.
                    return PackageData.Count > 0 ? new List<CameraEventInfo>{ new RectsEventInfo(PackageData.CreateItemsCopy() ) } : new List<CameraEventInfo>();

                case CameraEventType.POS:
                    // Each POS operation is wrapped in a new PosEventInfo; the cast lets the
                    // projection produce a List of the base type.
                    return PosOperations.Select(o => (CameraEventInfo)new PosEventInfo(o)).ToList();

                case CameraEventType.External:
					// Events from every external result are concatenated in list order into one
					// flat list; results without events add nothing.
					return ExternalAnalyticsData.SelectMany(d => d.Events.Convert<CameraEventInfo>()).ToList();

                default:
                    // Face, Transport and Fight are resolved here; any other type leaves rects
                    // null and gets an empty list.
                    IList<RectangleF> rects = null;

                    if (eventType == CameraEventType.Face)
                    {
                        rects = FaceData;
                    }
                    else if (eventType == CameraEventType.Transport)
                    {
                        rects = TransportData;
                    }
                    else if (eventType == CameraEventType.Fight)
                    {
                        rects = FightData;
                    }

                    if (rects == null || rects.Count == 0)
                    {
                        return new List<CameraEventInfo>();
                    }

                    // Only the rect with the largest area is reported. Example: face rects of 10
                    // by 10 (area 100) and 30 by 5 (area 150) give a single RectEventInfo for the
                    // 30 by 5 rect.
                    return new List<CameraEventInfo> { new RectEventInfo(rects.MaxBy(r => r.Width * r.Height)) };
            }
        }
        
        /// <summary>
        /// Gets the time of the event. Used for LPR and WNR events (EV-752), returns the same Time otherwise
        /// </summary>
        /// <param name="eventType">Event type to check</param>
        /// <returns>Time of the event</returns>
        public DateTime GetEventTime(CameraEventType eventType)
        {
            // LPR and WNR events carry their own time, which is preferred; if the holder is null
            // or any other type is asked for, the result's Time is returned.
            if (eventType == CameraEventType.LPR && LPRData != null)
            {
                return LPRData.Time;
            }
            else if (eventType == CameraEventType.WNR && WNRData != null)
            {
                return WNRData.Time;
            }
            else
            {
                return Time;
            }
        }

        /// <summary>
        /// Reports if current time is expired from last detect.
        /// </summary>
        /// <param name="currentTime">Current time.</param>
        /// <param name="lastDetectTime">Last detect time.</param>
        /// <returns>Is detect expired.</returns>
        public static bool IsExpired(DateTime currentTime, DateTime lastDetectTime)
        {
		    // Delegates to Kernel.ElapcedOrNotSetMs with the global detection window
		    // GlobalAppFlags.DetectionExpireTimeMs.
		    return Kernel.ElapcedOrNotSetMs(currentTime, lastDetectTime, GlobalAppFlags.DetectionExpireTimeMs);
        }

        /// <summary>
        /// Reports if current time is expired from last detected neural network event.
        /// Use expire time very large for NN, because of noise.
        /// </summary>
        /// <param name="currentTime">Current time.</param>
        /// <param name="lastDetectTime">Last detect neural network event time.</param>
        /// <returns>Is detect expired.</returns>
        public static bool IsNeuralNetworkExpired(DateTime currentTime, DateTime lastDetectTime)
        {
            // Identical to IsExpired except for the window passed,
            // GlobalAppFlags.NeuralNetworksExpireTimeMs.
            return Kernel.ElapcedOrNotSetMs(currentTime, lastDetectTime, GlobalAppFlags.NeuralNetworksExpireTimeMs);
		}

        /// <summary>
        /// Converts rectangle coordinates for image view.
        /// </summary>
        /// <param name="detectedRectPercent">Detected rectangle, %.</param>
        /// <param name="imageRect">Image bounding rectangle.</param>
        /// <returns>Converted rectangle.</returns>
        public static Rectangle ToImageRect(RectangleF detectedRectPercent, Rectangle imageRect)
        {
            // Percent values become pixels: position scales by the full width and height, size by
            // width and height minus one, and the int casts truncate. Example: image (10, 20, 101,
            // 201) and rect (50%, 25%, 10%, 20%) give X = 101*50/100+10 = 60.5 truncated to 60, Y
            // = 201*25/100+20 = 70.25 truncated to 70, width = 100*10/100 = 10, height =
            // 200*20/100 = 40, so (60, 70, 10, 40).
            Rectangle resultRect = new Rectangle((int)(imageRect.Width * detectedRectPercent.Left / 100 + imageRect.Left), (int)(imageRect.Height * detectedRectPercent.Top / 100 + imageRect.Top),
                (int)((imageRect.Width - 1) * detectedRectPercent.Width / 100), (int)((imageRect.Height - 1) * detectedRectPercent.Height / 100));

            // Percent values below 0 or above 100 can push the rect outside the image; cropping
            // pulls it back inside or returns Rectangle.Empty.
            return CropRect(resultRect, imageRect);
        }

        /// <summary>
        /// Converts rectangle coordinates for image view.
        /// </summary>
        /// <param name="detectedPercentPoints">Detected points, %.</param>
        /// <param name="imageRect">Image bounding rectangle.</param>
        /// <returns>Converted rectangle.</returns>
        public static Point[] ToImagePoints(IList<PointF> detectedPercentPoints, Rectangle imageRect)
        {
            // Null and empty input both return a new zero-length array, so callers can iterate
            // without a null check.
            if (detectedPercentPoints == null || detectedPercentPoints.Count == 0)
            {
                return new Point[ 0 ];
            }

            Point[] points = new Point[ detectedPercentPoints.Count ];

            for (int i = 0; i < detectedPercentPoints.Count; ++i)
            {
                PointF p = detectedPercentPoints[ i ];

                // Scaling by width and height minus one maps 100% onto the last pixel column or
                // row. Example: image (0, 0, 101, 51) and point (100%, 50%) give (100, 25). Points
                // are not cropped.
                Point imagePoint = new Point((int) ((imageRect.Width - 1) * p.X / 100 + imageRect.Left),
                    (int) ((imageRect.Height - 1) * p.Y / 100 + imageRect.Top) );

                points[ i ] = imagePoint;
            }

            return points;
        }

        /// <summary>
        /// Converts rectangle coordinates for image view.
        /// </summary>
        /// <param name="detectedPoint">Detected point, %.</param>
        /// <param name="imageRect">Image bounding rectangle.</param>
        /// <returns>Converted rectangle.</returns>
        public static Point ToImagePoint(PointF detectedPoint, Rectangle imageRect)
        {
            // Unlike ToImagePoints, this scales by the full width and height, so 100% lands on
            // imageRect.Right or Bottom, one past the last pixel. Example: image (0, 0, 101, 51)
            // and point (100%, 50%) give (101, 25).
            return new Point((int)(imageRect.Width * detectedPoint.X / 100 + imageRect.Left), (int)(imageRect.Height * detectedPoint.Y / 100 + imageRect.Top));
        }

        /// <summary>
        /// Crop. 
        /// </summary>
        /// <param name="rectToCrop">What to crop.</param>
        /// <param name="entireRect">Surrounding rect.</param>
        /// <returns>Resulting rect.</returns>
        public static Rectangle CropRect(Rectangle rectToCrop, Rectangle entireRect)
        {
            // A rect starting at or beyond the right edge, or below the bottom edge, cannot
            // overlap the image, so it is rejected before any trimming.
            if (rectToCrop.X >= entireRect.Right || rectToCrop.Y > entireRect.Bottom)
            {
                return Rectangle.Empty;
            }

            // A rect starting left of the image is moved to the image's left edge and narrowed by
            // the overhang, keeping its right edge in place; the same is then done for the top.
            // Rectangle is a struct, so these edits change only the local copy.
            int dX = entireRect.X - rectToCrop.X;
            if (dX > 0)
            {
                rectToCrop.X = entireRect.X;
                rectToCrop.Width -= dX;
            }

            int dY = entireRect.Y - rectToCrop.Y;
            if (dY > 0)
            {
                rectToCrop.Y = entireRect.Y;
                rectToCrop.Height -= dY;
            }

            // Overhang past the right or bottom edge is trimmed off the size. Example: image (0,
            // 0, 100, 50) and rect (-10, 40, 30, 20): the left step gives (0, 40, 20, 20), then
            // bottom 60 minus 50 trims height to 10, giving (0, 40, 20, 10).
            int dwidth = rectToCrop.Right - entireRect.Right;

            if (dwidth > 0)
            {
                rectToCrop.Width -= dwidth;
            }

            int dheight = rectToCrop.Bottom - entireRect.Bottom;
            if (dheight > 0)
            {
                rectToCrop.Height -= dheight;
            }

            // After trimming, a rect with no area left, such as one lying entirely left of or
            // above the image, becomes Rectangle.Empty.
            if (rectToCrop.Width <= 0 || rectToCrop.Height <= 0)
            {
                return Rectangle.Empty;
            }

            return rectToCrop;
        }

		/// <summary>
		/// Gets zone description location.
		/// </summary>
		/// <param name="zonePoints">Zone points.</param>
		/// <param name="textSize">Text size.</param>
		/// <param name="imageRect">Image bounding rectangle.</param>
		/// <returns>Text location.</returns>
		public static Point? GetZoneDescLocation(Point[] zonePoints, SizeF textSize, Rectangle imageRect)
		{
			// At least two zone points and a positive text size are required; otherwise no
			// location is returned.
			if (zonePoints != null && zonePoints.Length > 1 && textSize.Width > 0 && textSize.Height > 0)
			{
				// The anchor is the vertex with the smallest X plus Y, the one closest to the
				// image's top-left corner; its index finds the next vertex, wrapping to the first
				// after the last.
				Point loc = zonePoints.MinBy(p => p.X + p.Y);
				int index = zonePoints.IndexOf(loc);
				if (index != -1)
				{
					Point pt2 = zonePoints[(index + 1) < zonePoints.Length ? (index + 1) : 0];
					// The label goes above the anchor when the next edge does not rise from it and
					// there is room above for the text plus TextBackgroundShift, or when placing
					// it below would cross the image bottom; otherwise it goes just below.
					if ((loc.Y <= pt2.Y && loc.Y >= textSize.Height + TextBackgroundShift) ||
						(loc.Y + textSize.Height + TextBackgroundShift) > imageRect.Bottom)
					{
						// Rounding the height up keeps the label from overlapping the zone line.
						// Example: zone (10,40), (80,40), (80,90), (10,90) with text height 12 and
						// an image bottom of 200: anchor (10,40), next (80,40), and 40 is at least
						// 14, so Y becomes 40 minus 14 = 26 and X becomes 12, giving (12, 26).
						loc.Y -= (int)Math.Ceiling(textSize.Height + TextBackgroundShift);
					}
					else
					{
						// Below placement only nudges the label down by the shift so it does not
						// sit on the zone outline.
						loc.Y += TextBackgroundShift;
					}
					// The horizontal nudge applies in both placements.
					loc.X += TextBackgroundShift;
					return new Point?(loc);
				}
			}
			return null;
		}

        /// <summary>
        /// Runs after the formatter has filled the fields, bypassing the null-coercing setters; it
        /// replaces a null fight list or motion event list with an empty one so code that reads
        /// Count on them keeps working.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
	        if (_fightData == null)
	        {
		        _fightData = new List<RectangleF>();
	        }
	        if(_motionEventInfos == null)
	        {
		        _motionEventInfos = new List<CameraMotionEventInfo>();
	        }
        }
    }
}
