/*
 * IUnknown-based callback interface, not dispatchable, so its single method occupies the first
 * vtable slot after IUnknown's three.
 */
using System;
using System.Runtime.InteropServices;
using CymeLix;

namespace CymeLix
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    [Guid("A946DB9E-5685-4938-81D5-291E6A31D8D5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPrivevioApoNotificationClient
    {
        void OnPropertyValueChanged([In] uint dwNotify);
    }
}
