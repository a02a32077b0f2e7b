internal partial class Module1
{
	internal static ulong ComputeByteSize24(ulong _Count)
	{
        // Rejects any count whose byte size would overflow 64 bits: 768614336404564650 is (2^64 -
        // 1) / 24 rounded down, so only counts at or below it can be multiplied by 24 safely.
        if (_Count > 768614336404564650L)
		{
			pjl();
		}
		// The multiplication is unchecked because the guard above has already ruled out
		// wrap-around, for example 1000 items become 24000 bytes.
		return unchecked((ulong)(_Count * 24L));
	}

	internal static unsafe SelsaRen.Common.BinaryData* AllocateArray24(NativeInterop.aqv* allocator, ulong _Count)
	{
		// Uses the same overflow bound as ComputeByteSize24. The check has to stay before the
		// multiplication, or a huge count would wrap to a small size and return an undersized
		// block.
		if (_Count > 768614336404564650L)
		{
			pjl();
		}
		ulong num = unchecked((ulong)(_Count * 24L));
		void* result;
		// Requests of 4096 bytes or more take the separate pjm path, and smaller ones go to
		// AllocateMemory. The threshold is compared in bytes, not items, so 171 items (4104 bytes)
		// already take the large path.
		if (num >= 4096L)
		{
			result = (void*)pjm(num);
		}
		else
		{
			// A zero count never allocates and returns null, so callers must accept null for an
			// empty array.
			result = (((long)num != 0) ? AllocateMemory(num) : null);
		}
		return (SelsaRen.Common.BinaryData*)result;
	}

	internal static unsafe void AssignBinaryDataPointer(NativeInterop.aqv* allocator, SelsaRen.Common.BinaryData* _Ptr, SelsaRen.Common.BinaryData* value)
	{
		qfv(_Ptr, value);
	}

	internal static unsafe SelsaRen.Common.BinaryData* ReturnBinaryData(SelsaRen.Common.BinaryData* _Arg)
	{
		return _Arg;
	}

	internal static unsafe SelsaRen.Common.BinaryData* DereferenceBinaryData(SelsaRen.Common.BinaryData** _It)
	{
		return *_It;
	}

	internal static unsafe byte* OffsetBinaryData(SelsaRen.Common.BinaryData* self, ulong offset)
	{
		return *(byte**)self + offset;
	}

	internal static unsafe NativeInterop.kh* ZeroInitialize(NativeInterop.kh* self, NativeInterop._Zero_then_variadic_args_t tag)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe NativeInterop.kg* ZeroInitializePointer(NativeInterop.kg* self)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe void ReleaseBstr(_bstr_t* self)
	{
		// The handle is cleared only after qgn runs on a non-null value, so calling this twice
		// releases at most once.
		ulong num = unchecked((ulong)(*(long*)self));
		if (num != 0L)
		{
			qgn(num);
			*(long*)self = 0L;
		}
	}

	internal static unsafe char** BstrDataAsChars(_bstr_t.Data_t* self)
	{
		return (char**)self;
	}

	internal static unsafe void ReleaseBstrData(_bstr_t.Data_t* self)
	{
		qgk(self);
	}

	/// <summary>
	/// Bit 1 of flags decides whether the 24-byte object itself is freed after its contents are
	/// released. Without it, only the contents are cleaned and the memory stays owned by the
	/// caller.
	/// </summary>
	internal static unsafe void* DeleteBstrData(_bstr_t.Data_t* self, uint flags)
	{
		qgk(self);
		if ((flags & 1) != 0)
		{
			delete((void*)self, 24uL);
		}
		return (void*)self;
	}

	internal static unsafe void ReleaseBstrHandle(_bstr_t* self)
	{
		// Same release-once pattern as ReleaseBstr: a zero handle is skipped and the slot is reset
		// to 0 afterwards.
		ulong num = unchecked((ulong)(*(long*)self));
		if (num != 0L)
		{
			qgn(num);
			*(long*)self = 0L;
		}
	}

	internal static unsafe void* AllocateRaw(ulong sz)
	{
		return AllocateMemory(sz);
	}

	internal static void ThrowIfFailed(int hr)
	{
		if (hr < 0)
		{
			// Negative HRESULTs are failures. Zero and positive values, including S_FALSE, pass
			// silently.
			_com_issue_error(hr);
		}
	}

	internal static unsafe void ClearVariant(_variant_t* self)
	{
		VariantClear((tagVARIANT*)self);
	}

	internal static unsafe void ReleaseBinaryData(SelsaRen.Common.BinaryData* self)
	{
		// The slot is left unchanged after yax, so the caller must not release the same BinaryData
		// twice.
		ulong num = unchecked((ulong)(*(long*)self));
		if (num != 0L)
		{
			yax(num);
		}
	}

	/// <summary>
	/// Releases the held buffer first, then frees the 24-byte holder only when bit 1 of flags is
	/// set. The slot is not zeroed, so the object must not be released again.
	/// </summary>
	internal static unsafe void* DeleteBinaryData(SelsaRen.Common.BinaryData* self, uint flags)
	{
		ulong num = unchecked((ulong)(*(long*)self));
		if (num != 0L)
		{
			yax(num);
		}
		if ((flags & 1) != 0)
		{
			delete((void*)self, 24uL);
		}
		return (void*)self;
	}

	internal static unsafe void ReleaseBinaryDataArrayItem(NativeInterop.aqv* allocator, SelsaRen.Common.BinaryData* _Ptr)
	{
		// Only the element's buffer is released, and the array storage stays with the allocator.
		ulong num = unchecked((ulong)(*(long*)_Ptr));
		if (num != 0L)
		{
			yax(num);
		}
	}

	internal static unsafe SelsaRen.Common.BinaryData* ReturnBinaryDataPointer(SelsaRen.Common.BinaryData* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe NativeInterop.aqv* CastToAllocator(NativeInterop.ato* self)
	{
		return (NativeInterop.aqv*)self;
	}

	internal static unsafe NativeInterop.aqv* CastToAllocatorBase(NativeInterop.aqm* self)
	{
		return (NativeInterop.aqv*)self;
	}

	internal static unsafe void delete(void* pointer, void* where, au.__clr_placement_new_t tag)
	{
	}

	internal static unsafe void* PlacementNew(ulong size, void* _Where, au.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal static unsafe void ReleasePointerBlock(NativeInterop.kg* self)
	{
		ulong num = unchecked((ulong)(*(long*)self));
		if (num != 0L)
		{
			yax(num);
		}
	}

	internal static unsafe byte* OffsetPointerBlock(NativeInterop.kg* self, ulong _Idx)
	{
		return *(byte**)self + _Idx;
	}

	internal static unsafe byte* OffsetBinaryDataBytes(SelsaRen.Common.BinaryData* self, ulong offset)
	{
		return *(byte**)self + offset;
	}

	/// <summary>
	/// Returns the previous value, and ownership of it moves to the caller.
	/// </summary>
	internal static unsafe byte* ExchangeBytePointer(byte** _Val, byte** _New_val)
	{
		byte* result = *_Val;
		*_Val = *_New_val;
		return result;
	}

	internal static unsafe void ReleaseBytePointer(NativeInterop.kf* self, byte* _Ptr)
	{
		yax((void*)_Ptr);
	}

	internal static unsafe NativeInterop.kf* CastToPointerHolder(NativeInterop.kh* self)
	{
		return (NativeInterop.kf*)self;
	}

	/// <summary>
	/// The new pointer is stored before the old one is freed, so the slot never refers to released
	/// memory. Passing the current pointer again would free memory that is still stored.
	/// </summary>
	internal static unsafe void ReplacePointerBlock(NativeInterop.kg* self, byte* _Ptr)
	{
		byte* ptr = *(byte**)self;
		*(byte**)self = _Ptr;
		if (ptr != null)
		{
			yax((void*)ptr);
		}
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool ReturnFalse()
	{
		return false;
	}

	internal static unsafe int ValidateStringBuffer(char* pszDest, ulong cchDest, ulong cchMax)
	{
		int num = 0;
		// Fails with E_INVALIDARG when the destination has no room at all or claims more than
		// cchMax characters. The buffer pointer itself is not checked.
		if ((long)cchDest == 0 || cchDest > cchMax)
		{
			num = -2147024809;
		}
		return num;
	}

	internal static unsafe NativeInterop.dg* IncrementRefCount(NativeInterop.dg* self)
	{
		*(long*)self = *(long*)self + 1;
		return self;
	}

	internal static unsafe void AssignRefCount(NativeInterop.dg* self, NativeInterop.dg* _Right)
	{
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool RefEquals(NativeInterop.dg* self, NativeInterop.dg* _Right)
	{
		// The iterators are compared by the stored pointer only, and the container argument is
		// ignored.
		return *(long*)self == *(long*)_Right;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool RefNotEquals(NativeInterop.dg* self, NativeInterop.dg* _Right)
	{
		return *(long*)self != *(long*)_Right;
	}

	internal static unsafe NativeInterop.dg* InitializeFromString(NativeInterop.dg* self, sbyte* _Parg, NativeInterop._Container_base0* _Pstring)
	{
		*(sbyte**)self = _Parg;
		return self;
	}

	internal static unsafe sbyte* ReturnSBytePointer(sbyte* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe sbyte* GetSBytePointer(NativeInterop.dg* self)
	{
		return *(sbyte**)self;
	}

	internal static unsafe NativeInterop._Facet_base** ReturnFacetPointer(NativeInterop._Facet_base** _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.mt* InitializeFacetFrom(NativeInterop.mt* self, NativeInterop._Zero_then_variadic_args_t tag, NativeInterop._Facet_base** source)
	{
		*(long*)self = *(long*)source;
		return self;
	}

	internal static unsafe NativeInterop.mu* InitializeFacetPointer(NativeInterop.mu* self, NativeInterop._Facet_base* _Ptr)
	{
		*(NativeInterop._Facet_base**)self = _Ptr;
		return self;
	}

	internal static unsafe NativeInterop.mv* CastToFacetHolder(NativeInterop.mt* self)
	{
		return (NativeInterop.mv*)self;
	}

	internal static unsafe NativeInterop._Facet_base* ExchangeFacetPointer(NativeInterop._Facet_base** _Val, NativeInterop._Facet_base** _New_val)
	{
		NativeInterop._Facet_base* result = *_Val;
		*_Val = *_New_val;
		return result;
	}

	/// <summary>
	/// Hands the stored pointer to the caller and zeroes the slot, so the holder no longer frees
	/// it.
	/// </summary>
	internal static unsafe NativeInterop._Facet_base* ReleaseFacetPointer(NativeInterop.mu* self)
	{
		NativeInterop._Facet_base* result = *(NativeInterop._Facet_base**)self;
		*(long*)self = 0L;
		return result;
	}

	internal static unsafe NativeInterop.jn* ReturnLocaleRef(NativeInterop.jn* _Val)
	{
		return _Val;
	}

	internal static int NormalizeOpenMode(int _Mode)
	{
		int num = 0;
		int num2;
		// Bit 1 in the input clears the 4 flag, and without bit 1 the result starts at 4.
		if ((_Mode & 1) != 0)
		{
			num2 = num;
		}
		else
		{
			num2 = 4;
		}
		num = num2;
		// Bit 2 in the input suppresses flag 2, so an input of 1 maps to 2, 3 maps to 0 and 2 maps
		// to 4.
		if ((_Mode & 2) == 0)
		{
			num |= 2;
		}
		if ((_Mode & 8) != 0)
		{
			num |= 8;
		}
		// Input bit 4 becomes output 0x10, while input bit 8 passes through as 8.
		if ((_Mode & 4) != 0)
		{
			num |= 0x10;
		}
		return num;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool CharEquals(char* _Left, char* _Right)
	{
		return *(short*)_Left == *(short*)_Right;
	}

	internal static unsafe ushort NormalizeCharMeta(ushort* _Meta)
	{
		ushort num = *_Meta;
		ushort num2;
		// 65535 is the same value ReturnMaxUShort produces and is folded to 0, so any other value
		// passes through unchanged.
		if (num == 65535)
		{
			num2 = 0;
		}
		else
		{
			num2 = num;
		}
		ushort result = num2;
		return result;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
	internal static unsafe char ReadCharMeta(ushort* _Meta)
	{
		return (char)*_Meta;
	}

	internal static unsafe char* ReturnCharPointer(char* _Val)
	{
		return _Val;
	}

	internal static unsafe char* ReturnCharPointerAlt(char* _Val)
	{
		return _Val;
	}

	internal static unsafe char** MaxCharPointer(char** _Left, char** _Right)
	{
		char** result;
		// The pointers are compared as unsigned addresses, and on a tie _Left is returned.
		if ((ulong)(*(long*)_Left) >= (ulong)(*(long*)_Right))
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool UShortEquals(ushort* _Left, ushort* _Right)
	{
		return *(short*)_Left == *(short*)_Right;
	}

	internal static unsafe ushort ReadUShortChar(char* _Ch)
	{
		return *_Ch;
	}

	internal static ushort ReturnMaxUShort()
	{
		return 65535;
	}

	internal static unsafe NativeInterop.jz* ReturnJzRef(NativeInterop.jz* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.kx* ReturnKxRef(NativeInterop.kx* _Val)
	{
		return _Val;
	}

	internal static unsafe NativeInterop.jz* ReturnJzRefAlt(NativeInterop.jz* self)
	{
		return self;
	}

	internal static unsafe NativeInterop.jz* ReturnJzRefSecond(NativeInterop.jz* _Arg)
	{
		return _Arg;
	}

	internal static unsafe char* CopyChars(char* _First1, char* _First2, ulong _Count)
	{
		// The count is in characters, and memmove copies two bytes per char, so overlapping ranges
		// are handled.
		memmove(_First1, _First2, _Count * 2);
		return _First1;
	}

	internal static unsafe NativeInterop.cu* AdvanceCharIterator(NativeInterop.cu* self)
	{
		*(long*)self = *(long*)self + 2;
		return self;
	}

	internal static unsafe NativeInterop.er* AdvanceWCharIterator(NativeInterop.er* self)
	{
		*(long*)self = *(long*)self + 2;
		return self;
	}

	internal static unsafe char* GetCharIteratorPointer(NativeInterop.cu* self)
	{
		return *(char**)self;
	}

	internal static unsafe char* GetWCharIteratorPointer(NativeInterop.er* self)
	{
		return *(char**)self;
	}

	internal static unsafe void SetIteratorContainer(NativeInterop._Iterator_base0* self, void* container)
	{
	}

	internal static unsafe NativeInterop.cu* InitializeCharIterator(NativeInterop.cu* self, char* _Parg, NativeInterop._Container_base0* _Pstring)
	{
		*(char**)self = _Parg;
		return self;
	}

	internal static unsafe NativeInterop.er* InitializeWCharIterator(NativeInterop.er* self, char* _Parg, NativeInterop._Container_base0* _Pstring)
	{
		*(char**)self = _Parg;
		return self;
	}

	internal static unsafe NativeInterop.kx* ReturnKxRefAlt(NativeInterop.kx* _Val)
	{
		return _Val;
	}

	internal static unsafe char* ReturnCharPointerThird(char* _Ptr)
	{
		return _Ptr;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ReadFileOverlapped(SelsaRen.Common.Win.HandleReadingPolicy* self, void* buffer, uint numberOfBytesToRead, uint* numberOfBytesRead, _OVERLAPPED* overlapped)
	{
		// A synchronous success returns at once. A failure is only retried through the overlapped
		// result when the read is still pending.
		if (ReadFile(*(void**)self, buffer, numberOfBytesToRead, numberOfBytesRead, overlapped) != 0)
		{
			return true;
		}
		// 997 is ERROR_IO_PENDING. Any other error is a real failure and returns false, leaving
		// GetLastError intact for the caller.
		if (GetLastError() != 997)
		{
			return false;
		}
		// The final 1 makes GetOverlappedResult wait until the read completes, so on return the
		// call behaves as blocking and numberOfBytesRead holds the final count.
		return GetOverlappedResult(*(void**)self, overlapped, numberOfBytesRead, 1) != 0;
	}

	internal static unsafe void FreeVirtualMemory(void* p)
	{
		// 32768 is MEM_RELEASE, which requires a size of 0 and a pointer to the base returned by
		// the original reservation, and it frees the whole region.
		VirtualFree(p, 0uL, 32768u);
	}

	internal static unsafe void SetBytesRead(SelsaRen.Common.Win.WinNativeObject.Reader* self, uint length, uint* bytesRead)
	{
		// A null bytesRead is allowed, and in that case the length is dropped.
		if (bytesRead != null)
		{
			*bytesRead = length;
		}
	}

	internal static unsafe SelsaRen.Common.Win.WinNativeObject* GetWinBuffer(NativeInterop.aug* self)
	{
		return *(SelsaRen.Common.Win.WinNativeObject**)self;
	}

	internal static unsafe void ReleaseAuiBuffer(NativeInterop.aui* self)
	{
		qno((NativeInterop.aug*)self);
	}

	internal static unsafe void ReleaseAukBuffer(SelsaRen.Common.Win.auk* self)
	{
		qng((SelsaRen.Common.aun*)self);
	}

	internal static unsafe SelsaRen.Common.Win.auk* InitializeAukBuffer(SelsaRen.Common.Win.auk* self)
	{
		SelsaRen.Common.Policies.DefaultValueCachePolicy p;
		// 16386 is passed straight to qnh, and p is used without being initialized.
		qnh((SelsaRen.Common.aun*)self, 16386u, p);
		return self;
	}

	internal static unsafe void DeleteLockSection(Loki.aul* self)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
	}

	internal static unsafe Loki.aul* InitializeLockSection(Loki.aul* self)
	{
		// The critical section must be initialized before any lock uses it and released with
		// DeleteLockSection exactly once.
		InitializeCriticalSection((_RTL_CRITICAL_SECTION*)self);
		return self;
	}

	internal static unsafe void ReleaseAumBuffer(NativeInterop.aum* self)
	{
		qno((NativeInterop.aug*)self);
	}

	internal static unsafe void ReleaseAdcBuffer(NativeInterop.adc* self)
	{
		qnq(self);
	}

	internal static unsafe void ReleaseYbBuffer(NativeInterop.yb* self)
	{
		ReleaseYbNodes(self);
	}

	internal static unsafe SelsaRen.Common.Win.auk.Item* GetAukItemPointer(NativeInterop.auj* self)
	{
		return *(SelsaRen.Common.Win.auk.Item**)self;
	}

	internal static ulong AlignDownTo64K(ulong offset)
	{
		// Clears the low 16 bits to align down to a 64 KB boundary, for example 0x12345 becomes
		// 0x10000. Values already aligned are returned unchanged.
		return offset - (offset & 65535);
	}

	internal static unsafe NativeInterop.xx* CopyXwToXx(NativeInterop.xw* self, NativeInterop.xx* target, ulong* _Val)
	{
		qsr(self, target, _Val);
		return target;
	}

	internal static unsafe void ReleaseYbNodes(NativeInterop.yb* self)
	{
		// qst receives the stored node before that node's 24-byte block is freed, so this order
		// must be kept.
		qst((NativeInterop.yi*)self, *(NativeInterop.ya**)self);
		delete(*(void**)self, 24uL);
	}

	internal static unsafe NativeInterop.auo* ReturnAuoRef(NativeInterop.auo* self)
	{
		return self;
	}

	internal static unsafe NativeInterop.abb* ZeroFloat(NativeInterop.abb* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe void ReleaseAutBuffer(NativeInterop.aut* self)
	{
		qpm(self);
	}

	internal static unsafe void ReleaseAuuBuffer(NativeInterop.auu* self)
	{
		ReleaseAuuNodes(self);
	}

	internal static unsafe void ReleaseAuvBuffer(NativeInterop.auv* self)
	{
		qpw(self);
	}

	internal static unsafe NativeInterop.adk* CastToAdk(NativeInterop.adj* self)
	{
		return (NativeInterop.adk*)self;
	}

	internal static unsafe float* GetXwFloatPointer(NativeInterop.xw* self)
	{
		return (float*)self;
	}

	internal static unsafe NativeInterop.yi* CastToYi(NativeInterop.yb* self)
	{
		return (NativeInterop.yi*)self;
	}

	internal static unsafe NativeInterop.yc* InitializeYcFromYa(NativeInterop.yb* self, NativeInterop.yc* target, NativeInterop.ya* _Where)
	{
		*(NativeInterop.ya**)target = _Where;
		return target;
	}

	internal static unsafe NativeInterop.adm* CopyYbToAdm(NativeInterop.yb* self, NativeInterop.adm* target)
	{
		*(long*)target = *(long*)self;
		return target;
	}

	internal static unsafe NativeInterop.yc* InitializeYcNode(NativeInterop.yc* self, NativeInterop.ya* _Pnode, NativeInterop.yg* _Plist)
	{
		*(NativeInterop.ya**)self = _Pnode;
		return self;
	}

	internal static unsafe NativeInterop.adm* InitializeAdmNode(NativeInterop.adm* self, NativeInterop.ya* _Pnode, NativeInterop.yg* _Plist)
	{
		*(NativeInterop.ya**)self = _Pnode;
		return self;
	}

	internal static unsafe NativeInterop.om* InitializeOmNode(NativeInterop.om* self, NativeInterop.ya* _Pnode, NativeInterop.yg* _Plist)
	{
		*(NativeInterop.ya**)self = _Pnode;
		return self;
	}

	internal static unsafe NativeInterop.NativeBlock16_01* GetAuaDataPointer(NativeInterop.aua* self)
	{
		// Node payload starts 16 bytes past the node address, after two pointer-sized fields.
		return (NativeInterop.NativeBlock16_01*)(*(byte**)self + 16);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AuyEquals(NativeInterop.auy* self, NativeInterop.auy* _Right)
	{
		return *(long*)self == *(long*)_Right;
	}

	internal static unsafe SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.aus.Entry* GetAudEntryPointer(NativeInterop.aud* self)
	{
		// Uses the same 16-byte payload offset as GetAuaDataPointer.
		return (SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.aus.Entry*)(*(byte**)self + 16);
	}

	internal static unsafe Loki.auz.Lock* InitializeAuzLock(Loki.auz.Lock* self, Loki.auz* owner)
	{
		return self;
	}

	internal static unsafe SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.aus.Entry* GetAucEntryPointer(NativeInterop.auc* self)
	{
		return (SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.aus.Entry*)(*(byte**)self + 16);
	}

	internal static unsafe NativeInterop.ov* InitializeOvNode(NativeInterop.ov* self, NativeInterop.ya* _Pnode, NativeInterop.yg* _Plist)
	{
		*(NativeInterop.ya**)self = _Pnode;
		return self;
	}

	internal static unsafe void ReleaseAuuNodes(NativeInterop.auu* self)
	{
		// The same order as ReleaseYbNodes, except that these nodes are 32 bytes.
		qtk((NativeInterop.avh*)self, *(NativeInterop.avl**)self);
		delete(*(void**)self, 32uL);
	}

	internal static unsafe NativeInterop.ava* ReturnAvaRef(NativeInterop.ava* self)
	{
		return self;
	}

	internal static unsafe NativeInterop.ov* AllocateAdkPointers(NativeInterop.adk* self, ulong _Count)
	{
		// 2305843009213693951 is (2^64 - 1) / 8, the largest count of 8-byte pointers whose byte
		// size fits in 64 bits.
		if (_Count > 2305843009213693951L)
		{
			pjl();
		}
		ulong num = unchecked((ulong)(_Count * 8));
		void* result;
		// Same split as AllocateArray24: 512 pointers (4096 bytes) or more take the pjm path, and
		// a zero count yields null.
		if (num >= 4096L)
		{
			result = (void*)pjm(num);
		}
		else
		{
			result = (((long)num != 0) ? AllocateMemory(num) : null);
		}
		return (NativeInterop.ov*)result;
	}

	internal static unsafe NativeInterop.yi* CastToYiAlt(NativeInterop.yj* self)
	{
		return (NativeInterop.yi*)self;
	}

	internal static unsafe ulong* ReturnULongPointer(ulong* _Val)
	{
		return _Val;
	}

	internal static unsafe float* GetAbbFloatPointer(NativeInterop.abb* self)
	{
		return (float*)self;
	}

	internal static unsafe SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.aus.Entry* ReturnEntryPointer(SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.aus.Entry* _Val)
	{
		return _Val;
	}

	internal static unsafe SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.aus.Entry* ReturnEntryPointerAlt(SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.aus.Entry* _Val)
	{
		return _Val;
	}

	internal static unsafe NativeInterop.NativeBlock16_01* ReturnAuwRef(NativeInterop.NativeBlock16_01* _Val)
	{
		return _Val;
	}

	internal static unsafe NativeInterop.NativeBlock16_01* GetAuaEntryPointer(NativeInterop.aua* self)
	{
		return (NativeInterop.NativeBlock16_01*)(*(byte**)self + 16);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AuyNotEquals(NativeInterop.auy* self, NativeInterop.auy* _Right)
	{
		return *(long*)self != *(long*)_Right;
	}

	internal static unsafe SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.aus.Entry* GetAudEntryPointerAlt(NativeInterop.aud* self)
	{
		return (SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.aus.Entry*)(*(byte**)self + 16);
	}

	internal static unsafe SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.aus.Entry* GetAucEntryPointerAlt(NativeInterop.auc* self)
	{
		return (SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.aus.Entry*)(*(byte**)self + 16);
	}

	internal static unsafe NativeInterop.avg* CastToAvg(NativeInterop.avf* self)
	{
		return (NativeInterop.avg*)self;
	}

	internal static unsafe float* GetAuqFloatPointer(NativeInterop.auq* self)
	{
		return (float*)self;
	}

	internal static unsafe NativeInterop.avh* CastToAvh(NativeInterop.auu* self)
	{
		return (NativeInterop.avh*)self;
	}

	internal static unsafe NativeInterop.aub* CopyAuuToAub(NativeInterop.auu* self, NativeInterop.aub* target)
	{
		*(long*)target = *(long*)self;
		return target;
	}

	internal static unsafe NativeInterop.aua* CopyAuuToAua(NativeInterop.auu* self, NativeInterop.aua* target)
	{
		*(long*)target = *(long*)self;
		return target;
	}

	internal static unsafe NativeInterop.avj* CastToAvj2(NativeInterop.auv* self)
	{
		return (NativeInterop.avj*)self;
	}

	internal static unsafe NativeInterop.aud* CopyAuvToAud(NativeInterop.auv* self, NativeInterop.aud* target)
	{
		*(long*)target = *(long*)self;
		return target;
	}

	internal static unsafe NativeInterop.avk* AllocateAvjNodes(NativeInterop.avj* self, ulong _Count)
	{
		// 461168601842738790 is (2^64 - 1) / 40 rounded down for 40-byte nodes. It matches
		// ReturnMaxAuvSize and ReturnMaxAvjSize, so change all three together.
		if (_Count > 461168601842738790L)
		{
			pjl();
		}
		ulong num = unchecked((ulong)(_Count * 40));
		void* result;
		// A count of 103 nodes (4120 bytes) is the first to take the pjm path, and zero yields
		// null.
		if (num >= 4096L)
		{
			result = (void*)pjm(num);
		}
		else
		{
			result = (((long)num != 0) ? AllocateMemory(num) : null);
		}
		return (NativeInterop.avk*)result;
	}

	internal static unsafe void ReleaseYgNode(NativeInterop.yg* self, NativeInterop.ya* _Ptr)
	{
	}

	internal static unsafe NativeInterop.ya* AllocateYaNodes(NativeInterop.yi* self, ulong _Count)
	{
		// Same 24-byte node bound as ReturnMaxYbSize, and the two values must stay equal.
		if (_Count > 768614336404564650L)
		{
			pjl();
		}
		ulong num = unchecked((ulong)(_Count * 24));
		void* result;
		if (num >= 4096L)
		{
			result = (void*)pjm(num);
		}
		else
		{
			result = (((long)num != 0) ? AllocateMemory(num) : null);
		}
		return (NativeInterop.ya*)result;
	}

	internal static unsafe NativeInterop.aub* InitializeAubNode(NativeInterop.aub* self, NativeInterop.avl* _Pnode, NativeInterop.avm* _Plist)
	{
		*(NativeInterop.avl**)self = _Pnode;
		return self;
	}

	internal static unsafe NativeInterop.aua* InitializeAuaNode(NativeInterop.aua* self, NativeInterop.avl* _Pnode, NativeInterop.avm* _Plist)
	{
		*(NativeInterop.avl**)self = _Pnode;
		return self;
	}

	internal static unsafe NativeInterop.aud* InitializeAudNode(NativeInterop.aud* self, NativeInterop.avk* _Pnode, NativeInterop.avn* _Plist)
	{
		*(NativeInterop.avk**)self = _Pnode;
		return self;
	}

	internal static unsafe NativeInterop.auy* InitializeAuyNode(NativeInterop.auy* self, NativeInterop.avl* _Pnode, NativeInterop.avm* _Plist)
	{
		*(NativeInterop.avl**)self = _Pnode;
		return self;
	}

	internal static unsafe NativeInterop.auc* InitializeAucNode(NativeInterop.auc* self, NativeInterop.avk* _Pnode, NativeInterop.avn* _Plist)
	{
		*(NativeInterop.avk**)self = _Pnode;
		return self;
	}

	internal static unsafe NativeInterop.NativeBlock16_01* GetAuyDataPointer(NativeInterop.auy* self)
	{
		return (NativeInterop.NativeBlock16_01*)(*(byte**)self + 16);
	}

	internal static unsafe NativeInterop.avo* InitializeAvoNode(NativeInterop.avo* self, NativeInterop.avl* _Pnode, NativeInterop.avm* _Plist)
	{
		*(NativeInterop.avl**)self = _Pnode;
		return self;
	}

	internal static unsafe NativeInterop.avp* InitializeAvpNode(NativeInterop.avp* self, NativeInterop.avk* _Pnode, NativeInterop.avn* _Plist)
	{
		*(NativeInterop.avk**)self = _Pnode;
		return self;
	}

	internal static unsafe NativeInterop.aub* AllocateAvgPointers(NativeInterop.avg* self, ulong _Count)
	{
		// Same 8-byte bound and the same small, large and empty handling as AllocateAdkPointers.
		if (_Count > 2305843009213693951L)
		{
			pjl();
		}
		ulong num = unchecked((ulong)(_Count * 8));
		void* result;
		if (num >= 4096L)
		{
			result = (void*)pjm(num);
		}
		else
		{
			result = (((long)num != 0) ? AllocateMemory(num) : null);
		}
		return (NativeInterop.aub*)result;
	}

	internal static unsafe NativeInterop.avh* CastToAvh(NativeInterop.avq* self)
	{
		return (NativeInterop.avh*)self;
	}

	internal static unsafe NativeInterop.avj* CastToAvj(NativeInterop.avr* self)
	{
		return (NativeInterop.avj*)self;
	}

	internal static unsafe NativeInterop.aud* InitializeAudFromAvk(NativeInterop.auv* self, NativeInterop.aud* target, NativeInterop.avk* _Where)
	{
		*(NativeInterop.avk**)target = _Where;
		return target;
	}

	internal static unsafe NativeInterop.avl* AllocateAvlNodes(NativeInterop.avh* self, ulong _Count)
	{
		// 576460752303423487 is (2^64 - 1) / 32 for 32-byte nodes. It matches ReturnMaxAuuSize and
		// the 32-byte size released in DeallocateAvlNode.
		if (_Count > 576460752303423487L)
		{
			pjl();
		}
		ulong num = unchecked((ulong)(_Count * 32));
		void* result;
		if (num >= 4096L)
		{
			result = (void*)pjm(num);
		}
		else
		{
			result = (((long)num != 0) ? AllocateMemory(num) : null);
		}
		return (NativeInterop.avl*)result;
	}

	internal static unsafe void ReleaseAvnNode(NativeInterop.avn* self, NativeInterop.avk* _Ptr)
	{
	}

	internal static unsafe SelsaRen.Common.Win.WinNativeObject* GetWinBufferAlt(NativeInterop.NativeBlock16_14* self)
	{
		return *(SelsaRen.Common.Win.WinNativeObject**)self;
	}

	internal static unsafe SelsaRen.Common.Win.auk.Item* GetAukItemPointerAlt(NativeInterop.NativeBlock16_17* self)
	{
		return *(SelsaRen.Common.Win.auk.Item**)self;
	}

	internal static unsafe uint* MaxUIntPointer(uint* _Left, uint* _Right)
	{
		uint* result;
		if ((uint)(*(int*)_Right) >= (uint)(*(int*)_Left))
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AurNotEquals(NativeInterop.NativeBlock8_01* _Left, NativeInterop.NativeBlock8_01* _Right)
	{
		return *(long*)_Left != *(long*)_Right;
	}

	internal static unsafe void SwapWinBuffers(SelsaRen.Common.Win.WinNativeObject** _Left, SelsaRen.Common.Win.WinNativeObject** _Right)
	{
		SelsaRen.Common.Win.WinNativeObject* result = *_Left;
		*_Left = *_Right;
		*_Right = result;
	}

	internal static unsafe void DestroyOvRange(NativeInterop.ov* _First, NativeInterop.ov* _Last)
	{
	}

	internal static unsafe void DeallocateYaNode(NativeInterop.yi* _Al, NativeInterop.ya* _Ptr)
	{
		// The size passed to delete must equal the 24-byte stride used by AllocateYaNodes.
		delete(_Ptr, 24uL);
	}

	internal static unsafe NativeInterop.act* InitializeActFloat(NativeInterop.act* self, NativeInterop._Zero_then_variadic_args_t tag, NativeInterop._Zero_then_variadic_args_t* args, float* value)
	{
		*(float*)self = *value;
		return self;
	}

	internal static unsafe NativeInterop.NativeBlock16_17* ReturnAuhRef(NativeInterop.NativeBlock16_17* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void SwapAukItems(SelsaRen.Common.Win.auk.Item** _Left, SelsaRen.Common.Win.auk.Item** _Right)
	{
		SelsaRen.Common.Win.auk.Item* result = *_Left;
		*_Left = *_Right;
		*_Right = result;
	}

	internal static unsafe NativeInterop.ov* DereferenceOv(NativeInterop.ov** _It)
	{
		return *_It;
	}

	internal static unsafe NativeInterop.yg* ReturnYgRef(NativeInterop.yg* _Val)
	{
		return _Val;
	}

	internal static unsafe void DestroyAubRange(NativeInterop.aub* _First, NativeInterop.aub* _Last)
	{
	}

	internal static unsafe void DeallocateAvlNode(NativeInterop.avh* _Al, NativeInterop.avl* _Ptr)
	{
		delete(_Ptr, 32uL);
	}

	internal static unsafe void InitializeDefaultCachePolicy(SelsaRen.Common.Policies.DefaultValueCachePolicy* self, SelsaRen.Common.aun* storage, NativeInterop.NativeBlock16_17* item)
	{
	}

	internal static unsafe void AssignAvkPointer(NativeInterop.avk** _Obj, NativeInterop.avk** value)
	{
		*_Obj = *value;
	}

	internal static unsafe void DeallocateAvkNodes(NativeInterop.avj* _Al, NativeInterop.avk* _Ptr)
	{
		// 40 bytes matches the node stride in AllocateAvjNodes.
		delete(_Ptr, 40uL);
	}

	internal static unsafe void AssignYaPointer(NativeInterop.ya** _Obj, NativeInterop.ya** value)
	{
		*_Obj = *value;
	}

	internal static unsafe void DeallocateYaNodes(NativeInterop.yi* _Al, NativeInterop.ya* _Ptr)
	{
		delete(_Ptr, 24uL);
	}

	internal static unsafe SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.aus.Entry* ReturnEntryRef(SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.aus.Entry* _Val)
	{
		return _Val;
	}

	internal static unsafe SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.aus.Entry* ReturnEntryRefAlt(SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.aus.Entry* _Val)
	{
		return _Val;
	}

	internal static unsafe NativeInterop.NativeBlock16_01* ReturnAuwRefAlt(NativeInterop.NativeBlock16_01* _Val)
	{
		return _Val;
	}

	internal static unsafe NativeInterop.aud* ReturnAudRef(NativeInterop.aud* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeInterop.aub* DereferenceAub(NativeInterop.aub** _It)
	{
		return *_It;
	}

	internal static unsafe NativeInterop.avm* ReturnAvmRef(NativeInterop.avm* _Val)
	{
		return _Val;
	}

	internal static unsafe NativeInterop.avn* ReturnAvnRef(NativeInterop.avn* _Val)
	{
		return _Val;
	}

	internal static unsafe void AssignAvlPointer(NativeInterop.avl** _Obj, NativeInterop.avl** value)
	{
		*_Obj = *value;
	}

	internal static unsafe NativeInterop.avn* ReturnAvnRefAlt(NativeInterop.avn* _Val)
	{
		return _Val;
	}

	internal static unsafe void NoOpAvu(NativeInterop.avu* self)
	{
	}

	internal static unsafe void ReleaseAvvBuffer(NativeInterop.avv* self)
	{
		qwh((NativeInterop.avw*)self);
	}

	internal static unsafe void NoOpAdz(NativeInterop.adz* self)
	{
	}

	internal static unsafe void ReleaseAbmBuffer(NativeInterop.abm* self)
	{
		qwi((NativeInterop.abn*)self);
	}

	internal static unsafe ulong* ReturnULongRef(ulong* _Val)
	{
		return _Val;
	}

	internal static unsafe void ReleaseWinBufferHolder(NativeInterop.avy* self)
	{
		// A null holder is skipped. Otherwise qwm runs before the 312-byte object is freed, and
		// the slot is not cleared.
		SelsaRen.Common.Win.WinNativeObject* ptr = *(SelsaRen.Common.Win.WinNativeObject**)self;
		if (ptr != null)
		{
			qwm(ptr);
			delete(ptr, 312uL);
		}
	}

	/// <summary>
	/// Overwrites the slot without releasing any earlier pointer, so the caller must release it
	/// first.
	/// </summary>
	internal static unsafe NativeInterop.avy* AssignWinBufferHolder(NativeInterop.avy* self, SelsaRen.Common.Win.WinNativeObject* _Ptr_)
	{
		*(SelsaRen.Common.Win.WinNativeObject**)self = _Ptr_;
		return self;
	}

	internal static unsafe NativeInterop.auc* CastToAuc(NativeInterop.NativeBlock8_01* self)
	{
		return (NativeInterop.auc*)self;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AucNotEquals(NativeInterop.auc* self, NativeInterop.auc* _Right)
	{
		return *(long*)self != *(long*)_Right;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool OmNotEquals(NativeInterop.om* self, NativeInterop.om* _Right)
	{
		return *(long*)self != *(long*)_Right;
	}

	internal static unsafe NativeInterop.aua* InitializeAuaFromAvl(NativeInterop.auu* self, NativeInterop.aua* target, NativeInterop.avl* _Where)
	{
		*(NativeInterop.avl**)target = _Where;
		return target;
	}

	internal static unsafe ulong ReturnMaxAuvSize(NativeInterop.auv* self)
	{
		// This must equal the overflow bound in AllocateAvjNodes.
		return 461168601842738790L;
	}

	internal static unsafe NativeInterop.avj* ReturnAvjRef(NativeInterop.avj* self)
	{
		return self;
	}

	internal static unsafe NativeInterop.acu* CastToAcu(NativeInterop.act* self)
	{
		return (NativeInterop.acu*)self;
	}

	/// <summary>
	/// Bit 1 of flags chooses whether the 312-byte object is freed after qwm. This size must match
	/// the one used in ReleaseWinBufferHolder.
	/// </summary>
	internal static unsafe void* DeleteWinBuffer(SelsaRen.Common.Win.WinNativeObject* self, uint flags)
	{
		qwm(self);
		if ((flags & 1) != 0)
		{
			delete(self, 312uL);
		}
		return (void*)self;
	}

	internal static unsafe void NoOpAvx(NativeInterop.avx* self)
	{
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AucEquals(NativeInterop.auc* self, NativeInterop.auc* _Right)
	{
		return *(long*)self == *(long*)_Right;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool OmEquals(NativeInterop.om* self, NativeInterop.om* _Right)
	{
		return *(long*)self == *(long*)_Right;
	}

	internal static unsafe float GetAuqFloatValue(NativeInterop.auq* self)
	{
		return *(float*)self;
	}

	internal static unsafe ulong ReturnMaxAuuSize(NativeInterop.auu* self)
	{
		return 576460752303423487L;
	}

	internal static unsafe NativeInterop.avj* CastToAvj(NativeInterop.auv* self)
	{
		return (NativeInterop.avj*)self;
	}

	internal static unsafe ulong ReturnMaxAvjSize(NativeInterop.avj* self)
	{
		return 461168601842738790L;
	}

	internal static unsafe float GetXwFloatValue(NativeInterop.xw* self)
	{
		return *(float*)self;
	}

	internal static unsafe ulong ReturnMaxYbSize(NativeInterop.yb* self)
	{
		return 768614336404564650L;
	}

	internal static unsafe NativeInterop.om* CopyYbToOm(NativeInterop.yb* self, NativeInterop.om* target)
	{
		*(long*)target = *(long*)self;
		return target;
	}

	internal static unsafe void ReleaseXwClearGuard(NativeInterop.xw._Clear_guard* self)
	{
		ulong num = unchecked((ulong)(*(long*)self));
		if (num != 0L)
		{
			qyu(num);
		}
	}

	internal static unsafe NativeInterop.xw._Clear_guard* InitializeXwClearGuard(NativeInterop.xw._Clear_guard* self, NativeInterop.xw* _Target_)
	{
		*(NativeInterop.xw**)self = _Target_;
		return self;
	}

	internal static unsafe void ReleaseAuqClearGuard(NativeInterop.auq._Clear_guard* self)
	{
		ulong num = unchecked((ulong)(*(long*)self));
		if (num != 0L)
		{
			qyp(num);
		}
	}

	internal static unsafe NativeInterop.auq._Clear_guard* InitializeAuqClearGuard(NativeInterop.auq._Clear_guard* self, NativeInterop.auq* _Target_)
	{
		*(NativeInterop.auq**)self = _Target_;
		return self;
	}

	internal static unsafe NativeInterop.NativeBlock16_01* GetAubDataPointer(NativeInterop.aub* self)
	{
		return (NativeInterop.NativeBlock16_01*)(*(byte**)self + 16);
	}
}
