/*
 * Creatable COM class behind IPrivevioApoNotification. Using new creates the native object by the
 * class Guid. The extern members have no managed body, so the runtime forwards each call through
 * the interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CymeLix
{
    [ComImport]
    [Guid("0E249A19-94DF-418A-9191-41D1FA0F3C2E")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PrivevioApoNotificationClass : IPrivevioApoNotification, PrivevioApoNotification
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Initialize([In][MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId);

        /// <summary>
        /// The parameter type requires an IPrivevioApoNotificationClient, whose COM interface
        /// pointer is passed to the native object.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RegisterNotificationCallback([In][MarshalAs(UnmanagedType.Interface)] IPrivevioApoNotificationClient pNotify);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UnregisterNotificationCallback([In][MarshalAs(UnmanagedType.Interface)] IPrivevioApoNotificationClient pNotify);
    }
}
