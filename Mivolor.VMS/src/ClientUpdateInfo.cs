/*
 * Serializable flags and format describing an available, updatable or required client update.
 */
#region

using System;

#endregion

namespace Mivolor.VMS
{
    [Serializable]
    public class ClientUpdateInfo
    {
        public Boolean IsAvailable;
        public Boolean IsUpdatable;
        public Boolean IsRequired;
        public ClientUpdateFormat Format;
    }
}
