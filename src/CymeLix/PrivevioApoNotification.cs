using System.Runtime.InteropServices;

namespace CymeLix
{
    /// <summary>
    /// Coclass interface: casting a PrivevioApoNotificationClass to it, or creating it with new, reaches the COM
    /// object through IPrivevioApoNotification.
    /// </summary>
    [ComImport]
    [Guid("C4B85D3D-9573-4864-96C5-FA7ABF303F1E")]
    [CoClass(typeof(PrivevioApoNotificationClass))]
    public interface PrivevioApoNotification : IPrivevioApoNotification
    {
    }
}
