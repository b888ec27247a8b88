using System;
using System.Drawing;

namespace Mivolor.VMS
{
    /// <summary>
    /// Описывает класс объекта камерного события. События возникают как с камерным детектором, так и с аналитическим модулем.
    /// </summary>
    [Serializable]
    public class CameraEvent : IObject, ICloneable
    {
        /// <summary>
        /// Gets or sets an event ID.
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// Gets or sets a host ID.
        /// </summary>
        public Guid HostID { get; set; }

        /// <summary>
        /// Gets or sets an event type.
        /// </summary>
        public CameraEventType Type { get; set; }

        /// <summary>
        /// Gets or sets a camera ID on which an event was occured.
        /// It can be `Guid.Empty`.
        /// </summary>
        public Guid CameraID { get; set; }

        /// <summary>
        /// Gets or sets event time.
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Gets or sets the level with which these camera event will be logged.
        /// </summary>
        public CameraAlarmLevel Level { get; set; }

        /// <summary>
        /// Gets or sets additional information about the event (event-dependent).
        /// <para>
        /// If this property is a null reference (Nothing in Visual Basic), it means that
        /// the event does not have additional information.
        /// </para>
        /// </summary>
        public CameraEventInfo Info { get; set; }


        /// <summary>
        /// Инициализирует пустой и недействительный объект.
        /// </summary>
        public CameraEvent()
        {
        }

        /// <summary>
        /// Инициализирует объект параметрами.
        /// </summary>
        /// <param name="id">ID события.</param>
        /// <param name="hostId">ID хоста.</param>
        /// <param name="type">Тип события.</param>
        /// <param name="cameraId">ID камеры.</param>
        /// <param name="time">Время события.</param>
        /// <param name="level">Уровень логфиксации события.</param>
        /// <param name="info">Дополнительная информация о событии.</param>
        public CameraEvent(Guid id, Guid hostId, CameraEventType type, Guid cameraId, DateTime time, CameraAlarmLevel level = CameraAlarmLevel.Notification, CameraEventInfo info = null)
        {
            ID = id;
            HostID = hostId;
            Type = type;
            CameraID = cameraId;
            Time = time;
            Level = level;
            Info = info;
        }

        /// <summary>
        /// Создает копию объекта.
        /// </summary>
        /// <param name="ce">Исходный объект.</param>
        public CameraEvent(CameraEvent ce)
        {
            if (ce == null)
                throw new ArgumentNullException();

            ID = ce.ID;
            HostID = ce.HostID;
            Type = ce.Type;
            CameraID = ce.CameraID;
            Time = ce.Time;
            Level = ce.Level;
            // Info is cloned, so the copy shares no mutable event info with the source.
            Info = ce.Info != null ? (CameraEventInfo)ce.Info.Clone() : null;
        }


        /// <summary>
        /// Создает копию объекта.
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            return new CameraEvent(this);
        }

        /// <summary>
        /// Возвращает лаконичное описание события.
        /// </summary>
        /// <returns></returns>
        public string GetEventShortDescription()
        {
            // Falls back to the type name when Info is missing or gives an empty description.
            string shortDesc = (Info != null) ? Info.GetShortUserDescription() : string.Empty;

            if (!string.IsNullOrEmpty(shortDesc))
            {
                return shortDesc;
            }
            else
            {
                return Type.ToUserString(false);
            }
        }

        /// <summary>
        /// Возвращает "реальное" время события, то есть такое, когда оно действительно наступило.
        /// </summary>
        /// <returns></returns>
        public DateTime GetRealTime()
        {
            var bestFramesInfo = Info as IBestFramesInfo;
            // DateTime.MinValue means the best-frames time is unset, so the stored event Time is
            // used instead.
            if (bestFramesInfo != null && bestFramesInfo.Time != DateTime.MinValue)
            {
                return bestFramesInfo.Time;
            }

            return Time;
        }

