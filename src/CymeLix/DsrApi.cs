using System.Runtime.InteropServices;

namespace CymeLix
{
    /// <summary>
    /// Coclass interface: casting a DsrApiClass to it, or creating it with new, reaches the COM
    /// object through IDsrApi.
    /// </summary>
    [ComImport]
    [Guid("BDB15C48-B756-4463-BAAD-7935DC57FA7E")]
    [CoClass(typeof(DsrApiClass))]
    public interface DsrApi : IDsrApi
    {
    }
}
