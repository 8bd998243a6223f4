using System.Runtime.InteropServices;

namespace CymeLix
{
    /// <summary>
    /// Coclass interface: casting a MaxxAudioApiClass to it, or creating it with new, reaches the COM
    /// object through IMaxxAudioApi.
    /// </summary>
    [ComImport]
    [Guid("B8C3502C-5BAC-4B01-AB47-E3E9BFEA7D0C")]
    [CoClass(typeof(MaxxAudioApiClass))]
    public interface MaxxAudioApi : IMaxxAudioApi
    {
    }
}
