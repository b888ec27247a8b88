/*
 * Wraps an external analytics module as a camera module by storing it as a serialized byte array
 * and rebuilding it on request. SetRealModule stores the serialized form and GetRealModule
 * deserializes it. Each GetRealModule call therefore returns a separate instance, and changes made
 * to that instance are lost unless they are stored again. This module always reports server-side
 * analytics, alarm level Alarm and event type External.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class ExternalCameraModule : CameraModule
    {
        private Guid _moduleId;
        private string _moduleName;
        private byte[] _realModuleData;


        // ===========================================================================================
		
		public override Guid ID { get { return _moduleId; } }

		public override bool IsServerAnalytics { get { return true; } }

		public override bool IsIndexable { get { return false; } }


		// ===========================================================================================
		
		public ExternalCameraModule(Guid moduleId, string moduleName, IExternalModule module)
		{
			AutoAlarm = true;
            _moduleId = moduleId;
            _moduleName = moduleName ?? string.Empty;
            // A null module is ignored, so the byte array stays null.
            SetRealModule(module);
		}

		public ExternalCameraModule(ExternalCameraModule module):base(module)
		{
            _moduleId = module._moduleId;
            _moduleName = module._moduleName;
            if (module._realModuleData != null)
            {
                // A new array is made and filled, so the clone and the source do not share the
                // stored bytes.
                _realModuleData = new byte[module._realModuleData.Length];
                Array.Copy(module._realModuleData, _realModuleData, module._realModuleData.Length);
            }
        }

        public override object Clone()
		{
			return new ExternalCameraModule(this);
        }

		public override bool Equals(object obj)
		{
			ExternalCameraModule item = obj as ExternalCameraModule;
			// If either side has no data, both must have none. Otherwise the two arrays are
			// compared item by item.
			return item != null && base.Equals(item) 
                && (_realModuleData == null || item._realModuleData == null ? _realModuleData == item._realModuleData : _realModuleData.AreItemsEqual(item._realModuleData));
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		public override CameraAlarmLevel GetAlarmLevel(CameraEventInfo info)
		{
			return CameraAlarmLevel.Alarm;
		}

		public override CameraEventType? GetEventType()
		{
			return CameraEventType.External;
		}

		public override string GetModuleName()
		{
			return _moduleName;
        }

        public IExternalModule GetRealModule()
        {
            try
            {
                return (IExternalModule)Kernel.DeserializeObject(_realModuleData);
            }
            catch (Exception err)
            {
                DebugLog.Errors.WriteError("Cannot load external analytics module.", err);
                // A failure is logged and reported as null instead of being thrown.
                return null;
            }
        }

        public void SetRealModule(IExternalModule value)
        {
            if (value == null)
                return;

            try
            {
                _realModuleData = Kernel.SerializeObject(value);
            }
            catch (Exception err)
            {
                // On failure the previously stored bytes remain in place.
                DebugLog.Errors.WriteError("Cannot save external analytics module.", err);
            }
        }
    }
}
