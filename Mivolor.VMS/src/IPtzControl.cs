/*
 * PTZ command surface keyed by camera Guid: step moves and zooms, continuous start/stop, advanced
 * operations, absolute positioning, plus Ping and Close.
 */
using System;

namespace Mivolor.VMS
{
    public interface IPtzControl
    {
        void PtzMove(Guid cameraId, PtzMoveSpeed speed, PtzMoveDirection direction);
        void PtzZoom(Guid cameraId, PtzZoomSpeed speed, PtzZoomDirection direction);
        /// <summary>
        /// The continuous move takes an int angle instead of a PtzMoveDirection, unlike PtzMove.
        /// </summary>
        void StartContiniousPtzMove(Guid cameraId, int angle, PtzMoveSpeed speed);
        void StopContiniousPtzMove(Guid cameraId);
        void StartContiniousPtzZoom(Guid cameraId, PtzZoomSpeed speed, PtzZoomDirection direction);
        void StopContiniousPtzZoom(Guid cameraId);
        void DoAdvancedOperation(Guid cameraId, PtzAdvancedOperation operation, int operationParam);
        void PerformAbsoluteMove(Guid cameraId, PtzAbsolutePosition position);
        PtzAbsolutePosition GetAbsolutePosition(Guid cameraId);
        void Ping();
        void Close();
    }
}
