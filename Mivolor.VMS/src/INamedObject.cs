namespace Mivolor.VMS
{
    /// <summary>
    /// An object with both an ID and a name, as the sorting and lookup code needs them.
    /// </summary>
    public interface INamedObject : IObject, INamed
    {
    }
}
