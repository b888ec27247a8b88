/*
 * Read-only Name; IApiContext uses it for name-based configuration lookup.
 */
namespace Mivolor.VMS
{
    public interface INamed
    {
        string Name { get; }
    }
}
