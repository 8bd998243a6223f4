using System.Runtime.InteropServices;

namespace CymeLix
{
    /// <summary>
    /// Coclass interface: casting a DmsApiClass to it, or creating it with new, reaches the COM
    /// object through IDmsApi.
    /// </summary>
    [ComImport]
    [Guid("E9B5E130-9157-43C5-8000-0EC6F5C90EBD")]
    [CoClass(typeof(DmsApiClass))]
    public interface DmsApi : IDmsApi
    {
    }
}
