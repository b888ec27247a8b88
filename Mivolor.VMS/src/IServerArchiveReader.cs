/*
 * Disposable per-camera reader that takes a speed on each Read call and exposes CurrentTime and
 * IsDisposed.
 */
using System;

namespace Mivolor.VMS
{
    public interface IServerArchiveReader : IDisposable
    {
        DateTime CurrentTime { get; }
        Guid CameraID { get; }
        bool IsDisposed { get; }
        Frame Read(double speed);
    }
}
