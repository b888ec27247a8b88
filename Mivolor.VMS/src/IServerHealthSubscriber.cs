/*
 * Receives ServerHealth updates; registered through IApiContext.RegisterServerHealthSubsciber.
 */
namespace Mivolor.VMS
{
    public interface IServerHealthSubscriber
    {
        void Process(ServerHealth serverHealth);
    }
}
