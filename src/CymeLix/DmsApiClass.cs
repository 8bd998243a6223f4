/*
 * Declares a COM-creatable class in which every member is an extern InternalCall stub, so each
 * call goes to the native object named by the Guid attribute rather than to managed code.
 * Initialize is the only member that takes a device id. Most of the other members come in pairs
 * that write a setting and read it back, and the IsXxxChanged members take a _tagpropertykey and
 * report a value through an out parameter. Flags travel as int, and widths, dimensions and modes
 * travel as uint.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;
using System.Timers;
using System.Runtime.InteropServices.ComTypes;

namespace CymeLix
{
	/// <summary>
	/// ComImport with this Guid lets new DmsApiClass() create the native object by that CLSID.
	/// ClassInterfaceType.None means no class interface is generated, so callers reach the members
	/// through IDmsApi and DmsApi. Changing the Guid points creation at a different COM class.
	/// </summary>
	[ComImport]
	[Guid("B4928187-D2E3-4CFA-A2C2-A9C97B4956EA")]
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class DmsApiClass : IDmsApi, DmsApi
	{
		/// <summary>
		/// Marshals the device id as a pointer to a null-terminated UTF-16 string (LPWStr). None of
		/// the later calls in this class carry a device id of their own.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Initialize([In][MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId);

		/// <summary>
		/// The flag is a 32-bit int rather than bool, so the marshaller passes it unchanged. The
		/// getter at DispId 3 writes the same kind of int back.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void EnableDolbyPrologic([In] int fEnable);

		/// <summary>
		/// Because the parameter is out, the native side assigns the value, and callers need not
		/// initialise the variable before the call.
		/// </summary>
		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetDolbyPrologic(out int pfEnable);

		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void EnableDolbyVirtualSpeaker([In] int fEnable);

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetDolbyVirtualSpeaker(out int pfEnable);

		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void EnableDolbyHeadphone([In] int fEnable);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetDolbyHeadphone(out int pfEnable);

		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void EnableDolbyDigitalLive([In] int fEnable);

		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetDolbyDigitalLive(out int pfEnable);

		[DispId(10)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void EnablePanorama([In] int fEnable);

		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetPanorama(out int pfEnable);

		/// <summary>
		/// Widths, dimensions and modes are uint, so the type itself rules out negative values. No
		/// range beyond that is enforced in managed code.
		/// </summary>
		[DispId(12)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetCenterWidth([In] uint dwCenterWidth);

		[DispId(13)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetCenterWidth(out uint pdwCenterWidth);

		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetDimension([In] uint dwDimension);

		[DispId(15)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetDimension(out uint pdwDimension);

		[DispId(16)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetPrologicMode([In] uint dwMode);

		[DispId(17)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetPrologicMode(out uint pdwMode);

		[DispId(18)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetVirtualSpeakerMode([In] uint dwMode);

		[DispId(19)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetVirtualSpeakerMode(out uint pdwMode);

		[DispId(20)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetDolbyHeadphoneMode([In] uint dwMode);

		[DispId(21)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetDolbyHeadphoneMode(out uint pdwMode);

		/// <summary>
		/// Reads a headphone-mode flag through an out int. Unlike the Enable/Get pairs, this class
		/// has no setter for it.
		/// </summary>
		[DispId(22)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetHeadphoneMode(out int pfHeadphoneMode);

		/// <summary>
		/// The key is passed by value as an input, and the current flag comes back through
		/// pfEnabled. The IsXxxChanged members that follow repeat this shape, with uint outputs for
		/// width, dimension and the modes.
		/// </summary>
		[DispId(23)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsEnableDolbyPrologicChanged([In] _tagpropertykey key, out int pfEnabled);

		[DispId(24)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsEnableDolbyVirtualSpeakerChanged([In] _tagpropertykey key, out int pfEnabled);

		[DispId(25)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsEnableDolbyHeadphoneChanged([In] _tagpropertykey key, out int pfEnabled);

		[DispId(26)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsEnablePanoramaChanged([In] _tagpropertykey key, out int pfEnabled);

		[DispId(27)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsCenterWidthChanged([In] _tagpropertykey key, out uint pdwCenterWidth);

		[DispId(28)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsDimensionChanged([In] _tagpropertykey key, out uint pdwDimension);

		[DispId(29)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsPrologicModeChanged([In] _tagpropertykey key, out uint pdwMode);

		[DispId(30)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsVirtualSpeakerModeChanged([In] _tagpropertykey key, out uint pdwMode);

		[DispId(31)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsDolbyHeadphoneModeChanged([In] _tagpropertykey key, out uint pdwMode);
	}
}
