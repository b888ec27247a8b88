/*
 * Add, change or delete operation kinds, plus a handler delegate taking an ObjectOperation.
 */
namespace Mivolor.VMS
{
    public delegate void ObjectOperationEventHandler(ObjectOperation operation);

    public enum ObjectOperationType
    {
        Add,
        Change,
        Delete
    }
}
