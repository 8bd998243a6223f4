/*
 * Lets managed code call a native audio-effect object through a COM dual interface. Each effect
 * toggle has an Enable/Get pair, and each numeric setting has a Set/Get pair. The Is...Changed
 * members take a property key and write a value back. Only Initialize receives a device id; no
 * other member carries one. No member sets PreserveSig, so a failing HRESULT from the native
 * object is thrown as a COMException instead of being returned.
 */
using System;
using System.Runtime.InteropServices;
using CymeLix;

namespace CymeLix
{
    /// <summary>
    /// The Guid is the interface id the runtime queries for when a COM object is cast to this type.
    /// The member order fixes the vtable slots that follow IDispatch, so a member must not be
    /// reordered, inserted or removed unless the native side matches.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("E9B5E130-9157-43C5-8000-0EC6F5C90EBD")]
    public interface IDmsApi
    {
        [DispId(1)]
        void Initialize([In][MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId);

        [DispId(2)]
        void EnableDolbyPrologic([In] int fEnable);

        [DispId(3)]
        void GetDolbyPrologic(out int pfEnable);

        [DispId(4)]
        void EnableDolbyVirtualSpeaker([In] int fEnable);

        [DispId(5)]
        void GetDolbyVirtualSpeaker(out int pfEnable);

        [DispId(6)]
        void EnableDolbyHeadphone([In] int fEnable);

        [DispId(7)]
        void GetDolbyHeadphone(out int pfEnable);

        [DispId(8)]
        void EnableDolbyDigitalLive([In] int fEnable);

        [DispId(9)]
        void GetDolbyDigitalLive(out int pfEnable);

        [DispId(10)]
        void EnablePanorama([In] int fEnable);

        [DispId(11)]
        void GetPanorama(out int pfEnable);

        /// <summary>
        /// Unsigned settings such as this width pass through unchanged as 32-bit values, and the
        /// managed side checks no range.
        /// </summary>
        [DispId(12)]
        void SetCenterWidth([In] uint dwCenterWidth);

        [DispId(13)]
        void GetCenterWidth(out uint pdwCenterWidth);

        [DispId(14)]
        void SetDimension([In] uint dwDimension);

        [DispId(15)]
        void GetDimension(out uint pdwDimension);

        [DispId(16)]
        void SetPrologicMode([In] uint dwMode);

        [DispId(17)]
        void GetPrologicMode(out uint pdwMode);

        [DispId(18)]
        void SetVirtualSpeakerMode([In] uint dwMode);

        [DispId(19)]
        void GetVirtualSpeakerMode(out uint pdwMode);

        [DispId(20)]
        void SetDolbyHeadphoneMode([In] uint dwMode);

        [DispId(21)]
        void GetDolbyHeadphoneMode(out uint pdwMode);

        [DispId(22)]
        void GetHeadphoneMode(out int pfHeadphoneMode);

        /// <summary>
        /// The key is passed by value as the 20-byte _tagpropertykey, and the result comes back
        /// only through the out parameter.
        /// </summary>
        [DispId(23)]
        void IsEnableDolbyPrologicChanged([In] _tagpropertykey key, out int pfEnabled);

        [DispId(24)]
        void IsEnableDolbyVirtualSpeakerChanged([In] _tagpropertykey key, out int pfEnabled);

        [DispId(25)]
        void IsEnableDolbyHeadphoneChanged([In] _tagpropertykey key, out int pfEnabled);

        [DispId(26)]
        void IsEnablePanoramaChanged([In] _tagpropertykey key, out int pfEnabled);

        [DispId(27)]
        void IsCenterWidthChanged([In] _tagpropertykey key, out uint pdwCenterWidth);

        [DispId(28)]
        void IsDimensionChanged([In] _tagpropertykey key, out uint pdwDimension);

        [DispId(29)]
        void IsPrologicModeChanged([In] _tagpropertykey key, out uint pdwMode);

        [DispId(30)]
        void IsVirtualSpeakerModeChanged([In] _tagpropertykey key, out uint pdwMode);

        [DispId(31)]
        void IsDolbyHeadphoneModeChanged([In] _tagpropertykey key, out uint pdwMode);
    }
}
