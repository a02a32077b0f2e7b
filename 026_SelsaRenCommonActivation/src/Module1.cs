/*
 * Runs the load and unload steps of a mixed managed and native module, and provides low-level
 * helpers that read and write raw native memory at fixed byte offsets. Loading goes through
 * c(fn*), which keeps a failure message in a GCHandle stored in the state block, raises the shared
 * counter kp, and rolls back through a(fn*, Exception) if a later step throws. The unload handler
 * a(object, EventArgs) gives up that same count once. A nesting count in li surrounds calls to
 * a(object), ai() and aj(), and w and x rely on it before they allocate 32-slot encoded pointer
 * tables. The remaining helpers cover a vector of 2-byte characters kept as first/last/end
 * pointers at offsets 4, 8 and 12, a mapped-memory record, and a Blowfish-style 64-bit Feistel
 * cipher with big-endian byte packing.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1
{
	[FixedAddressValueType]
	internal static int hq;

	/// <summary>
	/// Set to zero by an().
	/// </summary>
	[FixedAddressValueType]
	internal static kd.a ht;

	/// <summary>
	/// Set to false by ar().
	/// </summary>
	[FixedAddressValueType]
	internal static bool hv;

	/// <summary>
	/// Set to zero by ap().
	/// </summary>
	[FixedAddressValueType]
	internal static kd.a hy;

	/// <summary>
	/// The unload handler does nothing while this is 0, and at() puts it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int ii;

	/// <summary>
	/// Set to zero by aq().
	/// </summary>
	[FixedAddressValueType]
	internal static kd.a il;

	/// <summary>
	/// Set to zero by ao().
	/// </summary>
	[FixedAddressValueType]
	internal static kd.a jq;

	/// <summary>
	/// Slot count of the table behind lc. w() sets it to 32 because its 128-byte block holds 32
	/// four-byte pointers.
	/// </summary>
	[FixedAddressValueType]
	internal static uint lb;

	/// <summary>
	/// Start of the 128-byte table that w() allocates. It is stored only as the value returned by
	/// _encode_pointer, so it has to go through _decode_pointer before it is dereferenced.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* lc;

	/// <summary>
	/// Set equal to lc when w() allocates the table, so both begin at the same encoded address.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* le;

	/// <summary>
	/// Raw GCHandle value. ak() turns it back into a GCHandle, and null means no handle is held.
	/// b(object) and ag() clear it before they call a(value).
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* lh;

	/// <summary>
	/// Nesting count raised by ag() and lowered by af() and z(). ai() runs on the decrement that
	/// brings it back to zero.
	/// </summary>
	[FixedAddressValueType]
	internal static int li;

	/// <summary>
	/// Runtime routine that returns an encoded form of p0. Only _decode_pointer recovers the
	/// original value, and w and x keep their table pointers only in this encoded form.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_encode_pointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _encode_pointer(void* p0);

	/// <summary>
	/// Inverse of _encode_pointer: p0 must be a value that _encode_pointer produced.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_decode_pointer")]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* _decode_pointer(void* p0);

	/// <summary>
	/// Returns the encoded form of null, which encoded fields have to be compared against instead
	/// of a raw null.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_encoded_null")]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* _encoded_null();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	public static extern unsafe void* p();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void c(int p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	public static extern void o();

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void a(uint p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void a(string p0, Exception p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void a(string p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void n();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void a(Exception p0, Exception p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void a(EventHandler p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void m();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void l();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int a(fk* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool a(ushort* p0, ushort* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern ushort k();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint a(sbyte* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool a(int* p0, int* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int j();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint a(fh.b* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void b(fh.a* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void a(fh.a* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public static extern unsafe void mk(fh* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe fh.a* a(fh* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U2)]
	public static extern unsafe char a(iq* p0, sbyte p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint a(fh.a** p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool c(fa* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int b(fa* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int a(fa* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int a(fa* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public static extern unsafe fh* a(fa* p0, fh* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public static extern unsafe void a(jr* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void a(cx* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ab* a(ab* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public static extern unsafe ab* a(ab* p0, ab* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void a(ab* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public static extern unsafe sbyte* b(ab* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint mq(ab* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe d2* a(d2* p0, char* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public static extern unsafe d2* a(d2* p0, d2* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void a(d2* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public static extern unsafe char* b(d2* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint mr(d2* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void a(x* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe f3* c(x* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void a(d5* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe s* c(d5* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public static extern unsafe gh* a(gh* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public static extern unsafe gh* a(gh* p0, uint p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe gh* b(gh* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe gr* b(gr* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe cx* a(cx* p0, int p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ab* a(cx* p0, ab* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe jr* a(jr* p0, int p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public static extern unsafe d2* a(jr* p0, d2* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public static extern unsafe iy* a(iy* p0, iy* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe e7* a(e7* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public static extern unsafe e7* a(e7* p0, e7* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void a(e7* p0, char* p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe char* a(e7* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int a(f3* p0, sbyte p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public static extern unsafe void b(f3* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ushort a(s* p0, [MarshalAs(UnmanagedType.U2)] char p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void b(s* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe sbyte b(x* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void a(f3* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void a(s* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe gh* a(x* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public static extern unsafe gr* b(d5* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void a(gh* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void a(gr* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public static extern unsafe uint ms(e7* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public static extern unsafe int a(f3* p0, sbyte* p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U2)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe char a(d5* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe sbyte* a(i0* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int a(sbyte* p0, uint p1, sbyte* p2, uint p3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void a(ds* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public static extern unsafe ds* a(ds* p0, ds* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ds* a(ds* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool i();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern int h();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	public static extern uint g();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint f();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern void c(uint p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int a(void* p0, uint* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	public static extern unsafe uint a(void* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int a(char* p0, char* p1, dk* p2, dk* p3, int p4, uint p5, void* p6, char* p7, du* p8, it* p9);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe gr* a(gr* p0, d2* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	public static extern unsafe int a(gc* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int a(gc* p0, sbyte* p1, uint p2, uint p3, gc** p4);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int a(char* p0, uint p1, char* p2, uint p3);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint a(f2* p0, sbyte* p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void e();

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int d();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe long a(long* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int e(void* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint c();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe uint a(uint p0, void* p1, uint p2, uint p3, char* p4, uint p5, sbyte** p6);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void* d(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void b();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* mf(uint p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void a(void* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int a();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern unsafe int c(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int a(void* p0, void* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int a(void* p0, void* p1, int p2, void* p3);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* mp(uint p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void b(int p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void a(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe i0* a(i0* p0, i0* p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void a(void* p0, jn* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe i0* b(i0* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void b(void* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int a(void* p0, uint p1, void* p2, uint p3);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void a(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void mt(i0* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int a(uint p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int a(uint p0, uint p1, byte* p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int a(uint* p0, sbyte* p1, sbyte* p2, uint p3, uint p4);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	public static extern unsafe void* a(void* p0, uint p1, uint p2, uint p3, uint p4);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* a(uint p0, int p1, sbyte* p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	public static extern unsafe void* a(void* p0, dk* p1, uint p2, uint p3, uint p4, sbyte* p5);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	public static extern unsafe int mu(void* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe i0* a(i0* p0, sbyte** p1);

	/// <summary>
	/// True whenever gx holds any value other than uint.MaxValue. The byte round-trip yields the
	/// same result as a direct comparison.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool a3()
	{
		byte b;
		if (gx != uint.MaxValue)
		{
			b = 1;
		}
		else
		{
			b = 0;
		}
		return (byte)b != 0;
	}

	/// <summary>
	/// True only when gx equals 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool a2()
	{
		return (byte)((gx == 1) ? 1u : 0u) != 0;
	}

	/// <summary>
	/// True only when gx equals 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool a1()
	{
		return (byte)((gx == 0) ? 1u : 0u) != 0;
	}

	/// <summary>
	/// True whenever gr holds any value other than uint.MaxValue. This is the same test a3 applies
	/// to gx.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool a0()
	{
		byte b;
		if (gr != uint.MaxValue)
		{
			b = 1;
		}
		else
		{
			b = 0;
		}
		return (byte)b != 0;
	}

	/// <summary>
	/// Returns false only when gx is 0 or 1 and gr is uint.MaxValue. The three tests inline a3, a0,
	/// then a2 and a1. For example, gx = 1 with gr = uint.MaxValue gives false; gx = 5 gives true
	/// at the last test; gx = uint.MaxValue returns true at the first test.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool az()
	{
		byte b;
		if (gx != uint.MaxValue)
		{
			b = 1;
		}
		else
		{
			b = 0;
		}
		// If gx is uint.MaxValue, the first test already decides the result.
		if ((byte)b == 0)
		{
			return true;
		}
		byte b2;
		if (gr != uint.MaxValue)
		{
			b2 = 1;
		}
		else
		{
			b2 = 0;
		}
		// When gr has been set, the result is true no matter what gx holds.
		if ((byte)b2 != 0)
		{
			return true;
		}
		byte b3;
		// At this point gx is set and gr is not, so the result depends only on whether gx is
		// outside the values 0 and 1.
		if ((byte)((gx == 1) ? 1u : 0u) == 0 && (byte)((gx == 0) ? 1u : 0u) == 0)
		{
			b3 = 1;
		}
		else
		{
			b3 = 0;
		}
		return (byte)b3 != 0;
	}

	/// <summary>
	/// Ignores cookie and always returns 0.
	/// </summary>
	internal unsafe static int g(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True when ay() holds and kk is false, or when ax() holds, ko is false and gu is zero. f()
	/// clears kk and ko, and clears gu when kx is set, so a call to f() can change this result.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool aw()
	{
		byte b;
		if ((ay() && !kk) || (ax() && !ko && gu == (fd)0))
		{
			b = 1;
		}
		else
		{
			b = 0;
		}
		return (byte)b != 0;
	}

	/// <summary>
	/// Reports the current value of kn unchanged.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool av()
	{
		return kn;
	}

	/// <summary>
	/// Clearing ii disarms the unload handler a(object, EventArgs), which checks ii before doing
	/// anything.
	/// </summary>
	internal static void at()
	{
		ii = 0;
	}

	/// <summary>
	/// Clearing hq allows the unload handler's one-time Interlocked.Exchange to succeed again.
	/// </summary>
	internal static void @as()
	{
		hq = 0;
	}

	internal static void ar()
	{
		hv = false;
	}

	internal static void aq()
	{
		il = (kd.a)0;
	}

	internal static void ap()
	{
		hy = (kd.a)0;
	}

	internal static void ao()
	{
		jq = (kd.a)0;
	}

	internal static void an()
	{
		ht = (kd.a)0;
	}

	/// <summary>
	/// Stores this step's failure text in the state's GCHandle before it calls au(). If au()
	/// throws, a caller that catches the exception can read the text back through mb and report
	/// which step failed.
	/// </summary>
	internal unsafe static void i(fn* state)
	{
		a((af*)state, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		au();
	}

	/// <summary>
	/// Follows the same message-first pattern as i(fn*). The text is stored before a(object,
	/// EventArgs) is registered, so a failure during registration is reported with this message.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void e(fn* state)
	{
		a((af*)state, "The C++ module failed to load during registration for the unload events.\n");
		a(new EventHandler(a));
	}

	/// <summary>
	/// Wraps v() so that the rollback path in a(fn*, Exception) calls through am().
	/// </summary>
	internal static void am()
	{
		v();
	}

	/// <summary>
	/// Calls y() and clears kk and ko. Only when kx is set does it also call m(), zero gu and clear
	/// kx, so a second call skips that branch. It ignores cookie and always returns 0.
	/// </summary>
	internal unsafe static int f(void* cookie)
	{
		y();
		kk = false;
		if (kx)
		{
			m();
			gu = (fd)0;
			kx = false;
		}
		ko = false;
		return 0;
	}

	/// <summary>
	/// Unload handler registered by e(fn*). It acts only when ii is nonzero and it is the first
	/// caller to swap hq from 0 to 1; later events return at once. It releases one kp count, calls
	/// v(), and calls al() only if that release took kp to zero. For example, kp = 2 becomes 1 and
	/// al() is skipped, while kp = 1 becomes 0 and al() runs.
	/// </summary>
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void a(object sender, EventArgs e)
	{
		if (ii != 0 && Interlocked.Exchange(ref hq, 1) == 0)
		{
			// The decrement happens before v() so the zero test reflects this release alone and is
			// not affected by what v() does.
			bool flag = Interlocked.Decrement(ref kp) == 0;
			v();
			if (flag)
			{
				al();
			}
		}
	}

	/// <summary>
	/// Rollback used by c(fn*) after kp was raised. It gives back that count, runs am(), and calls
	/// al() if kp reached zero. If the rollback itself throws, both the exception that stopped
	/// loading and the new one are passed to a(Exception, Exception).
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void a(fn* state, Exception exception)
	{
		try
		{
			bool flag = Interlocked.Decrement(ref kp) == 0;
			am();
			if (flag)
			{
				al();
			}
		}
		catch (Exception ex)
		{
			a(exception, ex);
		}
		catch
		{
			// A throw of a non-Exception object has no Exception to pass, so null is reported in
			// its place.
			a(exception, (Exception)null);
		}
	}

	/// <summary>
	/// Main load path. It stores a generic failure message, raises kp exactly once, then calls
	/// d(state). On any throw, it rolls back the kp increment only if that increment happened, then
	/// reports whatever message the most recent step stored in the state handle, together with the
	/// exception.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void c(fn* state)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			a((af*)state, "The C++ module failed to load.\n");
			// The empty try with the increment in its finally, inside a prepared constrained
			// region, makes the kp increment and the flag update happen together, without an
			// asynchronous abort landing between them.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref kp);
				flag = true;
			}
			d(state);
		}
		catch (Exception ex)
		{
			// flag is true only if the finally block ran, so kp is never decremented for an
			// increment that did not happen.
			if (flag)
			{
				a(state, ex);
			}
			// The message is read after the rollback, so if the rollback throws, this line is not
			// reached and a(Exception, Exception) has already reported both exceptions.
			a(mb((af*)state), ex);
		}
		catch
		{
			if (flag)
			{
				a(state, (Exception)null);
			}
			a(mb((af*)state), (Exception)null);
		}
	}

	/// <summary>
	/// Allocates the message handle inside state and returns the same pointer, so the call can be
	/// chained where state is set up.
	/// </summary>
	internal unsafe static fn* b(fn* state)
	{
		b((af*)state);
		return state;
	}

	/// <summary>
	/// Frees the message handle that b(fn*) allocated.
	/// </summary>
	internal unsafe static void a(fn* state)
	{
		a((af*)state);
	}

	/// <summary>
	/// Allocates a normal GCHandle with no target and writes its value into the first 4 bytes of
	/// root. Storing it as int assumes 32-bit handle values. This must run before a(af*, string) or
	/// mb, and a(af*) must release it.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static af* b(af* root)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)root = (int)value.ToPointer();
		return root;
	}

	/// <summary>
	/// Frees the handle stored at root. Writing 0 afterwards leaves no stale handle value behind
	/// for a later read.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void a(af* root)
	{
		IntPtr value = new IntPtr(*(int*)root);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)root = 0;
	}

	/// <summary>
	/// Replaces the handle's target with text and keeps the same handle, so each load step can
	/// overwrite the previous step's message.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static af* a(af* root, string text)
	{
		IntPtr value = new IntPtr(*(int*)root);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = text;
		return root;
	}

	/// <summary>
	/// Returns the current message, or null if no text has been stored since b(af*) ran.
	/// </summary>
	internal unsafe static string mb(af* root)
	{
		IntPtr value = new IntPtr(*(int*)root);
		GCHandle gCHandle = (GCHandle)value;
		return (string)gCHandle.Target;
	}

	/// <summary>
	/// Returns the handle in lh boxed as a GCHandle, or null when lh is null. It does not fetch the
	/// object the handle points to.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ValueType ak()
	{
		if (lh != null)
		{
			return (ValueType)GCHandle.FromIntPtr(new IntPtr(lh));
		}
		return null;
	}

	/// <summary>
	/// Clears lh before passing value to a(object), so the old handle value is gone even if that
	/// call fails.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void b(object value)
	{
		lh = null;
		a(value);
	}

	/// <summary>
	/// True exactly when aj() returns a non-null reference.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ah()
	{
		byte b;
		if (aj() != null)
		{
			b = 1;
		}
		else
		{
			b = 0;
		}
		return (byte)b != 0;
	}

	/// <summary>
	/// When ah() is false, creates a fresh object, hands it to a(value) and restarts li at 0. Every
	/// call then adds one to li. For example, the first ag() from an empty state leaves li = 1 and
	/// a second call leaves li = 2.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void ag()
	{
		if (!ah())
		{
			object value = new object();
			lh = null;
			a(value);
			li = 0;
		}
		li++;
	}

	/// <summary>
	/// Counterpart of ag(). Only the decrement that brings li to exactly zero calls ai().
	/// </summary>
	[DebuggerStepThrough]
	internal static void af()
	{
		li--;
		if (li == 0)
		{
			ai();
		}
	}

	/// <summary>
	/// Monitor.Enter throws when its argument is null, so ac() is the variant to use when aj()
	/// might return null.
	/// </summary>
	[DebuggerStepThrough]
	internal static void ae()
	{
		Monitor.Enter(aj());
	}

	/// <summary>
	/// Must run on the thread that ran ae(), otherwise Monitor.Exit throws
	/// SynchronizationLockException.
	/// </summary>
	[DebuggerStepThrough]
	internal static void ad()
	{
		Monitor.Exit(aj());
	}

	/// <summary>
	/// Takes the lock only when ah() is true and reports whether it did. Call ab() only after ac()
	/// returned true, because Monitor.Exit throws when the calling thread does not own the lock.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ac()
	{
		bool result = false;
		if (ah())
		{
			Monitor.Enter(aj());
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Releases the lock only when ah() is true and returns whether it did. It mirrors ac().
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool ab()
	{
		bool result = false;
		if (ah())
		{
			Monitor.Exit(aj());
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Raises the nesting count through ag(), then reports whether aj() now returns an object.
	/// Every call increments li, whatever the result, so each call has to be matched by z() or
	/// af().
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool aa()
	{
		ag();
		return ah();
	}

	/// <summary>
	/// Has the same body as af(): it undoes one aa() or ag() and calls ai() when li reaches zero.
	/// </summary>
	[DebuggerStepThrough]
	internal static void z()
	{
		li--;
		if (li == 0)
		{
			ai();
		}
	}

	/// <summary>
	/// Returns 1 after it sets up the table, or 0 when aa() reports no object.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int x()
	{
		bool flag = true;
		int result = 0;
		if (aa() == flag)
		{
			// 128 bytes from the unmanaged heap give 32 four-byte slots, which matches ld = 32.
			// The block is kept only in encoded form, and lg starts as a copy of lf.
			lf = (delegate*<void>*)_encode_pointer(Marshal.AllocHGlobal(128).ToPointer());
			lg = lf;
			ld = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Performs the same allocation as x() for lc, le and lb, but returns 1 whether or not aa()
	/// succeeded.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int w()
	{
		bool flag = true;
		if (aa() == flag)
		{
			lc = (delegate*<void>*)_encode_pointer(Marshal.AllocHGlobal(128).ToPointer());
			le = lc;
			lb = 32u;
		}
		return 1;
	}

	/// <summary>
	/// Module that contains type gq. a(delegate*&lt;void*&gt;) resolves tokens against it.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle u()
	{
		return typeof(gq).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the pointer's value as a metadata token of a method in the gq module and returns that
	/// method's native entry point. ResolveMethodHandle throws if the token does not name a method
	/// in that module.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> a(delegate*<void*> token)
	{
		return (delegate*<void*>)u().ResolveMethodHandle((int)(void*)token).GetFunctionPointer().ToPointer();
	}

	/// <summary>
	/// A gt block is two 32-bit halves: left at offset 0, right at offset 4.
	/// </summary>
	internal unsafe static gt* a(gt* block, uint left, uint right)
	{
		*(int*)block = (int)left;
		*(int*)((nint)block + 4) = (int)right;
		return block;
	}

	/// <summary>
	/// Copies both halves of source into block and returns block so the call can be chained.
	/// </summary>
	[SpecialName]
	internal unsafe static gt* a(gt* block, gt* source)
	{
		*(int*)block = *(int*)source;
		*(int*)((nint)block + 4) = *(int*)((nint)source + 4);
		return block;
	}

	/// <summary>
	/// Clears the first 4 bytes of value and returns the same pointer.
	/// </summary>
	internal unsafe static e2* a(e2* value)
	{
		*(int*)value = 0;
		return value;
	}

	/// <summary>
	/// Passes the ab object embedded 12 bytes into the record to b(ab*) and returns that call's
	/// result.
	/// </summary>
	internal unsafe static sbyte* md(c8* value)
	{
		return b((ab*)((nint)value + 12));
	}

	/// <summary>
	/// Uses the same offset-12 layout as md, applied to a dv record.
	/// </summary>
	internal unsafe static sbyte* me(dv* value)
	{
		return b((ab*)((nint)value + 12));
	}

	/// <summary>
	/// Zeroes 8 bytes at offset 2440 of the record and leaves the rest untouched.
	/// </summary>
	internal unsafe static bn* a(bn* value)
	{
		*(int*)((nint)value + 2440) = 0;
		*(int*)((nint)value + 2440 + 4) = 0;
		return value;
	}

	/// <summary>
	/// Forwards the pointer to the extern a(long*).
	/// </summary>
	internal unsafe static long c(long* value)
	{
		return a(value);
	}

	/// <summary>
	/// Returns false without any other action when d() is not 1 and no managed debugger is
	/// attached. Otherwise it calls e() and returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool t()
	{
		if (d() != 1 && !Debugger.IsAttached)
		{
			return false;
		}
		e();
		return true;
	}

	/// <summary>
	/// Tries buffers of 32000, 64000 and 96000 bytes in turn. Each buffer comes from mf(num) and is
	/// filled by a((f2*)null, buffer, num). If all three attempts come back at or above the buffer
	/// size, it returns ".".
	/// </summary>
	internal unsafe static string s()
	{
		for (int i = 1; i <= 3; i++)
		{
			uint num = (uint)(i * 32000);
			sbyte* ptr = null;
			try
			{
				sbyte* ptr2 = (sbyte*)mf(num);
				ptr = ptr2;
				// A result below num means the text fit in the buffer. A result equal to num or
				// larger is treated as too long, and the next, larger buffer is tried.
				if (a((f2*)null, ptr2, num) < num)
				{
					return new string(ptr2);
				}
			}
			finally
			{
				// Runs on every path, including after a successful return, because new string has
				// already copied the characters. ptr stays null if mf threw, so what gets passed
				// is null.
				a((void*)ptr);
			}
		}
		return ".";
	}

	/// <summary>
	/// Stores the result of t() in du.
	/// </summary>
	internal static void r()
	{
		du = t();
	}

	/// <summary>
	/// Builds a string from a null-terminated 8-bit buffer using the system's default ANSI code
	/// page.
	/// </summary>
	internal unsafe static string b(sbyte* text)
	{
		return new string(text);
	}

	/// <summary>
	/// Forwards to a(ac*), which gives back the vector's storage and zeroes its three pointers.
	/// </summary>
	internal unsafe static void b(ac* vector)
	{
		a(vector);
	}

	/// <summary>
	/// Returns the address of element index, which is first + index * 2. For example, index 3 with
	/// first = 0x1000 gives 0x1006. b() is called first when index is not below the size from mg.
	/// Because the comparison is unsigned, a vector with no storage fails the check for every
	/// index.
	/// </summary>
	internal unsafe static char* b(ac* vector, uint index)
	{
		if (index >= mg(vector))
		{
			b();
		}
		// Pointer arithmetic goes through int, so addresses are assumed to fit in 32 bits.
		return (char*)((int)(index * 2u) + *(int*)((nint)vector + 4));
	}

	/// <summary>
	/// Builds an iterator at the vector's first element; the vector itself is the owner used for
	/// the range check.
	/// </summary>
	internal unsafe static i* b(ac* vector, i* iterator)
	{
		a(iterator, (char*)*(int*)((nint)vector + 4), (d9*)vector);
		return iterator;
	}

	/// <summary>
	/// Builds an iterator at the vector's last pointer (offset 8), which is one past the final used
	/// element.
	/// </summary>
	internal unsafe static i* a(ac* vector, i* iterator)
	{
		a(iterator, (char*)*(int*)((nint)vector + 8), (d9*)vector);
		return iterator;
	}

	/// <summary>
	/// Element count: (last - first) / 2 bytes per char, or 0 when first is null. For example,
	/// first = 0x1000 and last = 0x1010 give 16 bytes, which is 8 elements.
	/// </summary>
	internal unsafe static uint mg(ac* vector)
	{
		uint num = (uint)(*(int*)((nint)vector + 4));
		int num2;
		if (num == 0)
		{
			num2 = 0;
		}
		else
		{
			num2 = (*(int*)((nint)vector + 8) - (int)num >> 1);
		}
		return (uint)num2;
	}

	/// <summary>
	/// Resets the vector, then reserves room for capacity chars with no elements in use. For
	/// example, capacity 10 allocated at 0x2000 sets first = last = 0x2000 and end = 0x2014. A
	/// capacity of 0 leaves all three pointers null and returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool a(ac* vector, uint capacity)
	{
		*(int*)((nint)vector + 4) = 0;
		*(int*)((nint)vector + 8) = 0;
		*(int*)((nint)vector + 12) = 0;
		if (capacity == 0)
		{
			return false;
		}
		// q() is called when capacity exceeds the limit that ms reports for the allocator.
		// Allocation follows unchanged if q() returns.
		if (ms((e7*)vector) < capacity)
		{
			q();
		}
		char* num = a((e7*)vector, capacity);
		*(int*)((nint)vector + 4) = (int)num;
		*(int*)((nint)vector + 8) = (int)num;
		*(int*)((nint)vector + 12) = (int)((int)capacity * 2 + (nint)num);
		return true;
	}

	/// <summary>
	/// Gives the storage back with a count of (end - first) / 2 chars, which is the reserved
	/// capacity, not the used size. It skips that call when first is null, then always zeroes all
	/// three pointers.
	/// </summary>
	internal unsafe static void a(ac* vector)
	{
		uint num = (uint)(*(int*)((nint)vector + 4));
		if (num != 0)
		{
			a((e7*)vector, (char*)num, (uint)((int)((uint)(*(int*)((nint)vector + 12)) - num) >> 1));
		}
		*(int*)((nint)vector + 4) = 0;
		*(int*)((nint)vector + 8) = 0;
		*(int*)((nint)vector + 12) = 0;
	}

	/// <summary>
	/// Copies source into allocator through the two-argument a for e7 and returns allocator.
	/// </summary>
	internal unsafe static jw* a(jw* allocator, e7* source)
	{
		a((e7*)allocator, source);
		return allocator;
	}

	/// <summary>
	/// Reads the byte at offset 4 as a flag; any nonzero value counts as true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool mi(gh.b* value)
	{
		return *(byte*)((nint)value + 4) != 0;
	}

	/// <summary>
	/// Uses the same offset-4 flag test as mi, for a gr.a record.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool mj(gr.a* value)
	{
		return *(byte*)((nint)value + 4) != 0;
	}

	/// <summary>
	/// Reports the limit of the vector's own allocator; the vector pointer itself serves as the e7.
	/// </summary>
	internal unsafe static uint mh(ac* vector)
	{
		return ms((e7*)vector);
	}

	internal unsafe static void a(ac* vector, char* first, char* last)
	{
	}

	/// <summary>
	/// Writes count copies of *value starting at destination and returns the address just past the
	/// last one, which is destination + count * 2.
	/// </summary>
	internal unsafe static char* a(ac* vector, char* destination, uint count, char* value)
	{
		a(destination, count, value);
		return (char*)((int)(count * 2u) + (nint)destination);
	}

	/// <summary>
	/// Makes iterator point at position in owner. The iterator is zeroed first, and b() is called
	/// when owner is null or position lies outside first..last inclusive. After that, both fields
	/// are written unconditionally.
	/// </summary>
	internal unsafe static i* a(i* iterator, char* position, d9* owner)
	{
		*(int*)iterator = 0;
		if (owner == null || (uint)(*(int*)((nint)owner + 4)) > (nuint)position || (nuint)position > (uint)(*(int*)((nint)owner + 8)))
		{
			b();
		}
		*(int*)iterator = (int)owner;
		*(int*)((nint)iterator + 4) = (int)position;
		return iterator;
	}

	/// <summary>
	/// Clears the first 4 bytes of value and returns the same pointer.
	/// </summary>
	internal unsafe static cb* a(cb* value)
	{
		*(int*)value = 0;
		return value;
	}

	/// <summary>
	/// Passes buffer to the four-argument a with the fixed size 512, followed by source and count.
	/// </summary>
	internal unsafe static int a(ad* buffer, sbyte* source, uint count)
	{
		return a((sbyte*)buffer, 512u, source, count);
	}

	/// <summary>
	/// Does the same as the ad overload, but with the fixed size 260.
	/// </summary>
	internal unsafe static int a(v* buffer, sbyte* source, uint count)
	{
		return a((sbyte*)buffer, 260u, source, count);
	}

	/// <summary>
	/// Forwards to the overload that takes two iterators, a destination and an allocator, with the
	/// vector acting as the allocator.
	/// </summary>
	internal unsafe static char* a(ac* vector, i first, i last, char* destination)
	{
		return a(first, last, destination, (e7*)vector);
	}

	internal unsafe static void a(char* first, char* last, e7* allocator)
	{
	}

	/// <summary>
	/// Fills count chars with *value; the allocator argument is not read.
	/// </summary>
	internal unsafe static void a(char* destination, uint count, char* value, e7* allocator)
	{
		a(destination, count, value);
	}

	internal unsafe static fy a(char** first, char** last)
	{
		return default(fy);
	}

	internal unsafe static void a(char* first, char* last, e7* allocator, fy category)
	{
	}

	/// <summary>
	/// Fills count chars with *value; the allocator, category and tag arguments are not read.
	/// </summary>
	internal unsafe static void a(char* destination, uint count, char* value, e7* allocator, fy category, fs tag)
	{
		a(destination, count, value);
	}

	/// <summary>
	/// Returns the position stored at offset 4 of the iterator; the owner field is not checked.
	/// </summary>
	internal unsafe static char* a(i* iterator)
	{
		return (char*)*(int*)((nint)iterator + 4);
	}

	internal unsafe static fy a(i* iterator, char** pointer)
	{
		return default(fy);
	}

	/// <summary>
	/// Copies the chars in [first, last) to destination with one call to the four-argument a,
	/// passing the byte count as both sizes. It returns the end of the copied range. For example, a
	/// 6-byte span holds 3 chars, so 6 bytes are copied and destination + 6 is returned. An empty
	/// span copies nothing and returns destination.
	/// </summary>
	internal unsafe static char* a(char* first, char* last, char* destination, e7* allocator, fy category, fs tag)
	{
		uint num = (uint)(int)((nint)last - (nint)first >> 1);
		int num2 = (int)num * 2;
		nint result = num2 + (nint)destination;
		if (num > 0)
		{
			a((void*)destination, (uint)num2, (void*)first, (uint)num2);
		}
		return (char*)result;
	}

	/// <summary>
	/// Writes *value into count consecutive 2-byte slots. The do-while runs only when count is
	/// above 0, so a count of 0 writes nothing. For example, count 3 writes 6 bytes.
	/// </summary>
	internal unsafe static void a(char* destination, uint count, char* value)
	{
		char* ptr = destination;
		uint num = count;
		if (0 < count)
		{
			do
			{
				*(short*)ptr = *(short*)value;
				num--;
				ptr++;
			}
			while (num > 0);
		}
	}

	/// <summary>
	/// Returns the iterator's raw position; the tag argument has no effect on the result.
	/// </summary>
	internal unsafe static char* a(i* iterator, fu tag)
	{
		return (char*)*(int*)((nint)iterator + 4);
	}

	/// <summary>
	/// Returns value unchanged; pointer is not read.
	/// </summary>
	internal unsafe static er* a(er* value, char** pointer)
	{
		return value;
	}

	/// <summary>
	/// Behaves the same as the three-argument fill; category and tag are not read.
	/// </summary>
	internal unsafe static void a(char* destination, uint count, char* value, er category, fs tag)
	{
		char* ptr = destination;
		uint num = count;
		if (0 < count)
		{
			do
			{
				*(short*)ptr = *(short*)value;
				num--;
				ptr++;
			}
			while (num > 0);
		}
	}

	/// <summary>
	/// Returns the position at offset 4, just as a(i*) does.
	/// </summary>
	internal unsafe static char* ml(i* iterator)
	{
		return (char*)*(int*)((nint)iterator + 4);
	}

	/// <summary>
	/// Dereferences pointer once and returns the char pointer stored there.
	/// </summary>
	internal unsafe static char* a(char** pointer)
	{
		return (char*)*(int*)pointer;
	}

	/// <summary>
	/// Counts count down in place while it fills, writing *value into count 2-byte slots. A count
	/// of 0 writes nothing.
	/// </summary>
	internal unsafe static void a(char* destination, uint count, char* value, fs tag)
	{
		if (0 < count)
		{
			do
			{
				*(short*)destination = *(short*)value;
				count--;
				destination++;
			}
			while (count > 0);
		}
	}

	/// <summary>
	/// Dereferences pointer once; the tag argument is ignored.
	/// </summary>
	internal unsafe static char* a(char** pointer, gg tag)
	{
		return (char*)*(int*)pointer;
	}

	/// <summary>
	/// Forwards the pointer to the extern a(long*), the same way c(long*) does.
	/// </summary>
	internal unsafe static long b(long* value)
	{
		return a(value);
	}

	/// <summary>
	/// Fills the record's slots. Offset 0 holds a size, offset 4 holds the name, offset 32 receives
	/// the first result, offset 36 the second, offset 40 an offset reset to 0, offset 44 a flag,
	/// and offset 46 is set to 1 on success. Every failure path returns false without setting
	/// offset 46.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool a(jt* mapping, [MarshalAs(UnmanagedType.U1)] bool create)
	{
		if (create)
		{
			// The create branch passes -1 as the first argument, along with the size read from
			// offset 0 and the name from offset 4.
			void* ptr = a((void*)-1, (dk*)null, 4u, 0u, (uint)(*(int*)mapping), b((ab*)((nint)mapping + 4)));
			// c() is read right after the call, before any other call can replace what it reports.
			uint num = c();
			if (ptr == null)
			{
				return false;
			}
			*(int*)((nint)mapping + 32) = (int)ptr;
			// A code of 183 from c() stores 0 at offset 44, and any other code stores 1. That byte
			// later decides whether a(jt*) runs on the record.
			int value = num switch
			{
				183 => 0, 
				_ => 1, 
			};
			*(sbyte*)((nint)mapping + 44) = (sbyte)value;
		}
		else
		{
			// The open branch passes only the name, with a fixed first argument of 983071. A null
			// result fails at once.
			void* ptr2 = a(983071u, 0, b((ab*)((nint)mapping + 4)));
			if (ptr2 == null)
			{
				c();
				return false;
			}
			*(int*)((nint)mapping + 32) = (int)ptr2;
			*(sbyte*)((nint)mapping + 44) = 0;
		}
		// The second step uses the value stored at offset 32, and its result goes to offset 36.
		void* ptr3 = a((void*)*(int*)((nint)mapping + 32), 983071u, 0u, 0u, 0u);
		*(int*)((nint)mapping + 36) = (int)ptr3;
		// On failure, e() is called on the value at offset 32, and that slot is set to -1 so a
		// later reader sees it as cleared.
		if (ptr3 == null)
		{
			c();
			e((void*)*(int*)((nint)mapping + 32));
			*(int*)((nint)mapping + 32) = -1;
			return false;
		}
		*(int*)((nint)mapping + 40) = 0;
		// a(jt*) runs only when the create branch stored a nonzero flag; the open branch always
		// stores 0, so it never reaches this call.
		if (*(byte*)((nint)mapping + 44) != 0)
		{
			a(mapping);
		}
		*(sbyte*)((nint)mapping + 46) = 1;
		return true;
	}

	/// <summary>
	/// Stores offset in the record's offset slot (offset 40); nothing else is checked or changed.
	/// </summary>
	internal unsafe static void a(jt* mapping, uint offset)
	{
		*(int*)((nint)mapping + 40) = (int)offset;
	}

	/// <summary>
	/// Passes data with a fixed size of 6560 bytes to the three-argument a for jt.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool a(jt* mapping, a9.c* data)
	{
		return a(mapping, (void*)data, 6560u);
	}

	/// <summary>
	/// Uses the same fixed 6560-byte size as the overload above, but forwards to mm.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool mo(jt* mapping, a9.c* data)
	{
		return mm(mapping, (void*)data, 6560u);
	}

	/// <summary>
	/// XORs both 32-bit halves of other into block, for example to chain one block into the next.
	/// </summary>
	internal unsafe static gt* mc(gt* block, gt* other)
	{
		*(int*)block = *(int*)block ^ *(int*)other;
		*(int*)((nint)block + 4) = *(int*)((nint)block + 4) ^ *(int*)((nint)other + 4);
		return block;
	}

	/// <summary>
	/// Keeps only the lowest 8 bits; for example, 0x1234 gives 0x34.
	/// </summary>
	internal static byte d(uint value)
	{
		return (byte)value;
	}

	/// <summary>
	/// Round function. The top byte of value indexes a table at offset 88, the second byte one at
	/// 1112, the third one at 2136, and the low byte one at 3160. Each table holds 256 four-byte
	/// entries. The result is ((T0 + T1) ^ T2) + T3, with wrap-around at 32 bits. For example,
	/// value 0x01020304 reads entry 1 at 92, entry 2 at 1120, entry 3 at 2148 and entry 4 at 3176.
	/// </summary>
	internal unsafe static uint a(fr* cipher, uint value)
	{
		return (uint)((*(int*)((byte)(value >> 16) * 4 + (nint)cipher + 1112) + *(int*)((byte)(value >> 24) * 4 + (nint)cipher + 88) ^ *(int*)((byte)(value >> 8) * 4 + (nint)cipher + 2136)) + *(int*)((byte)value * 4 + (nint)cipher + 3160));
	}

	/// <summary>
	/// Encrypts one block in place over 16 rounds. The 18 subkeys sit at offsets 16 to 84 in steps
	/// of 4 and are used in rising order. Each round XORs the round function of one half, plus the
	/// next subkey, into the other half. The final swap puts the last subkey, XORed with num2, into
	/// the left half.
	/// </summary>
	internal unsafe static void b(fr* cipher, gt* block)
	{
		uint num = (uint)(*(int*)((nint)cipher + 16) ^ *(int*)block);
		uint num2 = a(cipher, num) ^ (uint)(*(int*)((nint)cipher + 20)) ^ (uint)(*(int*)((nint)block + 4));
		num ^= a(cipher, num2) ^ (uint)(*(int*)((nint)cipher + 24));
		num2 ^= a(cipher, num) ^ (uint)(*(int*)((nint)cipher + 28));
		num ^= a(cipher, num2) ^ (uint)(*(int*)((nint)cipher + 32));
		num2 ^= a(cipher, num) ^ (uint)(*(int*)((nint)cipher + 36));
		num ^= a(cipher, num2) ^ (uint)(*(int*)((nint)cipher + 40));
		num2 ^= a(cipher, num) ^ (uint)(*(int*)((nint)cipher + 44));
		num ^= a(cipher, num2) ^ (uint)(*(int*)((nint)cipher + 48));
		num2 ^= a(cipher, num) ^ (uint)(*(int*)((nint)cipher + 52));
		num ^= a(cipher, num2) ^ (uint)(*(int*)((nint)cipher + 56));
		num2 ^= a(cipher, num) ^ (uint)(*(int*)((nint)cipher + 60));
		num ^= a(cipher, num2) ^ (uint)(*(int*)((nint)cipher + 64));
		num2 ^= a(cipher, num) ^ (uint)(*(int*)((nint)cipher + 68));
		num ^= a(cipher, num2) ^ (uint)(*(int*)((nint)cipher + 72));
		num2 ^= a(cipher, num) ^ (uint)(*(int*)((nint)cipher + 76));
		num ^= a(cipher, num2) ^ (uint)(*(int*)((nint)cipher + 80));
		*(int*)block = *(int*)((nint)cipher + 84) ^ (int)num2;
		*(int*)((nint)block + 4) = (int)num;
	}

	/// <summary>
	/// Decrypts one block in place. It uses the same rounds as b(fr*, gt*) with the subkeys taken
	/// from 84 down to 16, so running it after b restores the original block.
	/// </summary>
	internal unsafe static void a(fr* cipher, gt* block)
	{
		uint num = (uint)(*(int*)((nint)cipher + 84) ^ *(int*)block);
		uint num2 = a(cipher, num) ^ (uint)(*(int*)((nint)cipher + 80)) ^ (uint)(*(int*)((nint)block + 4));
		num ^= a(cipher, num2) ^ (uint)(*(int*)((nint)cipher + 76));
		num2 ^= a(cipher, num) ^ (uint)(*(int*)((nint)cipher + 72));
		num ^= a(cipher, num2) ^ (uint)(*(int*)((nint)cipher + 68));
		num2 ^= a(cipher, num) ^ (uint)(*(int*)((nint)cipher + 64));
		num ^= a(cipher, num2) ^ (uint)(*(int*)((nint)cipher + 60));
		num2 ^= a(cipher, num) ^ (uint)(*(int*)((nint)cipher + 56));
		num ^= a(cipher, num2) ^ (uint)(*(int*)((nint)cipher + 52));
		num2 ^= a(cipher, num) ^ (uint)(*(int*)((nint)cipher + 48));
		num ^= a(cipher, num2) ^ (uint)(*(int*)((nint)cipher + 44));
		num2 ^= a(cipher, num) ^ (uint)(*(int*)((nint)cipher + 40));
		num ^= a(cipher, num2) ^ (uint)(*(int*)((nint)cipher + 36));
		num2 ^= a(cipher, num) ^ (uint)(*(int*)((nint)cipher + 32));
		num ^= a(cipher, num2) ^ (uint)(*(int*)((nint)cipher + 28));
		num2 ^= a(cipher, num) ^ (uint)(*(int*)((nint)cipher + 24));
		num ^= a(cipher, num2) ^ (uint)(*(int*)((nint)cipher + 20));
		*(int*)block = *(int*)((nint)cipher + 16) ^ (int)num2;
		*(int*)((nint)block + 4) = (int)num;
	}

	/// <summary>
	/// Loads 8 bytes as two big-endian 32-bit halves. For example, bytes 01 02 03 04 05 06 07 08
	/// give left = 0x01020304 and right = 0x05060708.
	/// </summary>
	internal unsafe static void a(byte* source, gt* block)
	{
		*(int*)block = 0;
		uint num = *source;
		source++;
		*(int*)block = (int)num << 24;
		uint num2 = *source;
		source++;
		*(int*)block = *(int*)block | (int)num2 << 16;
		uint num3 = *source;
		source++;
		*(int*)block = *(int*)block | (int)num3 << 8;
		uint num4 = *source;
		source++;
		*(int*)block = *(int*)block | (int)num4;
		*(int*)((nint)block + 4) = 0;
		uint num5 = *source;
		source++;
		*(int*)((nint)block + 4) = (int)num5 << 24;
		uint num6 = *source;
		source++;
		*(int*)((nint)block + 4) = *(int*)((nint)block + 4) | (int)num6 << 16;
		uint num7 = (uint)(*(int*)((nint)block + 4));
		// After the sixth increment, source points at the seventh byte, so source + 1 is the
		// eighth byte. source is not advanced past it.
		uint num8 = (uint)(*source) << 8 | num7;
		*(int*)((nint)block + 4) = (int)num8;
		*(int*)((nint)block + 4) = *(byte*)((nint)source + 1) | (int)num8;
	}

	/// <summary>
	/// Writes the block as 8 big-endian bytes that end just before end, filling end - 8 to end - 1.
	/// The byte reads at offsets 2, 3, 6 and 7 assume little-endian memory. Passing buffer + 8
	/// undoes a(byte*, gt*) on the same buffer.
	/// </summary>
	internal unsafe static void a(gt* block, byte* end)
	{
		end--;
		*(sbyte*)end = (sbyte)(*(int*)((nint)block + 4));
		end--;
		*(sbyte*)end = (sbyte)(*(int*)((nint)block + 4) >>> 8);
		end--;
		*(sbyte*)end = (sbyte)(*(short*)((nint)block + 4 + 2));
		end--;
		*end = *(byte*)((nint)block + 4 + 3);
		end--;
		*(sbyte*)end = (sbyte)(*(int*)block);
		end--;
		*(sbyte*)end = (sbyte)(*(int*)block >>> 8);
		end--;
		*(sbyte*)end = (sbyte)(*(short*)((nint)block + 2));
		*(byte*)(end - 1) = *(byte*)((nint)block + 3);
	}
}
