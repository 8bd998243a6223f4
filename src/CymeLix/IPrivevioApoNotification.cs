/*
 * Binds to a device through Initialize and accepts a callback object through
 * RegisterNotificationCallback; the same object is later passed to UnregisterNotificationCallback.
 */
using System;
using System.Runtime.InteropServices;
using CymeLix;

namespace CymeLix
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("C4B85D3D-9573-4864-96C5-FA7ABF303F1E")]
    public interface IPrivevioApoNotification
    {
        [DispId(1)]
        void Initialize([In][MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId);

        /// <summary>
        /// Interface marshaling hands over the IPrivevioApoNotificationClient pointer, so a managed
        /// implementer is exposed through a COM callable wrapper.
        /// </summary>
        [DispId(2)]
        void RegisterNotificationCallback([In][MarshalAs(UnmanagedType.Interface)] IPrivevioApoNotificationClient pNotify);

        [DispId(3)]
        void UnregisterNotificationCallback([In][MarshalAs(UnmanagedType.Interface)] IPrivevioApoNotificationClient pNotify);
    }
}
