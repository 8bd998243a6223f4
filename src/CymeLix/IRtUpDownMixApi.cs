/*
 * Binds to a device through Initialize and reads or writes one integer status; GetUpDownMix
 * returns the value directly rather than through an out parameter.
 */
using System;
using System.Runtime.InteropServices;
using CymeLix;

namespace CymeLix
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("90361AEF-24CF-43B4-A5F2-EA00BE4533BA")]
    public interface IRtUpDownMixApi
    {
        [DispId(1)]
        void Initialize([In][MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId);

        [DispId(2)]
        int GetUpDownMix();

        [DispId(3)]
        void SetUpDownMix([In] int bStatus);
    }
}
