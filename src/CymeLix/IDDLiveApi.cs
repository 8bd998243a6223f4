/*
 * Declares a dual COM interface with three members: Initialize takes the device id as an LPWStr,
 * and EnableDolbyDigitalLive and GetDolbyDigitalLive set and read one int flag. Because the
 * interface is ComImport, declaration order fixes each method's vtable slot.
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
	[ComImport]
	[Guid("434BAB46-BCF6-4887-9AC0-8F6A59FF98B8")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IDDLiveApi
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Initialize([In][MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void EnableDolbyDigitalLive([In] int fEnable);

		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetDolbyDigitalLive(out int pfEnable);
	}
}
