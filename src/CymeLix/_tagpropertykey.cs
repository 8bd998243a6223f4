/*
 * Native property key layout: a Guid then a 32-bit id, 20 bytes in all.
 */
using System;
using System.Runtime.InteropServices;

namespace CymeLix
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct _tagpropertykey
    {
        public Guid fmtid;
        public uint pid;
    }
}
