/*
 * Declares a COM-creatable class of extern stubs around one on/off setting. Initialize takes the
 * device id as an LPWStr, and EnableDolbySoundRoom and GetDolbySoundRoom write and read the flag
 * as an int. IsEnableDolbySoundRoomChanged takes a _tagpropertykey and reports the flag through an
 * out int.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;
using System.Timers;
using System.Runtime.InteropServices.ComTypes;

namespace CymeLix
{
	[ComImport]
	[Guid("048E5288-25FF-4552-BFE0-A9B7DE629CBA")]
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class DsrApiClass : IDsrApi, DsrApi
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Initialize([In][MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void EnableDolbySoundRoom([In] int fEnable);

		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetDolbySoundRoom(out int pfEnable);

		/// <summary>
		/// The headphone mode can only be read here; no member of this class sets it.
		/// </summary>
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetHeadphoneMode(out int pfHeadphoneMode);

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsEnableDolbySoundRoomChanged([In] _tagpropertykey key, out int pfEnabled);
	}
}
