/*
 * Keeps a process-wide store of classifier type namings behind a single lock, so concurrent
 * readers and writers each see a whole list. Lists pass through CloneAllItems on the way in and on
 * the way out, and GetNaming clones the item it finds.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    public static class PPEClassifierTypeNamingKeeper
    {
        private static object _syncRoot = new object();
        private static List<PPEClassifierTypeNaming> _namings = new List<PPEClassifierTypeNaming>();

        public static void SetNamings(List<PPEClassifierTypeNaming> namings)
        {
            if (namings == null)
                throw new ArgumentNullException();

            lock (_syncRoot)
            {
                _namings = namings.CloneAllItems();
            }
        }

        public static List<PPEClassifierTypeNaming> GetNamings()
        {
            lock (_syncRoot)
            {
                return _namings.CloneAllItems();
            }
        }

        public static PPEClassifierTypeNaming GetNaming(PPEClassifierType type)
        {
            lock (_syncRoot)
            {
                var result = _namings.Find((n) => (n.Type == type));
                // Returns a clone of the first naming with the given type, or null when there is
                // none.
                return (result == null) ? null : (PPEClassifierTypeNaming)result.Clone();
            }
        }
    }
}
