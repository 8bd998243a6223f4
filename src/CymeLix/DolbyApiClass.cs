/*
 * Declares a COM-creatable class of extern stubs whose Initialize takes no arguments. Each getter
 * instead names its device through its own LPWStr id and writes its result to an out parameter, so
 * the device is chosen per call.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;
using System.Timers;
using System.Runtime.InteropServices.ComTypes;

namespace CymeLix
{
	[ComImport]
	[Guid("6201C0B0-A1DC-4AE2-9665-8DAB2E380073")]
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class DolbyApiClass : IDolbyApi, DolbyApi
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Initialize();

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetDolbyPCEE([In][MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId, out uint dwDolbyPCEE);

		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetHeadphoneMode([In][MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId, out int pfHeadphoneMode);

	}
}
