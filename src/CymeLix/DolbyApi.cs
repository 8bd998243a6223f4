using System.Runtime.InteropServices;

namespace CymeLix
{
    /// <summary>
    /// Coclass interface: casting a DolbyApiClass to it, or creating it with new, reaches the COM
    /// object through IDolbyApi.
    /// </summary>
    [ComImport]
    [Guid("4EB57548-5257-4765-8C29-17C4E6A3FF00")]
    [CoClass(typeof(DolbyApiClass))]
    public interface DolbyApi : IDolbyApi
    {
    }
}
