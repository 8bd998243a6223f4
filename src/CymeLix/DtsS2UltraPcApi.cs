using System.Runtime.InteropServices;

namespace CymeLix
{
    /// <summary>
    /// Coclass interface: casting a DtsS2UltraPcApiClass to it, or creating it with new, reaches the COM
    /// object through IDtsS2UltraPcApi.
    /// </summary>
    [ComImport]
    [Guid("3FFE1886-991C-423F-B3A7-E0E2FE8CCF40")]
    [CoClass(typeof(DtsS2UltraPcApiClass))]
    public interface DtsS2UltraPcApi : IDtsS2UltraPcApi
    {
    }
}
