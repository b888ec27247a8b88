/*
 * Status snapshot getters for disks, cameras, logged users and the server, obtained through
 * IFactory.GetStatistics.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Mivolor.VMS
{
    [Obfuscation(Exclude = true)]
    public interface IStatistics
    {
        List<DiskStatus> GetDisks();
        List<CameraStatus> GetCameras();
        List<LoggedUser> GetLoggedUsers();
        ServerStatus GetServerStatus();
    }
}
