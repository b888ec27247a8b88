/*
 * Receives CameraEvent objects; registered through IApiContext.RegisterEventSubsciber.
 */
namespace Mivolor.VMS
{
    public interface IEventSubscriber
    {
        void Process(CameraEvent cameraEvent);
    }
}
