/*
 * Serializable, COM-visible stretch modes; DoNotStretch is zero and Automatic is three.
 */
using System;
using System.Runtime.InteropServices;

namespace Mivolor.VMS
{
    [Serializable]
    [ComVisible(true)]
    public enum ImageStretchType
    {
        DoNotStretch,
        WithRatio,
        NoRatio,
        Automatic
    }
}
