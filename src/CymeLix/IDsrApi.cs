/*
 * A COM dual interface with one effect toggle bound to a device through Initialize, plus a
 * headphone-mode query and a property-key change query. Calls reach the native object through
 * vtable slots in declaration order.
 */
using System;
using System.Runtime.InteropServices;
using CymeLix;

namespace CymeLix
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("BDB15C48-B756-4463-BAAD-7935DC57FA7E")]
    public interface IDsrApi
    {
        [DispId(1)]
        void Initialize([In][MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId);

        [DispId(2)]
        void EnableDolbySoundRoom([In] int fEnable);

        [DispId(3)]
        void GetDolbySoundRoom(out int pfEnable);

        [DispId(4)]
        void GetHeadphoneMode(out int pfHeadphoneMode);

        [DispId(5)]
        void IsEnableDolbySoundRoomChanged([In] _tagpropertykey key, out int pfEnabled);
    }
}
