/*
 * Creatable COM class for IMaxxAudioApi. Using new makes the runtime create the native object by
 * the class Guid, and each extern method, which has no managed body, is forwarded to the matching
 * interface slot.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CymeLix;

namespace CymeLix
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("5B05A596-33CA-4D65-B6C8-42704CA9BE2A")]
    public class MaxxAudioApiClass : IMaxxAudioApi, MaxxAudioApi
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetCurrentMode();

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetCurrentMode([In] int nMode);
    }
}
