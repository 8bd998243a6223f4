/*
 * Two-member COM dual interface that reads and writes one integer mode; GetCurrentMode returns it
 * directly and failures are raised as exceptions.
 */
using System;
using System.Runtime.InteropServices;
using CymeLix;

namespace CymeLix
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("B8C3502C-5BAC-4B01-AB47-E3E9BFEA7D0C")]
    public interface IMaxxAudioApi
    {
        [DispId(1)]
        int GetCurrentMode();

        [DispId(2)]
        void SetCurrentMode([In] int nMode);
    }
}
