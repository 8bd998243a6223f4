/*
 * Declares a dual COM interface around int flags. Initialize takes the device id as an LPWStr, and
 * two Enable/Get pairs write flags and read them back through out parameters. GetHeadphoneMode
 * reads a further flag, and IsEnableDolbyHomeTheaterChanged takes a _tagpropertykey. The
 * attributes are listed in a different order than in the other interfaces, which has no effect;
 * method order still sets the vtable slots.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.Win32.SafeHandles;
using System.Management;
using System.Security;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Timers;

namespace CymeLix
{
	[Guid("A2838F57-EB00-4F46-9567-A4C92AD7D730")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	public interface IDhtApi
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void Initialize([In][MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		void EnableDolbyHomeTheater([In] int fEnable);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		void GetDolbyHomeTheater(out int pfEnable);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		void EnableDolbyDigitalLive([In] int fEnable);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		void GetDolbyDigitalLive(out int pfEnable);

		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetHeadphoneMode(out int pfHeadphoneMode);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void IsEnableDolbyHomeTheaterChanged([In] _tagpropertykey key, out int pfEnabled);

	}
}
