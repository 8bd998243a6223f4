/*
 * Query methods here take the device id on every call instead of binding it once, and they return
 * results through out parameters. Initialize takes no arguments.
 */
using System;
using System.Runtime.InteropServices;
using CymeLix;

namespace CymeLix
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("4EB57548-5257-4765-8C29-17C4E6A3FF00")]
    public interface IDolbyApi
    {
        [DispId(1)]
        void Initialize();

        [DispId(2)]
        void GetDolbyPCEE([In][MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId, out uint dwDolbyPCEE);

        [DispId(3)]
        void GetHeadphoneMode([In][MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId, out int pfHeadphoneMode);
    }
}
