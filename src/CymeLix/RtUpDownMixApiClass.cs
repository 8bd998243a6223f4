/*
 * Creatable COM class for IRtUpDownMixApi, whose object is created by its class Guid when
 * constructed with new. ClassInterfaceType.None generates no class interface, so every call goes
 * through the implemented interfaces.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CymeLix;

namespace CymeLix
{
    [ComImport]
    [Guid("A5A63314-41AC-484F-85B8-FC15335C24CF")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class RtUpDownMixApiClass : IRtUpDownMixApi, RtUpDownMixApi
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Initialize([In][MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId);

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetUpDownMix();

        /// <summary>
        /// bStatus is a plain 32-bit int passed as given, with no bool conversion.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetUpDownMix([In] int bStatus);
    }
}
