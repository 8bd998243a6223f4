/*
 * Declares a COM-creatable class of extern stubs in which Initialize receives the device id as an
 * LPWStr and the settings come as Enable/Set and Get pairs. The getters return their value
 * directly as an int instead of through an out parameter, because the interop layer maps the
 * native trailing output argument to the return value. The IsXxxChanged members keep the
 * out-parameter shape.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;
using System.Timers;
using System.Runtime.InteropServices.ComTypes;

namespace CymeLix
{
	[ComImport]
	[Guid("9C4B415C-B076-43F4-928D-98D8B465087A")]
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class DtsS2UltraPcApiClass : IDtsS2UltraPcApi, DtsS2UltraPcApi
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Initialize([In][MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void EnableS2UltraPc([In] int bEnabled);

		/// <summary>
		/// Returns the flag directly as an int, in the same int form that EnableS2UltraPc accepts.
		/// </summary>
		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int GetS2UltraPc();

		/// <summary>
		/// Modes and gains in this class are signed int, unlike the uint used in DmsApiClass, so
		/// the type does not reject negative values.
		/// </summary>
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetNeoPcMode([In] int nNeoMode);

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int GetNeoPcMode();

		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void EnableBassEnhancement([In] int bEnabled);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int GetBassEnhancement();

		/// <summary>
		/// A gain written here is read back through GetBassEnhancementGain and reported by
		/// IsBassEnhancementGainChanged.
		/// </summary>
		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetBassEnhancementGain([In] int nGain);

		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int GetBassEnhancementGain();

		[DispId(10)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void EnableDialogClarity([In] int bEnabled);

		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int GetDialogClarity();

		[DispId(12)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetDialogClarityGain([In] int nGain);

		[DispId(13)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int GetDialogClarityGain();

		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void EnableLfeMixing([In] int bEnabled);

		[DispId(15)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int GetLfeMixing();

		/// <summary>
		/// Takes the key by value and returns the current flag through pbEnabled. The members below
		/// follow the same pattern, with pnNeoMode and pnGain carrying mode and gain values.
		/// </summary>
		[DispId(16)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsEnableS2UltraPcChanged([In] _tagpropertykey key, out int pbEnabled);

		[DispId(17)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsNeoPcModeChanged([In] _tagpropertykey key, out int pnNeoMode);

		[DispId(18)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsEnableBassEnhancementChanged([In] _tagpropertykey key, out int pbEnabled);

		[DispId(19)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsBassEnhancementGainChanged([In] _tagpropertykey key, out int pnGain);

		[DispId(20)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsEnableDialogClarityChanged([In] _tagpropertykey key, out int pbEnabled);

		[DispId(21)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsDialogClarityGainChanged([In] _tagpropertykey key, out int pnGain);

		[DispId(22)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsEnableLfeMixingChanged([In] _tagpropertykey key, out int pbEnabled);
	}
}
