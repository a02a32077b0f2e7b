/*
 * Static unsafe helpers that work on native memory through raw pointers and Win32/COM calls. A
 * native ReaderWrapper block holds a GCHandle in its first eight bytes, which links it to a
 * managed RemoteReader. AllocReaderHandle must run first, SetReaderHandleTarget binds the reader,
 * GetReaderFromHandle and OpenRemoteReader read it back, and FreeReaderHandle releases the handle
 * and zeroes the slot. Several allocators choose a path by byte size: 4096 or more goes to pjm,
 * smaller nonzero sizes go to AllocateMemory, and zero gives null. A process-wide MemoryManager
 * lives in the static ekx: GetMemoryManager fills it lazily and DestroyMemoryManager tears it
 * down.
 */
using SelsaRen.Common;
using SelsaRen.EngineCore;
using SelsaRen.Common.Win.MappedFile;
using ATL;
using Loki;
using NativeInterop;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using SelsaRen.Engine;

internal partial class Module1
{
	/// <summary>
	/// Sets up a ReaderWrapper in place by storing a new GCHandle with no target in its first eight
	/// bytes, and returns the same pointer so construction can be chained.
	/// </summary>
	internal static unsafe ReaderWrapper* InitReaderHandle(ReaderWrapper* self)
	{
		AllocReaderHandle((fr*)self);
		return self;
	}

	/// <summary>
	/// Takes the ReaderWrapper pointer from the first eight bytes of the CoreRemoteReader block,
	/// resolves it to the managed RemoteReader and returns that reader's OpenFile result. The
	/// handle must already be allocated and bound to a reader, because a null target makes the
	/// OpenFile call throw NullReferenceException.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool OpenRemoteReader(CoreRemoteReader* self)
	{
		return GetReaderFromHandle((fr*)(*(long*)self)).OpenFile();
	}

	/// <summary>
	/// The first eight bytes hold the handle's IntPtr value, and converting that value back to a
	/// GCHandle gives access to Target. A slot that is zero or already freed makes the conversion
	/// throw InvalidOperationException, and a target of another type makes the cast throw
	/// InvalidCastException.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe RemoteReader GetReaderFromHandle(fr* self)
	{
		IntPtr intPtr = new IntPtr(*(long*)self);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (RemoteReader)gCHandle.Target;
	}

	/// <summary>
	/// Changes the object that the existing handle refers to without allocating a new handle, so
	/// every native copy of the same handle value now resolves to the new reader.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe fr* SetReaderHandleTarget(fr* self, RemoteReader target)
	{
		IntPtr intPtr = new IntPtr(*(long*)self);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = target;
		return self;
	}

	/// <summary>
	/// Frees the handle so the RemoteReader is no longer kept alive, then zeroes the slot. Use it
	/// once per allocated handle, because after it runs the slot is zero and any later Get, Set or
	/// Free on that slot throws in the GCHandle conversion.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeReaderHandle(fr* self)
	{
		IntPtr intPtr = new IntPtr(*(long*)self);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(long *)self = 0L;
	}

	/// <summary>
	/// GCHandle.Alloc(object) creates a Normal (strong) handle, so any target set later cannot be
	/// collected until FreeReaderHandle runs. The IntPtr is stored as a 64-bit integer in the
	/// block's first eight bytes.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe fr* AllocReaderHandle(fr* self)
	{
		IntPtr source = (IntPtr)GCHandle.Alloc(null);
		*(long*)self = (long)source.ToPointer();
		return self;
	}

	/// <summary>
	/// An unsigned shift right by 31 leaves only the sign bit of the first int. For example, -5
	/// gives 1 (true) and 7 gives 0 (false).
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsNegativeFlag(fs* self)
	{
		return (byte)((uint)(*(int *)self) >> 31) != 0;
	}

