using System.Runtime.InteropServices;

namespace CymeLix
{
    /// <summary>
    /// Coclass interface: casting a DSpruseApiClass to it, or creating it with new, reaches the COM
    /// object through IDSpruseApi.
    /// </summary>
    [ComImport]
    [Guid("500AE005-8E20-4781-BBF9-96A640AB421A")]
    [CoClass(typeof(DSpruseApiClass))]
    public interface DSpruseApi : IDSpruseApi
    {
    }
}
