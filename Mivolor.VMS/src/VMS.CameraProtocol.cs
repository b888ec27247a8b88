/*
 * Describes how video is fetched from a camera and derives from that choice the display text, the
 * driver type, the frame format, and the preferred protocol for a camera model. IsRtsp and IsHttp
 * split the members into families, and ToDriverType builds on IsRtsp. ToFrameFormat gives a format
 * only for members that name a codec; the three generic members Http, Rtsp and Automatic get null
 * there and get true from IsDefaultCodecUsed.
 */
using System;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	/// <summary>
	/// Values are implicit, from 0 for Http through 8 for Automatic, so inserting a member
	/// renumbers every member after it.
	/// </summary>
	public enum CameraProtocol
	{
		Http,
		HttpMjpeg,
		HttpJpeg,
		Rtsp,
		RtspJpeg,
		RtspMpeg4,
		RtspH264,
		RtspH265,
		Automatic
	}

	public static class CameraProtocolExtension
	{
		public static string ToUserString(this CameraProtocol protocol)
		{
			switch (protocol)
			{
				case CameraProtocol.Http:
					return Resources.CameraProtocol_Http;

				case CameraProtocol.HttpMjpeg:
					return Resources.CameraProtocol_MJpeg;

				case CameraProtocol.HttpJpeg:
					return Resources.CameraProtocol_Jpeg;

				case CameraProtocol.Rtsp:
					return Resources.CameraProtocol_Rtsp;

				case CameraProtocol.RtspJpeg:
					return Resources.CameraProtocol_RtspJpeg;

				case CameraProtocol.RtspMpeg4:
					return Resources.CameraProtocol_RtspMpeg4;

				case CameraProtocol.RtspH264:
					return Resources.CameraProtocol_RtspH264;

				case CameraProtocol.RtspH265:
					return Resources.CameraProtocol_RtspH265;

				case CameraProtocol.Automatic:
					return Resources.CameraProtocol_Automatic;

				default:
					return Resources.EnumExtensions_shared_Unknown;
			}
		}

		/// <summary>
		/// Matches ordinally and ignores case, unlike the culture-aware match for event types. Null
		/// or unknown text returns HttpJpeg.
		/// </summary>
		public static CameraProtocol FromUserString(string protocolUserString)
		{
			foreach (CameraProtocol protocol in Enum.GetValues(typeof(CameraProtocol)))
			{
				if (ToUserString(protocol).Equals(protocolUserString, StringComparison.OrdinalIgnoreCase))
					return protocol;
			}

			return CameraProtocol.HttpJpeg;
		}

		/// <summary>
		/// RTSP members are checked first. Http, HttpMjpeg and any other value end as HttpVideo;
		/// for example, HttpMjpeg gives HttpVideo while HttpJpeg gives HttpSnapshot.
		/// </summary>
		public static CameraDriverType ToDriverType(this CameraProtocol protocol)
		{
			if (IsRtsp(protocol))
				return CameraDriverType.RtspVideo;

			if (protocol == CameraProtocol.HttpJpeg)
				return CameraDriverType.HttpSnapshot;

			if (protocol == CameraProtocol.Automatic)
				return CameraDriverType.AutomaticVideo;

			return CameraDriverType.HttpVideo;
		}


		public static bool IsDefaultCodecUsed(this CameraProtocol protocol)
		{
			return protocol.In(CameraProtocol.Rtsp, CameraProtocol.Http, CameraProtocol.Automatic);
		}

		public static VideoFrameFormat? ToFrameFormat(this CameraProtocol protocol)
		{
			if (protocol.In(CameraProtocol.HttpJpeg, CameraProtocol.HttpMjpeg, CameraProtocol.RtspJpeg))
				return VideoFrameFormat.Jpeg;

			if (protocol == CameraProtocol.RtspMpeg4)
				return VideoFrameFormat.Mpeg4;

			if (protocol == CameraProtocol.RtspH264)
				return VideoFrameFormat.H264;

			if (protocol == CameraProtocol.RtspH265)
				return VideoFrameFormat.H265;

			return null;
		}

		public static bool IsRtsp(this CameraProtocol protocol)
		{
			return protocol.In(CameraProtocol.Rtsp, CameraProtocol.RtspJpeg, CameraProtocol.RtspMpeg4, CameraProtocol.RtspH264, CameraProtocol.RtspH265);
		}

		public static bool IsHttp(this CameraProtocol protocol)
		{
			return protocol.In(CameraProtocol.Http, CameraProtocol.HttpJpeg, CameraProtocol.HttpMjpeg);
		}


		/// <summary>
		/// Returns the first entry in this ranking that the model supports, so a model listing
		/// HttpJpeg and RtspH264 gets RtspH264. A null model, or one that supports none of these,
		/// gets HttpMjpeg.
		/// </summary>
		public static CameraProtocol GetPrefferedProtocol(CameraModel model)
		{
			var protocols = new CameraProtocol[]
			{
				CameraProtocol.Rtsp,
				CameraProtocol.RtspH264,
				CameraProtocol.RtspH265,
				CameraProtocol.RtspMpeg4,
				CameraProtocol.RtspJpeg,
				CameraProtocol.Http,
				CameraProtocol.Automatic,
				CameraProtocol.HttpMjpeg,
				CameraProtocol.HttpJpeg
			};

			if (model != null)
			{
				foreach (var protocol in protocols)
				{
					if (model.Protocols.Contains(protocol))
						return protocol;
				}
			}

			return CameraProtocol.HttpMjpeg;
		}
	}
}