	/// <summary>
	/// Returns true exactly when pbj returns a nonzero value. The byte in between adds no other
	/// condition.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ComparesEqual(fs* self, fs* other)
	{
		int result;
		if (pbj(self, other) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	internal static unsafe ReaderWrapper* GetStoredPointer(NativeBlock16_87* self)
	{
		return (ReaderWrapper*)(*(long *)self);
	}

	/// <summary>
	/// Returns its argument unchanged, like the other Identity-named helpers in this class.
	/// </summary>
	internal static unsafe NativeBlock16_87* ToPointerValue(NativeBlock16_87* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Swaps the two slots through a temporary, so each slot ends up with the other's former
	/// pointer. SwapRefCountPointers uses the same pattern.
	/// </summary>
	internal static unsafe void SwapReaderPointers(ReaderWrapper** _Left, ReaderWrapper** _Right)
	{
		ReaderWrapper* ptr = (ReaderWrapper*)(*(long*)_Left);
		*(long*)_Left = *(long*)_Right;
		*(long*)_Right = (long)ptr;
	}

	/// <summary>
	/// Frees the GCHandle before deleting the 8-byte block, because the handle value is stored
	/// inside the block being deleted. The fy slot itself keeps the old address.
	/// </summary>
	internal static unsafe void ReleaseReaderPointer(fy* self)
	{
		ReaderWrapper* ptr = (ReaderWrapper*)(*(long*)self);
		if (ptr != null)
		{
			FreeReaderHandle((fr*)ptr);
			delete((void*)ptr, 8uL);
		}
	}

	/// <summary>
	/// Overwrites the slot with the new pointer and does not release any wrapper that was stored
	/// there before.
	/// </summary>
	internal static unsafe fy* AssignReaderPointer(fy* self, ReaderWrapper* _Ptr_)
	{
		*(long*)self = (long)_Ptr_;
		return self;
	}

	internal static unsafe ReaderWrapper* GetReaderPointer(fq* self)
	{
		return (ReaderWrapper*)(*(long *)self);
	}

	/// <summary>
	/// Always frees the handle. Bit 0 of flags decides whether the 8-byte block is deleted too:
	/// flags 1 frees the storage, while flags 0 releases only the handle and leaves the storage to
	/// the caller. The pointer is returned in both cases.
	/// </summary>
	internal static unsafe void* DisposeReaderWrapper(ReaderWrapper* self, uint flags)
	{
		FreeReaderHandle((fr*)self);
		if ((flags & 1u) != 0u)
		{
			delete((void*)self, 8uL);
		}
		return (void*)self;
	}

	/// <summary>
	/// The body is empty, as in the NoOp-named methods, so calling it changes no state.
	/// </summary>
	internal static unsafe void ResetEmptyState(fx* self)
	{
	}

	internal static unsafe void FreeReaderWrapperHandle(ReaderWrapper* self)
	{
		FreeReaderHandle((fr*)self);
	}

	internal static unsafe ReaderWrapper** IdentityReaderPointerRef(ReaderWrapper** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns null for every requested type, whatever the control block holds.
	/// </summary>
	internal static unsafe void* GetRefCountTarget(_Ref_count_base* self, type_info* type)
	{
		return null;
	}

	internal static unsafe void ReleaseRefCountBase(_Ref_count_base* self)
	{
	}

	internal static unsafe _Ref_count_base** IdentityRefCountPointer(_Ref_count_base** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void SwapRefCountPointers(_Ref_count_base** _Left, _Ref_count_base** _Right)
	{
		_Ref_count_base* ptr = (_Ref_count_base*)(*(long*)_Left);
		*(long*)_Left = *(long*)_Right;
		*(long*)_Right = (long)ptr;
	}

	/// <summary>
	/// Does nothing, because the matching PlacementNew only returns the caller-supplied address and
	/// allocates nothing to release.
	/// </summary>
	internal static unsafe void delete(void* block, void* where, am.__clr_placement_new_t placement)
	{
	}

	internal static unsafe void* PlacementNew(ulong size, void* _Where, am.__clr_placement_new_t placement)
	{
		return _Where;
	}

	/// <summary>
	/// Reinterprets the Win32 error object as a NativeException and passes it to
	/// ThrowNativeException.
	/// </summary>
	internal static unsafe void ThrowWinError(GenericWinErrorException* self)
	{
		ThrowNativeException((NativeException*)self);
	}

	internal static unsafe jz* AllocatorRebind(jz* self, jz* _Al)
	{
		return self;
	}

	internal static unsafe jz* IdentityAllocator(jz* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void NoOpDestroyString(char** _Obj)
	{
	}

	internal static unsafe kx._Bxty* IdentityBoxPointer(kx._Bxty* self)
	{
		return self;
	}

	internal static unsafe void NoOpDestroyBox(kx._Bxty* self)
	{
	}

	internal static unsafe void NoOpDestroyKx(kx* self)
	{
	}

	internal static unsafe void NoOpDestroyKl(kl* self)
	{
	}

	/// <summary>
	/// Reports 2^63−1 as the largest size. ComputeByteSize and AllocateCharBuffer use the same
	/// bound.
	/// </summary>
	internal static unsafe ulong MaxAllocationSize(jz* allocator)
	{
		return 9223372036854775807uL;
	}

	/// <summary>
	/// Reinterprets the same address as another type without any offset adjustment, like the other
	/// Cast-named helpers.
	/// </summary>
	internal static unsafe jz* CastKlToAllocator(kl* self)
	{
		return (jz*)self;
	}

	internal static unsafe jz* CastEgToAllocator(NativeLogMessage* self)
	{
		return (jz*)self;
	}

	internal static unsafe ulong GetMaxEgCount(NativeLogMessage* self)
	{
		// Reports a limit one below the 2^63−1 bound used by MaxAllocationSize.
		return 9223372036854775806uL;
	}

	internal static unsafe jz* CastKlToAllocatorAlt(kl* self)
	{
		return (jz*)self;
	}

	internal static unsafe jz* CastEgToAllocatorAlt(NativeLogMessage* self)
	{
		return (jz*)self;
	}

	/// <summary>
	/// Counts above 2^63−1 go to pjl first. Otherwise the count is doubled at two bytes per char,
	/// so 10 chars give 20 bytes.
	/// </summary>
	internal static ulong ComputeByteSize(ulong _Count)
	{
		if (_Count > 9223372036854775807uL)
		{
			pjl();
		}
		return _Count * 2uL;
	}

	/// <summary>
	/// Turns a char count into bytes as ComputeByteSize does, then picks the allocation path by
	/// byte size. For example, 2048 chars is 4096 bytes and goes to pjm, 100 chars is 200 bytes and
	/// goes to AllocateMemory, and 0 returns null without allocating.
	/// </summary>
	internal static unsafe char* AllocateCharBuffer(jz* self, ulong _Count)
	{
		if (_Count > 9223372036854775807uL)
		{
			pjl();
		}
		ulong num = _Count * 2uL;
		void *result;
		if (num >= 4096uL)
		{
			result = pjm(num);
		}
		else if (num != 0uL)
		{
			result = AllocateMemory(num);
		}
		else
		{
			result = null;
		}
		return (char*)result;
	}

	/// <summary>
	/// Copies one 16-bit code unit from _Right to _Left.
	/// </summary>
	internal static unsafe void CopyChar(char* _Left, char* _Right)
	{
		*(short *)_Left = (short)(*(ushort*)_Right);
	}

	internal static unsafe char* IdentityChar(char* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe char** IdentityCharPtr(char** _Val)
	{
		return _Val;
	}

	internal static unsafe char** IdentityCharPtrArg(char** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies the pointer value only, so both slots then refer to the same characters.
	/// </summary>
	internal static unsafe void AssignCharPointer(char** _Obj, char** source)
	{
		*(long *)_Obj = *(long *)source;
	}

	internal static unsafe lv* IdentityLv(lv* _Arg)
	{
		return _Arg;
	}

	internal static unsafe ef* IdentityEf(ef* _Val)
	{
		return _Val;
	}

	internal static unsafe void NoOpMoveLv(lv* _Left, lv* _Right)
	{
	}

	internal static unsafe lv* IdentityLvArg(lv* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void NoOpContainerInit(_Container_base0* self, _Fake_allocator* allocator)
	{
	}

	internal static unsafe mh* IdentityMh(mh* _Val)
	{
		return _Val;
	}

	internal static unsafe mh* IdentityMhVal(mh* _Val)
	{
		return _Val;
	}

	internal static unsafe lv* IdentityLvPtr(lv* _Arg)
	{
		return _Arg;
	}

	internal static unsafe lv* AllocatorLvRebind(lv* self, lv* _Al)
	{
		return self;
	}

	internal static unsafe lz* IdentityLz(lz* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Maps mode bits into a new bit set. Input bit 1 clear gives 4, input bit 2 clear adds 2,
	/// input bit 8 adds 8, and input bit 4 adds 16. For example, 1 gives 2, 3 gives 0, 0 gives 6,
	/// and 12 gives 4|2|8|16 = 30.
	/// </summary>
	internal static int ConvertOpenMode(int _Mode)
	{
		int num = 0;
		int result;
		if ((_Mode & 1) != 0)
		{
			result = num;
		}
		else
		{
			result = 4;
		}
		num = result;
		if ((_Mode & 2) == 0)
		{
			num |= 2;
		}
		if ((_Mode & 8) != 0)
		{
			num |= 8;
		}
		if ((_Mode & 4) != 0)
		{
			num |= 16;
		}
		return num;
	}

	/// <summary>
	/// Compares only the single byte each pointer refers to.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CharsEqual(sbyte* _Left, sbyte* _Right)
	{
		return (byte)((*_Left == *_Right) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Maps -1 to 0 and returns any other value unchanged, for example 65 stays 65. NotFoundValue
	/// supplies that same -1.
	/// </summary>
	internal static unsafe int GetMetaOrZero(int* _Meta)
	{
		int num = *_Meta;
		int result;
		if (num == -1)
		{
			result = 0;
		}
		else
		{
			result = num;
		}
		return result;
	}

	/// <summary>
	/// Compares the stored addresses as unsigned numbers and returns the slot, not the address. On
	/// a tie it returns _Left.
	/// </summary>
	internal static unsafe sbyte** MaxPointer(sbyte** _Left, sbyte** _Right)
	{
		sbyte** result;
		if ((ulong)(*_Left) >= (ulong)(*_Right))
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	/// <summary>
	/// Keeps only the low 8 bits as a signed value, so 200 becomes -56.
	/// </summary>
	internal static unsafe sbyte MetaToSByte(int* _Meta)
	{
		return (sbyte)(*_Meta);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IntsEqual(int* _Left, int* _Right)
	{
		return (byte)((*_Left == *_Right) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Reads the byte as unsigned before widening, so -1 becomes 255 and the result always falls in
	/// 0..255.
	/// </summary>
	internal static unsafe int ReadUnsignedChar(sbyte* _Ch)
	{
		return (byte)(*_Ch);
	}

	internal static int NotFoundValue()
	{
		return -1;
	}

	internal static unsafe sbyte* IdentitySByte(sbyte* _Val)
	{
		return _Val;
	}

	internal static unsafe sbyte* IdentitySBytePtr(sbyte* _Val)
	{
		return _Val;
	}

	internal static unsafe void NoOpDestroySBytePtr(sbyte** _Obj)
	{
	}

	internal static unsafe lv* IdentityLvRef(lv* self)
	{
		return self;
	}

	internal static unsafe mh._Bxty* IdentityMhBox(mh._Bxty* self)
	{
		return self;
	}

	internal static unsafe void NoOpDestroyMhBox(mh._Bxty* self)
	{
	}

	internal static unsafe void NoOpDestroyMh(mh* self)
	{
	}

	internal static unsafe void NoOpDestroyLx(lx* self)
	{
	}

	internal static unsafe _Fake_proxy_ptr_impl* IdentityProxyPtr(_Fake_proxy_ptr_impl* self, _Fake_allocator* allocator, _Container_base0* container)
	{
		return self;
	}

	/// <summary>
	/// Uses memmove, so overlapping source and destination ranges are copied correctly. It returns
	/// the destination.
	/// </summary>
	internal static unsafe sbyte* CopyBytes(sbyte* _First1, sbyte* _First2, ulong _Count)
	{
		memmove((void*)_First1, (void*)_First2, _Count);
		return _First1;
	}

	internal static unsafe ulong MaxSizeLv(lv* allocator)
	{
		return ulong.MaxValue;
	}

	internal static unsafe lv* CastLxToLv(lx* self)
	{
		return (lv*)self;
	}

	internal static unsafe lv* CastEfToLv(ef* self)
	{
		return (lv*)self;
	}

	/// <summary>
	/// Returns the slot holding the larger value, and _Left on a tie.
	/// </summary>
	internal static unsafe ulong* MaxUlongPointer(ulong* _Left, ulong* _Right)
	{
		ulong* result;
		if ((ulong)(*_Left) >= (ulong)(*_Right))
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	/// <summary>
	/// Returns _Left whenever _Right is greater than or equal to it, so ties also give _Left. For
	/// example, 3 and 3 give _Left, while 5 and 2 give _Right.
	/// </summary>
	internal static unsafe ulong* MinUlongPointer(ulong* _Left, ulong* _Right)
	{
		ulong* result;
		if ((ulong)(*_Right) >= (ulong)(*_Left))
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	internal static long GetMaxLong()
	{
		return 9223372036854775807L;
	}

	internal static unsafe ulong GetMaxEfSize(ef* self)
	{
		return 9223372036854775807uL;
	}

	internal static unsafe lv* CastLxToLvAlt(lx* self)
	{
		return (lv*)self;
	}

	internal static unsafe lv* CastEfToLvAlt(ef* self)
	{
		return (lv*)self;
	}

	/// <summary>
	/// Always calls AllocateMemory whatever the size, unlike AllocateBytesChecked, which sends 4096
	/// bytes or more to pjm.
	/// </summary>
	internal static unsafe void* AllocateBytes(ulong _Bytes)
	{
		return AllocateMemory(_Bytes);
	}

	/// <summary>
	/// Uses the same size thresholds as AllocateCharBuffer but takes a byte count directly, so
	/// there is no scaling or overflow check.
	/// </summary>
	internal static unsafe void* AllocateBytesChecked(ulong _Bytes)
	{
		if (_Bytes >= 4096uL)
		{
			return pjm(_Bytes);
		}
		if (_Bytes != 0uL)
		{
			return AllocateMemory(_Bytes);
		}
		return null;
	}

	internal static ulong IdentityCount(ulong _Count)
	{
		return _Count;
	}

	/// <summary>
	/// The count is already in bytes at one byte per element, so it goes straight into the 4096 /
	/// nonzero / zero choice.
	/// </summary>
	internal static unsafe sbyte* AllocateSByteBuffer(lv* self, ulong _Count)
	{
		void *result;
		if (_Count >= 4096uL)
		{
			result = pjm(_Count);
		}
		else if (_Count != 0uL)
		{
			result = AllocateMemory(_Count);
		}
		else
		{
			result = null;
		}
		return (sbyte*)result;
	}

	internal static unsafe void NoOpContainerRelease(_Container_base0* self)
	{
	}

	internal static unsafe void CopySByte(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	internal static unsafe sbyte* IdentitySByteValue(sbyte* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void* PlacementNewAt(ulong _Size, void* _Where)
	{
		return _Where;
	}

	internal static unsafe sbyte** IdentitySBytePtrVal(sbyte** _Val)
	{
		return _Val;
	}

	internal static unsafe sbyte** IdentitySBytePtrArg(sbyte** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void AssignSBytePointer(sbyte** _Obj, sbyte** source)
	{
		*(long *)_Obj = *(long *)source;
	}

	internal static ulong IdentityLen(ulong _Len)
	{
		return _Len;
	}

	internal static unsafe void NoOpDestroyProxy(_Fake_proxy_ptr_impl* self)
	{
	}

	/// <summary>
	/// Ignores the native self pointer and calls the static managed LogStatistics.
	/// </summary>
	internal static unsafe void LogDotNetStatistics(SelsaRen.EngineCore.DotNetStatisticsMonitor* self)
	{
		SelsaRen.Engine.DotNetStatisticsMonitor.LogStatistics();
	}

	internal static unsafe void NoOpDestroyPageHistoryId(PageHistoryId* self)
	{
	}

	/// <summary>
	/// Passes the assignment to pko through the Offset view of both streams and returns self so
	/// assignments can be chained.
	/// </summary>
	[SpecialName]
	internal static unsafe Stream* AssignMappedStream(Stream* self, Stream* rhs)
	{
		pko((Offset*)self, (Offset*)rhs);
		return self;
	}

	/// <summary>
	/// Raises the exception with no argument array and an argument count of zero.
	/// </summary>
	internal static unsafe void RaiseNativeException(uint dwExceptionCode, uint dwExceptionFlags)
	{
		RaiseException(dwExceptionCode, dwExceptionFlags, 0u, null);
	}

	/// <summary>
	/// Stores the HRESULT in the object's first four bytes and returns self.
	/// </summary>
	internal static unsafe CAtlException* SetAtlHResult(CAtlException* self, int hr)
	{
		*(int*)self = hr;
		return self;
	}

	internal static unsafe void NoOpCriticalSection(CComCriticalSection* self)
	{
	}

	/// <summary>
	/// Calls InitializeCriticalSectionSpin with zero spin count and zero flags, and returns 0 on
	/// success. On failure it converts GetLastError the same way HRESULT_FROM_WIN32 does, so error
	/// 8 becomes (8 &amp; 0xFFFF) | 0x80070000 = 0x80070008.
	/// </summary>
	internal static unsafe int InitCriticalSection(CComCriticalSection* self)
	{
		int num = 0;
		if (InitializeCriticalSectionSpin((_RTL_CRITICAL_SECTION*)self, 0u, 0u) == 0)
		{
			uint num2 = GetLastError();
			uint num3;
			if ((int)num2 <= 0)
			{
				num3 = num2;
			}
			else
			{
				num3 = (num2 & 65535u) | 2147942400u;
			}
			num = (int)num3;
		}
		return num;
	}

	/// <summary>
	/// Deletes the critical section and always reports 0.
	/// </summary>
	internal static unsafe int DeleteCriticalSectionWrapper(CComCriticalSection* self)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
		return 0;
	}

	/// <summary>
	/// Returns null when no BSTR is held. Otherwise it allocates a new BSTR holding
	/// SysStringByteLen bytes copied from the held one, so embedded nulls and the exact byte length
	/// are kept. The caller owns the new string.
	/// </summary>
	internal static unsafe char* AllocBstrFromBytes(CComBSTR* self)
	{
		ulong num = (ulong)(*(long*)self);
		char* result;
		if (num == 0uL)
		{
			result = null;
		}
		else if (num != 0uL)
		{
			result = SysAllocStringByteLen((sbyte*)(*(long*)self), SysStringByteLen((char*)num));
		}
		else
		{
			result = SysAllocStringByteLen(null, 0u);
		}
		return result;
	}

	/// <summary>
	/// True only when the pointer is null. A non-null BSTR of length zero counts as not empty.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsBstrEmpty(CComBSTR* self)
	{
		return (byte)((*(long *)self == 0L) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Returns VariantCopy's HRESULT unchanged and does not raise an error on failure.
	/// </summary>
	internal static unsafe int CopyVariant(CComVariant* self, tagVARIANT* pSrc)
	{
		return VariantCopy((tagVARIANT*)self, pSrc);
	}

	/// <summary>
	/// Reads h into a local before zeroing it, so assigning a handle to itself keeps its value.
	/// Whatever self held before is overwritten without being closed.
	/// </summary>
	[SpecialName]
	internal static unsafe CHandle* MoveHandle(CHandle* self, CHandle* h)
	{
		void* ptr = (void*)(*(long*)h);
		*(long*)h = 0L;
		*(long*)self = (long)ptr;
		return self;
	}

	/// <summary>
	/// Overwrites the stored handle without closing the previous one.
	/// </summary>
	internal static unsafe void SetHandleValue(CHandle* self, void* h)
	{
		*(long*)self = (long)h;
	}

	/// <summary>
	/// Returns the raw handle and leaves self zero, so the caller takes ownership.
	/// </summary>
	internal static unsafe void* DetachHandle(CHandle* self)
	{
		long result = *(long *)self;
		*(long *)self = 0L;
		return (void*)result;
	}

	/// <summary>
	/// Passes the same block to prm as both its vm view and its vn view.
	/// </summary>
	internal static unsafe void ReleaseRi(NativeBlock16_06* self)
	{
		prm((vm*)self, (vn*)self);
	}

	/// <summary>
	/// Copies the pointer into self and then zeroes cp, moving ownership of the pointer to self.
	/// </summary>
	internal static unsafe rc* MoveRc(rc* self, rc* cp)
	{
		*(long *)self = *(long *)cp;
		*(long *)cp = 0L;
		return self;
	}

	internal static unsafe void ReleaseOo(oo* self)
	{
		prm((vm*)self, (vn*)self);
	}

	internal static unsafe vm* CastOoToVm(oo* self)
	{
		return (vm*)self;
	}

	internal static unsafe vn* CastOoToVn(oo* self)
	{
		return (vn*)self;
	}

	/// <summary>
	/// Reads the first eight bytes as a CoreDatabaseConnection pointer.
	/// </summary>
	internal static unsafe CoreDatabaseConnection* GetConnectionPointer(vw* self)
	{
		return (CoreDatabaseConnection*)(*(long*)self);
	}

	internal static unsafe vn* CastXfToVn(xf* self)
	{
		return (vn*)self;
	}

	internal static unsafe vn* CastOoToVnAlt(oo* self)
	{
		return (vn*)self;
	}

	internal static unsafe vo* CastOoToVo(oo* self)
	{
		return (vo*)self;
	}

	internal static unsafe vo* CastYdToVo(yd* self)
	{
		return (vo*)self;
	}

	internal static unsafe vn* CastXfToVnAlt(xf* self)
	{
		return (vn*)self;
	}

	internal static unsafe void NoOpDestroyVm(vm* self, ye* _Ptr)
	{
	}

	/// <summary>
	/// This method and every Resolve-Category method after it, through ResolveAacCategory, ignore
	/// pszCategoryName and return self unchanged.
	/// </summary>
	internal static unsafe ATL.yk* ResolveYkCategory(ATL.yk* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.ym* ResolveYmCategory(ATL.ym* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.yo* ResolveYoCategory(ATL.yo* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.yq* ResolveYqCategory(ATL.yq* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.ys* ResolveYsCategory(ATL.ys* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.yu* ResolveYuCategory(ATL.yu* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.yw* ResolveYwCategory(ATL.yw* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.yy* ResolveYyCategory(ATL.yy* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.za* ResolveZaCategory(ATL.za* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.zc* ResolveZcCategory(ATL.zc* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.ze* ResolveZeCategory(ATL.ze* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.zg* ResolveZgCategory(ATL.zg* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.zi* ResolveZiCategory(ATL.zi* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.zk* ResolveZkCategory(ATL.zk* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.zm* ResolveZmCategory(ATL.zm* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.zo* ResolveZoCategory(ATL.zo* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.zq* ResolveZqCategory(ATL.zq* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.zs* ResolveZsCategory(ATL.zs* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.zu* ResolveZuCategory(ATL.zu* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.zw* ResolveZwCategory(ATL.zw* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.zy* ResolveZyCategory(ATL.zy* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.aaa* ResolveAaaCategory(ATL.aaa* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.aac* ResolveAacCategory(ATL.aac* self, char* pszCategoryName)
	{
		return self;
	}

	/// <summary>
	/// Passes the object straight to poh.
	/// </summary>
	internal static unsafe void ReleaseTh(ATL.th* self)
	{
		poh(self);
	}

	internal static unsafe BackupSet* GetBackupSetPointer(NativeBlock16_24* self)
	{
		return (BackupSet*)(*(long*)self);
	}

	internal static unsafe vm* IdentityVm(vm* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Deletes the critical section that occupies this Initializer. It must follow
	/// InitializeInitializer on the same object.
	/// </summary>
	internal static unsafe void DeleteInitializer(Loki.vz.Initializer* self)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
	}

	/// <summary>
	/// Uses plain InitializeCriticalSection, which returns nothing, unlike InitCriticalSection,
	/// which turns a failure into an HRESULT.
	/// </summary>
	internal static unsafe Loki.vz.Initializer* InitializeInitializer(Loki.vz.Initializer* self)
	{
		InitializeCriticalSection((_RTL_CRITICAL_SECTION*)self);
		return self;
	}

	internal static unsafe BackupSet* GetBackupSetFromUw(uw* self)
	{
		return (BackupSet*)(*(long*)self);
	}

	internal static unsafe vm* CastOoToVmAlt(oo* self)
	{
		return (vm*)self;
	}

	/// <summary>
	/// Each element takes 32 bytes. The limit 2^59−1 keeps count × 32 at no more than 2^64−32, so
	/// the product cannot wrap, and larger counts go to pjl. For example, 100 elements is 3200
	/// bytes and goes to AllocateMemory, while 128 elements is 4096 bytes and goes to pjm.
	/// </summary>
	internal static unsafe ye* AllocateYeArray(vn* self, ulong _Count)
	{
		if (_Count > 576460752303423487uL)
		{
			pjl();
		}
		ulong num = _Count * 32uL;
		void *result;
		if (num >= 4096uL)
		{
			result = pjm(num);
		}
		else if (num != 0uL)
		{
			result = AllocateMemory(num);
		}
		else
		{
			result = null;
		}
		return (ye*)result;
	}

	internal static unsafe vn* IdentityVnAlloc(vn* self, vn* _Al)
	{
		return self;
	}

	/// <summary>
	/// Passes 32 as the size argument to delete and ignores the allocator.
	/// </summary>
	internal static unsafe void DeallocateYe(vn* _Al, ye* _Ptr)
	{
		delete((void*)_Ptr, 32uL);
	}

	internal static unsafe _One_then_variadic_args_t* IdentityOneThenArgs(_One_then_variadic_args_t* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void AssignYePointer(ye** _Obj, ye** source)
	{
		*(long *)_Obj = *(long *)source;
	}

	/// <summary>
	/// Stores the new pointer and returns the old one, so ownership of the old pointer passes to
	/// the caller.
	/// </summary>
	internal static unsafe ye* ExchangeYePointer(ye** _Val, ye** _New_val)
	{
		long result = *(long *)_Val;
		*(long *)_Val = *(long *)_New_val;
		return (ye*)result;
	}

	internal static unsafe void DeallocateYeAlt(vn* _Al, ye* _Ptr)
	{
		delete((void*)_Ptr, 32uL);
	}

	internal static unsafe vm* IdentityVmAlt(vm* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Uses the same 2^59−1 bound and 32-byte element size as AllocateYeArray, but returns the byte
	/// count without allocating.
	/// </summary>
	internal static ulong ComputeYeByteSize(ulong _Count)
	{
		if (_Count > 576460752303423487uL)
		{
			pjl();
		}
		return _Count * 32uL;
	}

	internal static unsafe vo* IdentityVoFromOo(oo* self, vo* value)
	{
		return value;
	}

	internal static unsafe void NoOpDestroyYePtr(ye** _Obj)
	{
	}

	internal static unsafe ye** IdentityYePtr(ye** _Val)
	{
		return _Val;
	}

	internal static unsafe ye** IdentityYePtrArg(ye** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Ignores copyTag and variadic, and passes the vn view, the first eight bytes of self and _Val
	/// to pvo.
	/// </summary>
	internal static unsafe ye* CreateYeFromCopy(oo* self, uint* _Val, oo._Copy_tag copyTag, cv variadic)
	{
		return pvo((vn*)self, *(long*)self, _Val);
	}

	internal static unsafe uint* IdentityUintPtr(uint* _Val)
	{
		return _Val;
	}

	internal static unsafe void NoOpDestroyUint(vn* allocator, uint* _Ptr)
	{
	}

	internal static unsafe vn* IdentityVn(vn* _Arg)
	{
		return _Arg;
	}

	internal static unsafe ye* ExchangeYeWithVoid(ye** _Val, void** _New_val)
	{
		long result = *(long *)_Val;
		*(long *)_Val = *(long *)_New_val;
		return (ye*)result;
	}

	internal static unsafe ye** IdentityYePtrVal(ye** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void AssignYePtrAlt(ye** _Obj, ye** source)
	{
		*(long *)_Obj = *(long *)source;
	}

	internal static unsafe ye* CreateYeFromPointer(oo* self, uint* value)
	{
		return pvo((vn*)self, *(long*)self, value);
	}

	internal static unsafe vo* IdentityVo(vo* _Arg)
	{
		return _Arg;
	}

	internal static unsafe uint* IdentityUintArg(uint* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies one 32-bit value and ignores the allocator.
	/// </summary>
	internal static unsafe void AssignUint(vn* allocator, uint* _Ptr, uint* source)
	{
		*(int *)_Ptr = *(int *)source;
	}

	/// <summary>
	/// Returns self without reading anything from other.
	/// </summary>
	[SpecialName]
	internal static unsafe adr* MoveAdr(adr* self, adr* other)
	{
		return self;
	}

	internal static unsafe CoreDataSource* GetCoreDataSource(aav* self)
	{
		return (CoreDataSource*)(*(long *)self);
	}

	/// <summary>
	/// Reads the first 32 bits and returns them as unsigned. GetLsnValue does the same for LSN.
	/// </summary>
	internal static unsafe uint GetUniqueIdentifierValue(UniqueIdentifier* self)
	{
		return (uint) (*(int *)self);
	}

	internal static unsafe void NoOpUniqueIdentifier(UniqueIdentifier* self)
	{
	}

	internal static unsafe uint GetLsnValue(LSN* self)
	{
		return (uint) (*(int *)self);
	}

	/// <summary>
	/// Values that are zero or negative when read as int pass through unchanged. A positive Win32
	/// code keeps its low 16 bits and has 0x80070000 set, so 5 becomes 0x80070005.
	/// </summary>
	internal static int HRESULT_FROM_WIN32(uint x)
	{
		uint num;
		if ((int)x <= 0)
		{
			num = x;
		}
		else
		{
			num = (x & 65535u) | 2147942400u;
		}
		return (int)num;
	}

	internal static unsafe void delete(void* block, void* where, q.__clr_placement_new_t placement)
	{
	}

	internal static unsafe void* PlacementNew(ulong size, void* _Where, q.__clr_placement_new_t placement)
	{
		return _Where;
	}

	/// <summary>
	/// Copies all eight bytes of the identifier and returns self for chaining.
	/// </summary>
	[SpecialName]
	internal static unsafe AllocationUnitId* AssignAllocationUnitId(AllocationUnitId* self, AllocationUnitId* rhs)
	{
		*(long*)self = *(long*)rhs;
		return self;
	}

	internal static unsafe void NoOpAllocationUnitId(AllocationUnitId* self)
	{
	}

	internal static unsafe void NoOpPageId(PageId* self)
	{
	}

	/// <summary>
	/// Copies the first eight bytes of the parent container into the iterator, or stores zero when
	/// there is no parent.
	/// </summary>
	internal static unsafe void InitIteratorFromContainer(_Iterator_base12* self, _Container_base12* _Parent)
	{
		if (_Parent != null)
		{
			*(long*)self = *(long*)_Parent;
			return;
		}
		*(long*)self = 0L;
	}

	internal static unsafe void NoOpIteratorBase(_Iterator_base12* self)
	{
	}

	internal static unsafe void NoOpAom(aom* self)
	{
	}

	/// <summary>
	/// Calls qae only while ekx is null, then returns ekx. After DestroyMemoryManager clears ekx,
	/// the next call reaches qae again.
	/// </summary>
	internal static unsafe MemoryManager* GetMemoryManager()
	{
		if (ekx == null)
		{
			qae();
		}
		return ekx;
	}

	/// <summary>
	/// A nonzero _Int goes to _com_issue_error before the check. Otherwise the result is true when
	/// the wrapped pointer is non-null.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsComHandleValid(aqd* self, int _Int)
	{
		if (_Int != 0)
		{
			_com_issue_error(-2147467261);
		}
		int result;
		if (*(long*)self == 0L)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	internal static unsafe rq* MoveRq(rq* self, rq* cp)
	{
		*(long *)self = *(long *)cp;
		*(long *)cp = 0L;
		return self;
	}

	/// <summary>
	/// Calls qhb only for a nonzero value and leaves the slot as it is.
	/// </summary>
	internal static unsafe void ReleaseAqp(aqp* self)
	{
		ulong packed = (ulong)(*(long*)self);
		if (packed != 0uL)
		{
			qhb(packed);
		}
	}

	internal static unsafe CoreFnDbLogReader* GetFnDbLogReader(aqt* self)
	{
		return (CoreFnDbLogReader*)(*(long *)self);
	}

	internal static unsafe aqv* IdentityAqvAlloc(aqv* self, aqv* _Al)
	{
		return self;
	}

	/// <summary>
	/// Allocates 136 bytes aligned to 16 and returns null if that fails. Otherwise it builds the
	/// object in place with ybj and returns ybj's result. FreeMemoryManager and
	/// DestroyMemoryManager release it with _aligned_free.
	/// </summary>
	internal static unsafe MemoryManager* CreateMemoryManager()
	{
		void* ptr = _aligned_malloc(136uL, 16uL);
		if (ptr == null)
		{
			return null;
		}
		return ybj((MemoryManager*)ptr);
	}

	internal static void NoOpInit()
	{
	}

	/// <summary>
	/// Runs ybi on the instance before its memory is freed, then clears ekx and sets ekw to true.
	/// </summary>
	internal static unsafe void DestroyMemoryManager()
	{
		MemoryManager* ptr = ekx;
		ybi(ptr);
		_aligned_free((void*)ptr);
		ekx = null;
		ekw = true;
	}

	internal static unsafe void FreeMemoryManager(MemoryManager* manager)
	{
		ybi(manager);
		_aligned_free((void*)manager);
	}

	/// <summary>
	/// Always runs ybi. Bit 0 of flags decides whether delete is called with size 136, the same
	/// pattern as DisposeReaderWrapper.
	/// </summary>
	internal static unsafe void* DisposeMemoryManager(MemoryManager* self, uint flags)
	{
		ybi(self);
		if ((flags & 1u) != 0u)
		{
			delete((void*)self, 136uL);
		}
		return (void*)self;
	}

	internal static unsafe NativeBlock16_20* IdentityRr(NativeBlock16_20* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Passes the range from _First to _Last and the destination to qfo along with the allocator
	/// view, and returns qfo's result.
	/// </summary>
	internal static unsafe BinaryData* CopyBinaryData(aqm* self, BinaryData* _First, BinaryData* _Last, BinaryData* _Dest)
	{
		return qfo(_First, _Last, _Dest, (aqv*)self);
	}

	internal static unsafe void DeleteInitializerAqz(Loki.aqz.Initializer* self)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
	}

	internal static unsafe Loki.aqz.Initializer* InitializeInitializerAqz(Loki.aqz.Initializer* self)
	{
		InitializeCriticalSection((_RTL_CRITICAL_SECTION*)self);
		return self;
	}

	/// <summary>
	/// VariantInit runs first so the destination counts as empty before VariantCopy, which clears
	/// the destination. A negative HRESULT from the copy goes to _com_issue_error.
	/// </summary>
	[SpecialName]
	internal static unsafe _variant_t* AssignVariant(_variant_t* self, _variant_t* varSrc)
	{
		VariantInit((tagVARIANT*)self);
		int num = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
		if (num < 0)
		{
			_com_issue_error(num);
		}
		return self;
	}

	internal static unsafe CoreLogSource* GetCoreLogSource(vq* self)
	{
		return (CoreLogSource*)(*(long *)self);
	}

	internal static unsafe LogOperation* GetLogOperation(vp* self)
	{
		return (LogOperation*)(*(long *)self);
	}

	/// <summary>
	/// Passes every argument unchanged to FormatMessageW and returns its result.
	/// </summary>
	internal static unsafe uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, char* lpBuffer, uint nSize, sbyte** Arguments)
	{
		return FormatMessageW(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);
	}

	/// <summary>
	/// Adds 2147220992 and keeps the result only when it lies between 0 and 65023. For example, hr
	/// = −2147220992 gives 0 and hr = −2147220892 gives 100, while a sum that is negative or above
	/// 65023 also gives 0.
	/// </summary>
	internal static ushort ConvertHResultToIndex(int hr)
	{
		int num = hr + 2147220992;
		int result;
		if ((uint)num <= 65023u)
		{
			result = (int)((ushort)num);
		}
		else
		{
			result = 0;
		}
		return (ushort)result;
	}

	/// <summary>
	/// Allocates a 24-byte Data_t and builds it with qfc. The finally block frees the raw block
	/// only when qfc throws, because the flag is set only after construction finishes. If
	/// allocation returned null, the null is stored in self and _com_issue_error is then called.
	/// </summary>
	internal static unsafe _bstr_t* CreateBstrWrapper(_bstr_t* self, char* bstr, [MarshalAs(UnmanagedType.U1)] bool fCopy)
	{
		_bstr_t.Data_t* ptr;
		_bstr_t.Data_t* ptr2 = (_bstr_t.Data_t*)AllocateMemory(24uL);
		bool constructed = false;
		try
		{
			if (ptr2 != null)
			{
				ptr = qfc(ptr2, bstr, fCopy);
			}
			else
			{
				ptr = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)ptr2, 24uL);
			}
		}
		*(long *)self = (long)ptr;
		if (ptr == null)
		{
			_com_issue_error(-2147024882);
		}
		return self;
	}

	internal static unsafe aqv* IdentityAqv(aqv* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Reinterprets the address as aqv, the same view that CopyBinaryData passes to qfo.
	/// </summary>
	internal static unsafe aqv* CastAtoToAqv(ato* self)
	{
		return (aqv*)self;
	}

	internal static unsafe aqv* CastAqmToAqv(aqm* self)
	{
		return (aqv*)self;
	}
}
