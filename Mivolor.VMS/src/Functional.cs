/*
 * Declares a one-argument delegate, contravariant in its input and covariant in its result.
 */
namespace Mivolor.VMS
{
    public delegate TResult OneArgFunc<in T, out TResult>(T arg);
}
