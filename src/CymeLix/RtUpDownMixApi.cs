using System.Runtime.InteropServices;

namespace CymeLix
{
    /// <summary>
    /// Coclass interface: casting a RtUpDownMixApiClass to it, or creating it with new, reaches the COM
    /// object through IRtUpDownMixApi.
    /// </summary>
    [ComImport]
    [Guid("90361AEF-24CF-43B4-A5F2-EA00BE4533BA")]
    [CoClass(typeof(RtUpDownMixApiClass))]
    public interface RtUpDownMixApi : IRtUpDownMixApi
    {
    }
}
