/*
 * Describes a server for its clients: the license edition and module licenses, versions, start
 * time, host, network ports and feature flags. Edition drives the derived edition checks and the
 * private IsProfessional flag. Module licenses live in a Guid-to-int dictionary that the
 * SetModuleLicense overloads write and the Get methods read, and the FR and LPR entries are
 * decoded by their module classes. Clone goes through a copy constructor that duplicates the
 * dictionary and versions, and Equals compares the listed fields. After deserialization, an
 * OnDeserialized hook may fill in Edition from IsProfessional.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
	[Serializable]
	public sealed class ServerInfo : ICloneable
	{
		/// <summary>
		/// Setting the edition through the Edition property keeps IsProfessional in step; writing
		/// this field directly skips that.
		/// </summary>
		private LicenseStateEdition _edition;

		private Version _version = new Version();
		private string _osVersion = string.Empty;
		private Version _dotNetVersion = new Version();

		/// <summary>
		/// Maps a module ID to its stored license value. The bool overload stores 255 or 0, the int
		/// overload stores a camera count, and the FR and LPR entries hold values that
		/// FRCameraModule and LPRCameraModule unpack.
		/// </summary>
		private Dictionary<Guid, int> _moduleLicenses = new Dictionary<Guid, int>();

		/// <summary>
		/// These are the defaults that the port setters fall back to when given a value outside
		/// 1..65535.
		/// </summary>
		private int _remotingPort = 11011;
		private int _httpPort = 11012;
		private int _httpsPort = 11013;

		public uint MaxCamerasCount;

        public bool IsDemoMode;
        public bool IsInDomain;

        /// <summary>
        /// Private, so it is set only by the Edition setter, the copy constructor and
        /// deserialization; OnDeserialized reads it.
        /// </summary>
        private bool IsProfessional { get; set; }

	    public LicenseStateEdition Edition
	    {
	        get { return _edition; }
	        set
	        {
	            _edition = value;
	            // True for every edition other than Standard and Lite, going by the NotIn call.
	            IsProfessional = _edition.NotIn(LicenseStateEdition.Standard, LicenseStateEdition.Lite);
	        }
	    }

        public bool IsMonobrand { get; set; }

		public DateTime StartTime { get; set; }
		
		public Version Version
		{
			get { return _version; }
			// The setter replaces null with an empty Version, so the copy constructor can call
			// Clone on it without a null check.
			set { _version = value ?? new Version(); }
		}

		public string OSVersion
		{
			get { return _osVersion; }
			set { _osVersion = value ?? string.Empty; }
		} 
		
		public Version DotNETVersion
		{
			get { return _dotNetVersion; }
			set { _dotNetVersion = value ?? new Version(); }
		}

		public Guid HostID { get; set; }

		public bool EnableArchiveRecompression { get; set; }

        /// <summary>
        /// Номер порта, по которому доступен Remoting сервер
        /// </summary>
        public int RemotingPort
        {
            get { return _remotingPort; }
            set
            {
                // Out-of-range input is not rejected: 0, negatives or 70000 all reset the port to
                // 11011. HttpPort and HttpsPort follow the same rule with their own defaults.
                if (value < 1 || value > UInt16.MaxValue)
                {
                    _remotingPort = 11011;
                }
                else
                {
                    _remotingPort = value;
                }
            }
        }

        /// <summary>
        /// Номер порта, по которому доступен HTTP сервер
        /// </summary>
        public int HttpPort
        {
            get { return _httpPort; }
            set
            {
                if (value < 1 || value > UInt16.MaxValue)
                {
                    _httpPort = 11012;
                }
                else
                {
                    _httpPort = value;
                }
            }
        }

        /// <summary>
        /// Признак, что получение данных по протоколу HTTP включено
        /// </summary>
        public bool IsHttpEnabled { get; set; }

        /// <summary>
        /// Номер порта, по которому доступен HTTPS сервер
        /// </summary>
        public int HttpsPort
        {
            get { return _httpsPort; }
            set
            {
                if (value < 1 || value > UInt16.MaxValue)
                {
                    _httpsPort = 11013;
                }
                else
                {
                    _httpsPort = value;
                }
            }
        }

        /// <summary>
        /// Признак, что получение данных по протоколу HTTPS включено
        /// </summary>
        public bool IsHttpsEnabled { get; set; }
		
		public bool IsCSPEEnabled { get; set; }

		public bool ClientSideViewProfileStorage { get; set; }

		public bool IsOldArchiveUsed { get; set; }

		public bool IsServiceMode { get; set; }

		public bool IsFRReentranceMode { get; set; }

		public bool IsFRPersonTrackingMode { get; set; }

		public bool IsFRPPEControlMode { get; set; }

		public PlatformID PlatformID { get; set; }

		private int _lifeViewStatsPeriodSec;

		public int LifeViewStatsPeriodSec
		{
			get { return _lifeViewStatsPeriodSec; }
			// The value goes through LimitToRange with bounds 0 and 60 before it is stored, so
			// callers should read the property back rather than assume their value was kept.
			set { _lifeViewStatsPeriodSec = value.LimitToRange(0, 60); }
		}

		public bool InteractiveDomeUseOldAlgorithm { get; set; }

		#region "Modules"

		public bool IsFRDefaultMode
		{
			// True only when none of the three FR mode flags is set.
			get { return !this.IsFRPersonTrackingMode && !this.IsFRPPEControlMode && !this.IsFRReentranceMode; }
		}

		public bool IsStandard
		{
			get { return this.Edition == LicenseStateEdition.Standard; }
		}

		public bool IsLite
		{
			get { return this.Edition == LicenseStateEdition.Lite; }
		}

		public bool IsProfessionalOrHigher
		{
			// Professional, Corporate, Enterprise and Complete count as professional or higher;
			// Standard, Lite and any other edition value do not.
			get { return this.Edition.In(LicenseStateEdition.Professional, LicenseStateEdition.Corporate, LicenseStateEdition.Enterprise, LicenseStateEdition.Complete); }
		}

		public bool IsEnterpriseOrHigher
		{
			get { return this.Edition.In(LicenseStateEdition.Enterprise, LicenseStateEdition.Complete); }
		}

		#endregion

        public ServerInfo() { }

        private ServerInfo(ServerInfo serverInfo)
        {
            if(serverInfo == null)
            {
                throw new ArgumentNullException();
            }

            // A new dictionary is built, so SetModuleLicense on the clone does not change the
            // original.
            _moduleLicenses = new Dictionary<Guid, int>(serverInfo._moduleLicenses);
            MaxCamerasCount = serverInfo.MaxCamerasCount;
            IsDemoMode = serverInfo.IsDemoMode;
            IsInDomain = serverInfo.IsInDomain;
            // Assigning Edition two lines below recomputes IsProfessional from the edition, which
            // replaces the value copied here.
            IsProfessional = serverInfo.IsProfessional;
			IsMonobrand = serverInfo.IsMonobrand;
            Edition = serverInfo.Edition;
            StartTime = serverInfo.StartTime;
            // The Version objects are cloned, so the copy holds its own instances.
            Version = (Version)serverInfo.Version.Clone();
            OSVersion = serverInfo.OSVersion;
            DotNETVersion = (Version)serverInfo.DotNETVersion.Clone();
            HostID = serverInfo.HostID;
            EnableArchiveRecompression = serverInfo.EnableArchiveRecompression;
            RemotingPort = serverInfo.RemotingPort;
            HttpPort = serverInfo.HttpPort;
            IsHttpEnabled = serverInfo.IsHttpEnabled;
            HttpsPort = serverInfo.HttpsPort;
            IsHttpsEnabled = serverInfo.IsHttpsEnabled;
            IsCSPEEnabled = serverInfo.IsCSPEEnabled;
            ClientSideViewProfileStorage = serverInfo.ClientSideViewProfileStorage;
            IsOldArchiveUsed = serverInfo.IsOldArchiveUsed;
            IsServiceMode = serverInfo.IsServiceMode;
            IsFRReentranceMode = serverInfo.IsFRReentranceMode;
            IsFRPersonTrackingMode = serverInfo.IsFRPersonTrackingMode;
            IsFRPPEControlMode = serverInfo.IsFRPPEControlMode;
            PlatformID = serverInfo.PlatformID;
            LifeViewStatsPeriodSec = serverInfo.LifeViewStatsPeriodSec;
            InteractiveDomeUseOldAlgorithm = serverInfo.InteractiveDomeUseOldAlgorithm;
        }

        public override bool Equals(object obj)
        {
            if(this == obj)
            {
                return true;
            }

            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            ServerInfo info = (ServerInfo)obj;

            // IsProfessional is not compared, since it follows Edition when Edition is set through
            // its setter. Version and DotNETVersion are compared with Version's == operator, which
            // compares values.
            return _moduleLicenses.AreItemsEqual(info._moduleLicenses) &&
                   MaxCamerasCount == info.MaxCamerasCount && IsDemoMode == info.IsDemoMode &&
                   IsInDomain == info.IsInDomain && Edition == info.Edition && IsMonobrand == info.IsMonobrand &&
                   StartTime == info.StartTime && Version == info.Version && OSVersion == info.OSVersion &&
                   DotNETVersion == info.DotNETVersion && HostID == info.HostID &&
                   EnableArchiveRecompression == info.EnableArchiveRecompression && RemotingPort == info.RemotingPort &&
                   HttpPort == info.HttpPort && IsHttpEnabled == info.IsHttpEnabled && HttpsPort == info.HttpsPort &&
                   IsHttpsEnabled == info.IsHttpsEnabled && IsCSPEEnabled == info.IsCSPEEnabled &&
                   ClientSideViewProfileStorage == info.ClientSideViewProfileStorage &&
                   IsOldArchiveUsed == info.IsOldArchiveUsed && IsServiceMode == info.IsServiceMode &&
                   IsFRReentranceMode == info.IsFRReentranceMode &&
                   IsFRPersonTrackingMode == info.IsFRPersonTrackingMode &&
                   IsFRPPEControlMode == info.IsFRPPEControlMode && PlatformID == info.PlatformID &&
                   LifeViewStatsPeriodSec == info.LifeViewStatsPeriodSec &&
                   InteractiveDomeUseOldAlgorithm == info.InteractiveDomeUseOldAlgorithm;
        }

        public override int GetHashCode()
        {
            // Only HostID feeds the hash. Objects that Equals accepts share HostID, so they also
            // share a hash code.
            return HostID.GetHashCode();
        }

        public object Clone()
        {
            return new ServerInfo(this);
        }

        public bool AreServerAnalyticsPermited()
        {
            // Lite is never permitted, Standard is permitted only when IsMonobrand is set, and
            // every other edition is permitted. For example, Standard with IsMonobrand false gives
            // false, while Professional gives true.
            return !IsLite && (!IsStandard || IsMonobrand);
        }

        #region Работа со словарём "модуль - лицензия"

        /// <summary>
        /// Устанавливает информацию о лицензии для модуля
        /// </summary>
        /// <param name="moduleId">Код модуля</param>
        /// <param name="enabled">Признак, что модуль активен</param>
        public void SetModuleLicense(Guid moduleId, bool enabled)
        {
            // An enabled module stores 255 and a disabled one stores 0. The key stays in the
            // dictionary either way, but GetModuleEnabled returns false for the 0 entry.
            _moduleLicenses[moduleId] = enabled ? byte.MaxValue : (byte)0;
        }

        /// <summary>
        /// Устанавливает информацию о лицензии для модуля
        /// </summary>
        /// <param name="moduleId">Код модуля</param>
        /// <param name="cameraCount">Число камер, которые может обрабатывать модуль</param>
		public void SetModuleLicense(Guid moduleId, int cameraCount)
		{
			_moduleLicenses[moduleId] = cameraCount;
		}

        /// <summary>
        /// Возвращает информацию о числе камер, которые может обрабатывать модуль
        /// </summary>
        /// <param name="moduleId">Код модуля</param>
        /// <returns>Число камер</returns>
        public int GetModuleLicense(Guid moduleId)
        {
	        // An unknown module reads as 0, which GetModuleEnabled treats as not licensed.
	        if (!_moduleLicenses.ContainsKey(moduleId))
	        {
		        return 0;
	        }

			int lic = _moduleLicenses[moduleId];
			if (moduleId == FRCameraModule.ModuleID)
			{
				// For the FR module, the count returned comes from
				// FRCameraModule.GetTotalLicenseCount, applied to the stored value cast to ushort,
				// rather than from the raw number.
				lic = FRCameraModule.GetTotalLicenseCount((ushort)lic);
			}
			return lic;
        }

		/// <summary>
		/// Возвращает информацию о лицензии FaceRecognition
		/// </summary>
		/// <returns>FaceRecognition license</returns>
		public FRLicenseInfo GetFRModuleLicense()
		{
			Guid moduleId = FRCameraModule.ModuleID;

			if (_moduleLicenses.ContainsKey(moduleId))
			{
				return FRCameraModule.UnpackLicense((ushort)_moduleLicenses[moduleId]);
			}

			return new FRLicenseInfo();
		}

		/// <summary>
		/// Возвращает информацию о лицензии LicensePlateRecognition
		/// </summary>
		/// <returns>LicensePlateRecognition license</returns>
		public LPRLicenseInfo GetLPRModuleLicense()
		{
			Guid moduleId1 = LPRCameraModule.ModuleID;
			Guid moduleId2 = LPRCameraModule.FlagsBlockID;
			bool inDict = _moduleLicenses.ContainsKey(moduleId1);
			bool inDict2 = _moduleLicenses.ContainsKey(moduleId2);

			// The flags entry is read only when the main LPR entry exists, and a missing flags
			// entry becomes 0. Each value is cast to byte, which keeps its low 8 bits, before the
			// pair is unpacked.
			if (inDict)
			{
				int value1 = _moduleLicenses[moduleId1];
				int value2 = inDict2 ? _moduleLicenses[moduleId2] : 0;

				return LPRCameraModule.UnpackLicense(new[] { (byte)value1, (byte)value2 });
			}

			return new LPRLicenseInfo();
		}

        /// <summary>
        /// Возвращает информацию о том, лицензирован ли модуль
        /// </summary>
        /// <param name="moduleId">Код модуля</param>
        public bool GetModuleEnabled(Guid moduleId)
        {
            // Zero and negative stored values both count as not enabled; for the FR module, the
            // decoded total is tested instead.
            return GetModuleLicense(moduleId) > 0;
        }

        /// <summary>
        /// Возвращает коды всех активированных модулей
        /// </summary>
        public List<Guid> GetAllEnabledModuleIDs()
        {
            List<Guid> moduleIds = new List<Guid>();

            // Every key is tested through GetModuleEnabled, so modules stored with 0 are left out
            // of the result.
            foreach (var moduleId in _moduleLicenses.Keys)
            {
                if (GetModuleEnabled(moduleId))
                {
                    moduleIds.Add(moduleId);
                }
            }

            return moduleIds;
        }

        #endregion

        #region Serialization support

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // When AreAdvancedEditionsSupported rejects Version, a stream with IsProfessional set
            // and Edition at its default gets Edition set to Professional. The setter then
            // recomputes IsProfessional.
            if (!OldVersionSupportHelper.AreAdvancedEditionsSupported(Version) && IsProfessional && Edition == default(LicenseStateEdition))
            {
                Edition = LicenseStateEdition.Professional;
            }
        }

        #endregion
	}
}
