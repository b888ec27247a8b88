/*
 * Disposable matcher returning a float score for two descriptor byte arrays.
 */
using System;

namespace Mivolor.VMS
{
    public interface IFRInternalDescriptorMatcher : IDisposable
    {
        float Match(byte[] descriptorA, byte[] descriptorB);
    }
}
