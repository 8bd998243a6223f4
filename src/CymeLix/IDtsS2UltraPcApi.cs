/*
 * Exposes a device-bound effect chain: Initialize takes the device id, Enable and Set members
 * write toggles and levels, and Get members read them back. Unlike the other interfaces here,
 * these getters return their value directly instead of through an out parameter. The Is...Changed
 * members take a property key and report a value through out.
 */
using System;
using System.Runtime.InteropServices;
using CymeLix;

namespace CymeLix
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("3FFE1886-991C-423F-B3A7-E0E2FE8CCF40")]
    public interface IDtsS2UltraPcApi
    {
        [DispId(1)]
        void Initialize([In][MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId);

        [DispId(2)]
        void EnableS2UltraPc([In] int bEnabled);

        /// <summary>
        /// PreserveSig is not set, so this int return maps to the native method's retval out
        /// parameter, and a failing HRESULT throws a COMException.
        /// </summary>
        [DispId(3)]
        int GetS2UltraPc();

        [DispId(4)]
        void SetNeoPcMode([In] int nNeoMode);

        [DispId(5)]
        int GetNeoPcMode();

        [DispId(6)]
        void EnableBassEnhancement([In] int bEnabled);

        [DispId(7)]
        int GetBassEnhancement();

        /// <summary>
        /// Gains are signed 32-bit ints passed unchanged; the managed side imposes no range.
        /// </summary>
        [DispId(8)]
        void SetBassEnhancementGain([In] int nGain);

        [DispId(9)]
        int GetBassEnhancementGain();

        [DispId(10)]
        void EnableDialogClarity([In] int bEnabled);

        [DispId(11)]
        int GetDialogClarity();

        [DispId(12)]
        void SetDialogClarityGain([In] int nGain);

        [DispId(13)]
        int GetDialogClarityGain();

        [DispId(14)]
        void EnableLfeMixing([In] int bEnabled);

        [DispId(15)]
        int GetLfeMixing();

        /// <summary>
        /// These change queries occupy the slots right after GetLfeMixing, so they must stay after
        /// every getter and setter to keep the vtable aligned.
        /// </summary>
        [DispId(16)]
        void IsEnableS2UltraPcChanged([In] _tagpropertykey key, out int pbEnabled);

        [DispId(17)]
        void IsNeoPcModeChanged([In] _tagpropertykey key, out int pnNeoMode);

        [DispId(18)]
        void IsEnableBassEnhancementChanged([In] _tagpropertykey key, out int pbEnabled);

        [DispId(19)]
        void IsBassEnhancementGainChanged([In] _tagpropertykey key, out int pnGain);

        [DispId(20)]
        void IsEnableDialogClarityChanged([In] _tagpropertykey key, out int pbEnabled);

        [DispId(21)]
        void IsDialogClarityGainChanged([In] _tagpropertykey key, out int pnGain);

        [DispId(22)]
        void IsEnableLfeMixingChanged([In] _tagpropertykey key, out int pbEnabled);
    }
}
