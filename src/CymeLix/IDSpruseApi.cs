/*
 * Declares a dual COM interface that pairs on/off settings and numeric levels with getters, plus
 * IsXxxChanged members that take a _tagpropertykey. The getters return their value directly, with
 * the interop layer mapping it from the native output argument. The IsXxxChanged members write
 * through out parameters, except IsNatureBassBoostChanged, which uses ref. Method order defines
 * the vtable layout for early-bound calls, and the DispIds serve IDispatch callers.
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
	/// <summary>
	/// FDual and FDispatchable mean the object is reachable both through the vtable and through
	/// IDispatch. With no InterfaceType attribute the interop layer treats the interface as dual,
	/// so reordering or inserting methods shifts every later vtable slot.
	/// </summary>
	[ComImport]
	[Guid("500AE005-8E20-4781-BBF9-96A640AB421A")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IDSpruseApi
	{
		/// <summary>
		/// 初始化 DSPRUSE
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Initialize([In][MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId);

		/// <summary>
		/// Returns a uint, and this interface has no setter and no change-query member for it.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		uint GetPceeSku();

		/// <summary>
		/// 设置音效空间扩散
		/// </summary>
		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void EnableSoundSpaceExpander([In] int bEnabled);

		/// <summary>
		/// 获取音效空间扩散
		/// </summary>
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		int GetSoundSpaceExpander();

		/// <summary>
		/// 设置自然低音
		/// </summary>
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void EnableNatureBass([In] int bEnabled);

		/// <summary>
		/// 获取自然低音
		/// </summary>
		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		int GetNatureBass();

		/// <summary>
		/// 设置杜比耳机
		/// </summary>
		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void EnableDolbyHeadphone([In] int bEnabled);

		/// <summary>
		/// 获取杜比耳机
		/// </summary>
		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		int GetDolbyHeadphone();

		/// <summary>
		/// 设置杜比 Prologic IIx
		/// </summary>
		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void EnablePrologicIIx([In] int bEnabled);

		/// <summary>
		/// 获取杜比 Prologic IIx
		/// </summary>
		[DispId(10)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		int GetPrologicIIx();

		/// <summary>
		/// 设置 Prologic IIx 中置宽度
		/// </summary>
		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetCenterWidth([In] uint dwCenterWidth);

		/// <summary>
		/// 获取 Prologic IIx 中置宽度
		/// </summary>
		[DispId(12)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		uint GetCenterWidth();

		/// <summary>
		/// 设置杜比 Prologic IIx 维度
		/// </summary>
		[DispId(13)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetDimension([In] uint dwDimension);

		/// <summary>
		/// 取得杜比 Prologic IIx 维度
		/// </summary>
		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		uint GetDimension();

		/// <summary>
		/// 设置自然低音提升
		/// </summary>
		[DispId(15)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetNatureBassBoost([In] uint nBoost);

		/// <summary>
		/// 获取自然低音提升
		/// </summary>
		[DispId(16)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		uint GetNatureBassBoost();

		/// <summary>
		/// Takes the key by value, and the callee assigns the flag to pbEnabled. Since PreserveSig
		/// is not set, a failing native result surfaces as an exception rather than a return value.
		/// </summary>
		[DispId(17)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void IsEnableSoundSpaceExpanderChanged([In] _tagpropertykey key, out int pbEnabled);

		[DispId(18)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void IsEnableNatureBassChanged([In] _tagpropertykey key, out int pbEnabled);

		[DispId(19)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void IsEnableDolbyHeadphoneChanged([In] _tagpropertykey key, out int pbEnabled);

		[DispId(20)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void IsEnablePrologicIIxChanged([In] _tagpropertykey key, out int pbEnabled);

		/// <summary>
		/// The width and dimension outputs are uint, the same type that GetCenterWidth and
		/// GetDimension return.
		/// </summary>
		[DispId(21)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void IsCenterWidthChanged([In] _tagpropertykey key, out uint pdwCenterWidth);

		[DispId(22)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void IsDimensionChanged([In] _tagpropertykey key, out uint pdwDimension);

		/// <summary>
		/// Unlike its siblings, pnBoost is ref, so the caller must pass an initialised uint. That
		/// value is sent in, and the callee may overwrite it on return.
		/// </summary>
		[DispId(23)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void IsNatureBassBoostChanged([In] _tagpropertykey key, ref uint pnBoost);
	}
}
