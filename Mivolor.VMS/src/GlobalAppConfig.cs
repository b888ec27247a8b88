/*
 * Reads application settings once, in the static constructor, from the appSettings add key/value
 * entries of an XML file, looking first in the "config" subfolder and then in the application
 * folder. Each key is parsed by a Load helper that supplies its own default for a missing or
 * invalid value. A missing file or any exception leaves every field at the hard-coded defaults at
 * the bottom of the constructor. UpdateConfigNoReload writes a fresh file in the same format into
 * the "config" folder and deletes the old-location copy, while the read-only fields keep their
 * loaded values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Globalization;

namespace Mivolor.VMS
{
	public static class GlobalAppConfig
	{
		public static readonly	CultureInfo		InterfaceCulture;
		/// <summary>
		/// Ordinal prefix test, so "ru-RU" and "ru" both count.
		/// </summary>
		public static bool				IsRussianCulture	{ get { return InterfaceCulture.Name.StartsWith("ru", StringComparison.Ordinal); } }
		public static readonly int			RemotingPort;
		public static readonly bool			IsRemotingEnabled;
		public static readonly string			BindToAddress;
		public static readonly RemotingBindType		BindType;
		public static readonly int			HttpPort;
		public static readonly bool			IsHttpEnabled;
		public static readonly int			HttpSourceSwitchWidth;
		public static readonly int			HttpsPort;
		public static readonly bool			IsHttpsEnabled;
		public static readonly string			HttpsCertificate;
		public static readonly int			RtspPort;
		public static readonly bool			IsRtspEnabled;
		public static readonly bool			RtspNoAuth;
		public static readonly bool			CreateFirewallRules;
		public static readonly System.Drawing.Size	MobileHighResolution;
		public static readonly int			MobileHighFps;
		public static readonly System.Drawing.Size	MobileMediumResolution;
		public static readonly int			MobileMediumFps;
		public static readonly bool			PreferFFmpegVideoDecoder;
		public static readonly bool			PreferFFmpegAudioDecoder;
		public static readonly bool			SkipBrokenJpegOverRtspFrames;
		public static readonly bool			SkipBrokenH264OverRtspSequences;
		public static readonly bool			EnableArchiveRecompression;
		public static readonly int			AnalyticsArchiveDays;
		public static readonly bool			UsePostgreSQL;
		public static readonly bool			DisableScreenSaver;

		static GlobalAppConfig()
		{
			try
			{
				string	fileName	= Path.Combine(Kernel.Directory, "config", Brand.ConfigFileName);
				// The subfolder copy wins when both files exist.
				if (!File.Exists(fileName)) fileName = Path.Combine(Kernel.Directory, Brand.ConfigFileName);
				if (File.Exists(fileName))
				{
					// Keys and values are read as attribute strings; an add element lacking either
					// attribute throws NullReferenceException here, which sends the whole load to
					// the defaults.
					List<System.Tuple<string,string>> pairs		= (System.Xml.Linq.XDocument.Load(fileName)
						.Descendants("configuration").Descendants("appSettings")
						.Descendants("add").Select(s => new System.Tuple<string,string>(s.Attribute("key").Value, s.Attribute("value").Value))).ToList();
					InterfaceCulture	= LoadInterfaceLanguage(FindValue(pairs, "InterfaceLanguage"));
					// The "Port" key is consulted only when "RemotingPort" is absent.
					LoadRemotingPort(FindValue(pairs, "RemotingPort") ?? FindValue(pairs, "Port"), out RemotingPort, out IsRemotingEnabled);
					LoadBindType(FindValue(pairs, "BindTo"), out BindToAddress, out BindType);
					LoadHttpPort(FindValue(pairs, "HttpPort"), out HttpPort, out IsHttpEnabled);
					// HttpSourceSwitchWidth accepts 0 and up; a negative value gives 640.
					HttpSourceSwitchWidth	= LoadIntValue(FindValue(pairs, "HttpSourceSwitchWidth"), defaultValue:640, minValue:0);
					LoadHttpsPort(FindValue(pairs, "HttpsPort"), out HttpsPort, out IsHttpsEnabled);
					HttpsCertificate		= FindValue(pairs, "HttpsCertificate") ?? string.Empty;
					LoadRtspParams(FindValue(pairs, "RtspPort"), out RtspPort, out IsRtspEnabled);
					RtspNoAuth				= LoadBooleanValue(FindValue(pairs, "RtspNoAuth"), defaultValue:false);
					CreateFirewallRules		= LoadBooleanValue(FindValue(pairs, "CreateFirewallRules"), defaultValue:true);
					MobileHighResolution	= LoadResolution(FindValue(pairs, "MobileHighResolution"), defaultValue:new System.Drawing.Size(800, 480));
					MobileHighFps			= LoadIntValue(FindValue(pairs, "MobileHighFps"), defaultValue:15, minValue:1);
					MobileMediumResolution	= LoadResolution(FindValue(pairs, "MobileMediumResolution"), defaultValue:new System.Drawing.Size(320, 240));
					MobileMediumFps			= LoadIntValue(FindValue(pairs, "MobileMediumFps"), defaultValue:5, minValue:1);
					PreferFFmpegVideoDecoder= LoadBooleanValue(FindValue(pairs, "PreferFFmpegVideoDecoder"), defaultValue:true);
					PreferFFmpegAudioDecoder= LoadBooleanValue(FindValue(pairs, "PreferFFmpegAudioDecoder"), defaultValue:true);
					SkipBrokenJpegOverRtspFrames	= LoadBooleanValue(FindValue(pairs, "SkipBrokenJpegOverRtspFrames"), defaultValue:false);
					SkipBrokenH264OverRtspSequences	= LoadBooleanValue(FindValue(pairs, "SkipBrokenH264OverRtspSequences"), defaultValue:false);
					EnableArchiveRecompression		= LoadBooleanValue(FindValue(pairs, "EnableArchiveRecompression"), defaultValue:true);
					AnalyticsArchiveDays			= LoadIntValue(FindValue(pairs, "AnalyticsArchiveDays"), defaultValue:0, minValue:0);
					UsePostgreSQL					= LoadBooleanValue(FindValue(pairs, "UsePostgreSQL"), defaultValue:false);
					DisableScreenSaver				= LoadBooleanValue(FindValue(pairs, "DisableScreenSaver"), defaultValue:true);
					// Returning here skips the default block. If any step above throws, the fields
					// already set are overwritten by the defaults below, since readonly statics
					// may be reassigned inside the static constructor.
					return;
				}
			}
			catch (Exception error)
			{
				// The failure is only logged, and loading continues with the defaults.
				DebugLog.Errors.WriteError("Cannot load global config file.", error);
			}

			// Unlike LoadInterfaceLanguage(null), this default follows the brand setting rather
			// than the current culture.
			InterfaceCulture		= Brand.IsEnglishDefaultInterfaceLanguage() ? new CultureInfo("en-GB") : new CultureInfo("ru-RU");
			RemotingPort			= 11011;
			IsRemotingEnabled		= false;
			BindType				= RemotingBindType.Dns;
			BindToAddress			= string.Empty;
			HttpPort				= 11012;
			IsHttpEnabled			= true;
			HttpSourceSwitchWidth	= 640;
			HttpsPort				= 11013;
			IsHttpsEnabled			= false;
			HttpsCertificate		= string.Empty;
			RtspPort				= 554;
			IsRtspEnabled			= false;
			RtspNoAuth				= false;
			CreateFirewallRules		= true;
			MobileHighResolution	= new System.Drawing.Size(800, 480);
			MobileHighFps			= 15;
			MobileMediumResolution	= new System.Drawing.Size(320, 240);
			MobileMediumFps			= 5;
			PreferFFmpegVideoDecoder= true;
			PreferFFmpegAudioDecoder= true;
			SkipBrokenJpegOverRtspFrames	= false;
			SkipBrokenH264OverRtspSequences	= false;
			EnableArchiveRecompression		= true;
			AnalyticsArchiveDays	= 0;
			UsePostgreSQL			= false;
			DisableScreenSaver		= true;
		}

		/// <summary>
		/// Writes the arguments together with the current in-memory values. Nothing is reloaded, so
		/// the new file takes effect only when the static constructor next runs, that is, in a new
		/// application domain.
		/// </summary>
		public static void UpdateConfigNoReload(int? remotingPort, int? httpPort, int? httpsPort, int? rtspPort, bool rtspNoAuth, System.Drawing.Size mobileHighResolution, int mobileHighFps, System.Drawing.Size mobileMediumResolution, int mobileMediumFps, int analyticsArchiveDays)
		{
			// Auto and Dns are written as their enum names, which LoadBindType parses back; a
			// specified address is written verbatim.
			string	bindTo	= (BindType != RemotingBindType.SpecifiedAddress) ? BindType.ToString() : BindToAddress;
			// Languages other than the four below are written as "Default", which
			// LoadInterfaceLanguage does not match, so a reload falls back to the current-culture
			// rule.
			string	language= "Default";
			if (InterfaceCulture != null)
			{
				if      (InterfaceCulture.TwoLetterISOLanguageName == "ru")	{ language = "Russian"; }
				else if (InterfaceCulture.TwoLetterISOLanguageName == "en")	{ language = "English"; }
				else if (InterfaceCulture.TwoLetterISOLanguageName == "tr")	{ language = "Turkish"; }
				else if (InterfaceCulture.TwoLetterISOLanguageName == "es")	{ language = "Spanish"; }
			}
			
			// XmlWriter.Create replaces any existing file; the "config" folder must already exist
			// or the call throws.
			System.Xml.XmlWriter	writer	= System.Xml.XmlWriter.Create(Path.Combine(Kernel.Directory, "config", Brand.ConfigFileName), new System.Xml.XmlWriterSettings { Indent = true });
			writer.WriteStartElement("configuration");
			writer.WriteStartElement("appSettings");
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"InterfaceLanguage");
			writer.WriteAttributeString("value",	language);
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"RemotingPort");
			// A null or non-positive port is written empty; on reload int.TryParse fails, so
			// remoting comes back disabled on 11011.
			writer.WriteAttributeString("value",	(remotingPort.HasValue && (remotingPort.Value > 0)) ? remotingPort.Value.ToString() : string.Empty);
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"BindTo");
			writer.WriteAttributeString("value",	bindTo);
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"HttpPort");
			// An empty HTTP port reloads as 11012, with HTTP still enabled.
			writer.WriteAttributeString("value",	(httpPort.HasValue  && (httpPort.Value  > 0)) ? httpPort.Value.ToString() : string.Empty);
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"HttpSourceSwitchWidth");
			// Settings without a parameter are copied from the current fields so they survive the
			// rewrite.
			writer.WriteAttributeString("value",	HttpSourceSwitchWidth.ToString());
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"HttpsPort");
			writer.WriteAttributeString("value",	(httpsPort.HasValue && (httpsPort.Value > 0)) ? httpsPort.Value.ToString() : string.Empty);
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"HttpsCertificate");
			writer.WriteAttributeString("value",	HttpsCertificate);
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"RtspPort");
			// As with RemotingPort, an empty value reloads as RTSP disabled on port 554.
			writer.WriteAttributeString("value",	(rtspPort.HasValue  && (rtspPort.Value  > 0)) ? rtspPort.Value.ToString() : string.Empty);
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"RtspNoAuth");
			// "yes"/"no" is a form that LoadBooleanValue reads back.
			writer.WriteAttributeString("value",	rtspNoAuth ? "yes" : "no");
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"CreateFirewallRules");
			writer.WriteAttributeString("value",	CreateFirewallRules ? "yes" : "no");
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"MobileHighResolution");
			// Written as WxH, e.g. "800x480", the form LoadResolution splits on 'x'.
			writer.WriteAttributeString("value",	mobileHighResolution.Width.ToString() + "x" + mobileHighResolution.Height.ToString());
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"MobileHighFps");
			writer.WriteAttributeString("value",	mobileHighFps.ToString());
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"MobileMediumResolution");
			writer.WriteAttributeString("value",	mobileMediumResolution.Width.ToString() + "x" + mobileMediumResolution.Height.ToString());
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"MobileMediumFps");
			writer.WriteAttributeString("value",	mobileMediumFps.ToString());
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"PreferFFmpegVideoDecoder");
			writer.WriteAttributeString("value",	PreferFFmpegVideoDecoder ? "yes" : "no");
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"PreferFFmpegAudioDecoder");
			writer.WriteAttributeString("value",	PreferFFmpegAudioDecoder ? "yes" : "no");
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"SkipBrokenJpegOverRtspFrames");
			writer.WriteAttributeString("value",	SkipBrokenJpegOverRtspFrames ? "yes" : "no");
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"SkipBrokenH264OverRtspSequences");
			writer.WriteAttributeString("value",	SkipBrokenH264OverRtspSequences ? "yes" : "no");
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"EnableArchiveRecompression");
			writer.WriteAttributeString("value",	EnableArchiveRecompression ? "yes" : "no");
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"AnalyticsArchiveDays");
			// Zero or below is written empty and reloads as the default 0.
			writer.WriteAttributeString("value",	(analyticsArchiveDays > 0) ? analyticsArchiveDays.ToString() : string.Empty);
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"UsePostgreSQL");
			writer.WriteAttributeString("value",	UsePostgreSQL ? "yes" : "no");
			writer.WriteEndElement();
			writer.WriteStartElement("add");
			writer.WriteAttributeString("key",		"DisableScreenSaver");
			writer.WriteAttributeString("value",	DisableScreenSaver ? "yes" : "no");
			writer.WriteEndElement();
			// Close flushes the document to disk before the old file is removed.
			writer.Close();
			// Deleting the application-folder copy leaves the freshly written file as the only one
			// the loader can find.
			string	oldFileName	= Path.Combine(Kernel.Directory, Brand.ConfigFileName);
			if (File.Exists(oldFileName))
			{
				File.Delete(oldFileName);
			}
		}

		/// <summary>
		/// Matches keys case-insensitively and returns the first entry when a key repeats, or null
		/// when the key is absent.
		/// </summary>
		private static string FindValue(List<Tuple<string,string>> tuples, string key)
		{
			Tuple<string,string>	pair	= tuples.Find(x => x.Item1.Equals(key, StringComparison.OrdinalIgnoreCase));
			return (pair != null) ? pair.Item2 : null;
		}

		/// <summary>
		/// Only a positive integer enables remoting: "11020" gives 11020 enabled, while "0", "-1"
		/// or "abc" give 11011 disabled.
		/// </summary>
		private static void LoadRemotingPort(string value, out int remotingPort, out bool isRemotingEnabled)
		{
			if (value != null && int.TryParse(value, out remotingPort) && (remotingPort > 0))
			{
				isRemotingEnabled	= true;
			}
			else
			{
				remotingPort		= 11011;
				isRemotingEnabled	= false;
			}
		}

		/// <summary>
		/// Maps a name or two-letter code in any case to a culture. When the system culture already
		/// has that language it is kept, so regional formats such as en-US survive instead of
		/// becoming en-GB.
		/// </summary>
		private static CultureInfo LoadInterfaceLanguage(string value)
		{
			if (value != null)
			{
				string	s	= value.ToLower(CultureInfo.InvariantCulture);
				if (s.In("english", "en"))
				{
					if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "en")	{ return CultureInfo.CurrentCulture; }
					return new CultureInfo("en-GB");
				}
				
				if (s.In("turkish", "tr"))
				{
					if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "tr")	{ return CultureInfo.CurrentCulture; }
					// Turkish and Spanish get a FallbackCultureInfo so their Parent chain reaches
					// English.
					return new FallbackCultureInfo("tr-TR", "en");
				}
				
				if (s.In("spanish", "es"))
				{
					if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "es")	{ return CultureInfo.CurrentCulture; }
					return new FallbackCultureInfo("es-ES", "en");
				}

				if (s.In("russian", "ru"))
				{
					if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ru")	{ return CultureInfo.CurrentCulture; }
					return new CultureInfo("ru-RU");
				}
			}
			
			// A missing or unknown value keeps the system culture only for the four supported
			// languages; otherwise the result is en-GB.
			if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName.In("en", "tr", "es", "ru"))	{ return CultureInfo.CurrentCulture; }
			return new CultureInfo("en-GB");
		}

		private static bool LoadBooleanValue(string value, bool defaultValue)
		{
			if (value == null)
			{
				return defaultValue;
			}

			// Only "yes" and "true", in any case, mean true. Any other present text, such as "1"
			// or "on", is false even when the default is true.
			if (value.Equals("yes",		StringComparison.OrdinalIgnoreCase))	{ return true; }
			if (value.Equals("true",	StringComparison.OrdinalIgnoreCase))	{ return true; }

			return false;
		}

		private static int LoadIntValue(string value, int defaultValue, int minValue)
		{
			int	portValue;
			// Out-of-range values are replaced, not clamped: MobileHighFps "0" with minimum 1
			// gives the default 15.
			if (value != null && int.TryParse(value, out portValue) && (portValue >= minValue))
			{
				return portValue;
			}

			return defaultValue;
		}

		private static void LoadHttpPort(string value, out int httpPort, out bool isHttpEnabled)
		{
			// HTTP is always reported enabled; only the port varies.
			isHttpEnabled	= true;
			// At the one call site the out argument is the HttpPort field itself, so this test
			// reads the just-parsed number: "0" or "abc" yields 11012.
			if (value == null || !int.TryParse(value, out httpPort) || (HttpPort <= 0))
			{
				httpPort	= 11012;
			}
		}

		private static void LoadHttpsPort(string value, out int httpsPort, out bool isHttpsEnabled)
		{
			// Only a positive port enables HTTPS; otherwise the port is 11013 and HTTPS is
			// disabled.
			if (value != null && int.TryParse(value, out httpsPort) && (httpsPort > 0))
			{
				isHttpsEnabled	= true;
			}
			else
			{
				httpsPort		= 11013;
				isHttpsEnabled	= false;
			}
		}

		private static void LoadRtspParams(string value, out int rtspPort, out bool isRtspEnabled)
		{
			// Only a positive port enables RTSP; otherwise the port is 554 and RTSP is disabled.
			if (value != null && int.TryParse(value, out rtspPort) && (rtspPort > 0))
			{
				isRtspEnabled	= true;
			}
			else
			{
				rtspPort		= 554;
				isRtspEnabled	= false;
			}
		}

		private static void LoadBindType(string value, out string address, out RemotingBindType bindType)
		{
			// A missing value means Dns with no address.
			address		= string.Empty;
			bindType	= RemotingBindType.Dns;
			if (value != null)
			{
				// The comparison ignores case, so "auto" and "DNS" match.
				if (string.Compare(value, RemotingBindType.Auto.ToString(), true) == 0)
				{
					bindType	= RemotingBindType.Auto;
					return;
				}
				if (string.Compare(value, RemotingBindType.Dns.ToString(), true) == 0)
				{
					bindType	= RemotingBindType.Dns;
					return;
				}
				// Any other text, including an empty string, is taken verbatim as the address to
				// bind.
				bindType	= RemotingBindType.SpecifiedAddress;
				address		= value;
			}
		}

		private static System.Drawing.Size LoadResolution(string value, System.Drawing.Size defaultValue)
		{
			if (value != null)
			{
				// Expects exactly two parts, so "800X480" with a capital X, or "800x480x2", falls
				// back to the default.
				string[]	values	= value.Split('x');
				int			width, height;
				if ((values.Length == 2) && int.TryParse(values[0], out width) && int.TryParse(values[1], out height))
				{
					// Each side is clamped on its own: "4000x100" becomes 1920x120.
					if		(width	< 160)	{ width		= 160; }
					else if (width	> 1920)	{ width		= 1920; }
					if		(height	< 120)	{ height	= 120; }
					else if (height	> 1080)	{ height	= 1080; }
					return new System.Drawing.Size(width, height);
				}
			}
			
			return defaultValue;
		}
	}
}