        /// <summary>
        /// Возвращает строковое представление типа события.
        /// </summary>
        /// <returns></returns>
        public string GetTypeUserString()
        {
            return Type.ToUserString(false);
        }
    }


    public static class CameraEventInfoHelper
    {
        /// <summary>
        /// Returns null, not an empty array, when the event is null, has no info, has an info type
        /// not listed here, or is external with no rect.
        /// </summary>
        public static RectWithDesc[] GetEventRectsOfInterest(CameraEvent cameraEvent)
        {
            RectWithDesc[] rects = null;

            if (cameraEvent != null)
            {
                // Order matters only if one info type derives from another; the first matching
                // branch wins.
                if (cameraEvent.Info is RectEventInfo)
                {
                    var info = (RectEventInfo)cameraEvent.Info;
                    rects = new RectWithDesc[] { new RectWithDesc(info.Rect) };
                }
                else if (cameraEvent.Info is RectsEventInfo)
                {
                    rects = ((RectsEventInfo)cameraEvent.Info).Rects
                        .ConvertAll<RectWithDesc>(r => new RectWithDesc(r))
                        .ToArray();
                }
                else if (cameraEvent.Info is TrackEventInfo)
                {
                    var info = (TrackEventInfo)cameraEvent.Info;
                    rects = new RectWithDesc[] { new RectWithDesc(info.Blob.Rect) };
                }
                else if (cameraEvent.Info is PPEEventInfo)
                {
                    var info = (PPEEventInfo)cameraEvent.Info;
                    rects = new RectWithDesc[] { new RectWithDesc(info.Blob.Rect) };
                }
                else if (cameraEvent.Info is NNEventInfo)
                {
                    var info = (NNEventInfo)cameraEvent.Info;
                    rects = new RectWithDesc[] { new RectWithDesc(info.Blob.Rect) };
                }
                else if (cameraEvent.Info is LPREventInfo)
                {
                    var info = (LPREventInfo)cameraEvent.Info;
                    rects = new RectWithDesc[] { new RectWithDesc(info.Zone) };
                }
                else if (cameraEvent.Info is FREventInfo)
                {
                    var info = (FREventInfo)cameraEvent.Info;
                    rects = new RectWithDesc[] { new RectWithDesc(info.Rect) };
                }
                else if (cameraEvent.Info is ExternalEventInfo)
                {
                    var info = (ExternalEventInfo)cameraEvent.Info;
                    if (info.Rect.HasValue)
                    {
                        // Only external events carry a description for their rect.
                        rects = new RectWithDesc[] { new RectWithDesc(info.Rect.Value, info.BlobDescription) };
                    }
                }
            }

            return rects;
        }

        /// <summary>
        /// Returns null when the event or the info type gives no zone.
        /// </summary>
        public static ZoneWithDesc GetEventZone(CameraEvent cameraEvent)
        {
            ZoneWithDesc zone = null;

            if (cameraEvent != null)
            {
                if (cameraEvent.Info is TrackEventInfo)
                {
                    zone = new ZoneWithDesc(((TrackEventInfo)cameraEvent.Info).ZonePoints);
                }
                else if (cameraEvent.Info is PPEEventInfo)
                {
                    zone = new ZoneWithDesc(((PPEEventInfo)cameraEvent.Info).ZonePoints);
                }
                else if (cameraEvent.Info is NNEventInfo)
                {
                    zone = new ZoneWithDesc(((NNEventInfo)cameraEvent.Info).ZonePoints);
                }
                else if (cameraEvent.Info is ExternalEventInfo)
                {
                    var info = (ExternalEventInfo)cameraEvent.Info;

                    if (info.Zone != null)
                    {
                        zone = new ZoneWithDesc(info.Zone.Points.ToArray(), info.Zone.Description);
                    }
                }
                else if (cameraEvent.Info is LPREventInfo)
                {
                    var info = (LPREventInfo)cameraEvent.Info;
                    // Turns the LPR rectangle into a clockwise four-point polygon starting at the
                    // top left. For example, Left=10, Top=20, Right=50, Bottom=40 gives
                    // (10,20),(50,20),(50,40),(10,40).
                    zone = new ZoneWithDesc(new PointF[] {
                        new PointF(info.Zone.Left, info.Zone.Top),
                        new PointF(info.Zone.Right, info.Zone.Top),
                        new PointF(info.Zone.Right, info.Zone.Bottom),
                        new PointF(info.Zone.Left, info.Zone.Bottom)
                    });
                }
            }

            return zone;
        }
    }

    public class ZoneWithDesc : ICloneable
    {
        public PointF[] Points
        {
            get { return _points; }
            // Null becomes an empty array, so Points is never null.
            set { _points = value ?? new PointF[0]; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value ?? string.Empty; }
        }

        string _description = string.Empty;
        PointF[] _points = new PointF[0];


        public ZoneWithDesc()
        {
        }

        public ZoneWithDesc(PointF[] points)
        {
            // Stores the array as given, without copying, unlike the two-argument constructor.
            Points = points;
        }

        public ZoneWithDesc(PointF[] points, string description)
        {
            if (points == null)
                throw new ArgumentNullException();

            // Copies the points, so later changes to the caller's array do not reach the zone.
            Points = points.CreateItemsCopy();
            Description = description;
        }

        public ZoneWithDesc(ZoneWithDesc zone)
        {
            if (zone == null)
                throw new ArgumentNullException();

            Points = zone.Points.CreateItemsCopy();
            Description = zone.Description;
        }


        public object Clone()
        {
            return new ZoneWithDesc(this);
        }
    }

    public class RectWithDesc : ICloneable
    {
        public System.Drawing.RectangleF Rect { get; set; }
        public string Description
        {
            get { return _description; }
            set { _description = value ?? string.Empty; }
        }

        string _description = string.Empty;


        public RectWithDesc()
        {
        }

        public RectWithDesc(RectangleF rect)
        {
            Rect = rect;
        }

        public RectWithDesc(RectangleF rect, string description)
        {
            Rect = rect;
            Description = description;
        }

        public RectWithDesc(RectWithDesc rect)
        {
            if (rect == null)
                throw new ArgumentNullException();

            Rect = rect.Rect;
            Description = rect.Description;
        }


        public object Clone()
        {
            return new RectWithDesc(this);
        }
    }
}
