/*
 * Holds a camera's modules and keeps at most one module per ID, because Set removes any module
 * with the same ID before adding. Modules can be looked up by ID or by event type. A copy goes
 * through CloneAllItems, so its list does not share the original list, and equality compares the
 * two lists item by item through AreItemsEqual. The Contains queries scan the list for analytics
 * and indexing flags, with the loud-sound and motion modules handled specially.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraModuleCollection : ICloneable
    {
        public int Count => _modules.Count;

        private List<CameraModule> _modules = new List<CameraModule>();

        public CameraModuleCollection()
        { }

        public CameraModuleCollection(CameraModuleCollection mcc)
        {
            if (mcc == null)
                throw new ArgumentNullException();
            _modules = mcc._modules.CloneAllItems();
        }

        public object Clone() => new CameraModuleCollection(this);

        public override bool Equals(object obj)
        {
            if (!(obj is CameraModuleCollection))
                return false;
            CameraModuleCollection mcc = (CameraModuleCollection)obj;
            return _modules.AreItemsEqual(mcc._modules);
        }

        /// <summary>
        /// The hash depends only on the count, so any two collections with the same number of
        /// modules share a hash.
        /// </summary>
        public override int GetHashCode() => _modules.Count.GetHashCode();

        public bool Contains(Guid moduleId) => Get(moduleId) != null;

        public void Set(CameraModule module)
        {
            if (module == null)
                throw new ArgumentNullException();
            // Removing first keeps IDs unique; the new module always goes to the end of the list.
            Remove(module.ID);
            _modules.Add(module);
        }

        public CameraModule Get(Guid moduleId) => _modules.Search(moduleId);

        public List<CameraModule> ToList() => new List<CameraModule>(_modules);

        /// <summary>
        /// Returns the first module in list order whose event type matches, or null if none does; a
        /// module whose event type is null never matches.
        /// </summary>
        public CameraModule Get(CameraEventType eventType) => _modules.Find(m => m.GetEventType() == eventType);

        public List<ExternalCameraModule> GetExternal()
        {
            var result = new List<ExternalCameraModule>();
            foreach (CameraModule module in _modules)
            {
                if (module is ExternalCameraModule)
                    result.Add((ExternalCameraModule)module);
            }
            return result;
        }

        public void Remove(Guid moduleId) => _modules.RemoveAll(c => c.ID == moduleId);

        public void Clear() => _modules.Clear();

        /// <summary>
        /// The loud-sound module never counts here. With includeMotion false the motion module is
        /// skipped as well, so a list holding only motion and loud-sound modules returns false.
        /// </summary>
        public bool ContainsServerVideoAnalytics(bool includeMotion = true)
        {
            foreach (CameraModule module in _modules)
            {
                if (module.IsServerAnalytics && module.ID != LoudSoundCameraModule.ModuleID)
                {
                    if (includeMotion || module.ID != MotionCameraModule.ModuleID)
                        return true;
                }
            }
            return false;
        }

        public bool ContainsServerAudioAnalytics() => Contains(LoudSoundCameraModule.ModuleID);

        public bool ContainsIndexable()
        {
            foreach (CameraModule module in _modules)
            {
                if (module.IsIndexable)
                    return true;
            }
            return false;
        }
    }
}
