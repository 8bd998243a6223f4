using System.Runtime.InteropServices;

namespace CymeLix
{
    /// <summary>
    /// Coclass interface: casting a DhtApiClass to it, or creating it with new, reaches the COM
    /// object through IDhtApi.
    /// </summary>
    [ComImport]
    [Guid("A2838F57-EB00-4F46-9567-A4C92AD7D730")]
    [CoClass(typeof(DhtApiClass))]
    public interface DhtApi : IDhtApi
    {
    }
}
