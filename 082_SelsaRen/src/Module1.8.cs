/*
 * Thin unsafe helpers over native memory. Most methods read the first pointer or integer stored at
 * an address, reinterpret a pointer as another type, or return their argument unchanged. The rest
 * swap or exchange pointer slots, allocate and free 32-byte list nodes, and tear down fixed-size
 * native objects. Release methods run a teardown call and then return the block, with its byte
 * size, to the sized extern delete. A second group maps LogOperationType and LogContext values to
 * data-change categories. Variant-destruction helpers pick an action from a which index: pkp for
 * two alternatives, nothing for two others, and ThrowUnreachable for the rest.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using SelsaRen.Common;
using SelsaRen.Common.Win;
using SelsaRen.EngineCore;
using boost;
using boost.detail.aligned_storage;
using boost.detail.variant;
using boost.iterators;
using boost.mpl;
using boost.optional_detail;
using NativeLayouts;

internal partial class Module1
{
    /// <summary>
    /// Sized deallocation. Every freeing path in this file passes the block together with the byte
    /// size it was allocated with, for example 32 for list nodes and 136 for RowHistory.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, ulong p1);

    /// <summary>
    /// This is the placement-delete counterpart of PlacementNew. It is empty because placement
    /// storage belongs to the caller and must not be freed here.
    /// </summary>
    internal unsafe static void delete(void* block, void* place, ax.__clr_placement_new_t tag)
    {}

    /// <summary>
    /// Reads the first four bytes of the TableName as its id. This assumes the id is stored at
    /// offset 0.
    /// </summary>
    internal unsafe static int ReadTableNameId(TableName* self)
    {
      return *(int*) self;
    }

    /// <summary>
    /// Placement form: no memory is obtained, and the caller's address comes back unchanged so an
    /// object can be built in storage the caller already owns.
    /// </summary>
    internal unsafe static void* PlacementNew(ulong size, void* _Where, ax.__clr_placement_new_t tag)
    {
      return _Where;
    }

    /// <summary>
    /// Returns 0 only when 0 &lt; cchDest &lt;= cchMax. Otherwise it returns a negative error code.
    /// For example, with cchMax 100, a cchDest of 100 gives 0, while 0 or 101 gives the error.
    /// </summary>
    internal unsafe static int ValidateStringBuffer3(char* pszDest, ulong cchDest, ulong cchMax)
    {
      int num = 0;
      if ((long) cchDest == 0L || cchDest > cchMax)
        num = -2147024809;
      return num;
    }

    /// <summary>
    /// Hands the same address to xgv twice, once typed as the list and once as its allocator, so
    /// the list object doubles as its own allocator.
    /// </summary>
    internal unsafe static void TidyRgList(NativeBlock16_03* self)
    {
      xgv((vt*) self, (vu*) self);
    }

    /// <summary>
    /// Follows the node pointer held in the first field, then steps seven ints (28 bytes) into that
    /// node to reach the stored int value.
    /// </summary>
    internal unsafe static int* GetAciPointer(aci* self)
    {
      return (int*) *(void**) self + 7;
    }

    internal unsafe static void TidyUkList(uk* self)
    {
      xgv((vt*) self, (vu*) self);
    }

    /// <summary>
    /// Stores only the node pointer in the first field. The _Plist argument is not recorded, so two
    /// such iterators compare by node alone.
    /// </summary>
    internal unsafe static aci* SetAciNode(aci* self, abc* _Pnode, vt* _Plist)
    {
      *(void**) self = (void*) _Pnode;
      return self;
    }

    internal unsafe static vt* UkAsVt(uk* self)
    {
      return (vt*) self;
    }

    internal unsafe static vu* UkAsAllocator(uk* self)
    {
      return (vu*) self;
    }

    internal unsafe static vu* XhAsAllocator(xh* self)
    {
      return (vu*) self;
    }

    /// <summary>
    /// Overwrites the first eight bytes with the value returned by xgz for this same object used as
    /// an allocator.
    /// </summary>
    internal unsafe static void ResetUkHead(uk* self)
    {
      *(ulong*) self = (ulong) xgz((vu*) self);
    }

    internal unsafe static vv* UkAsComparer(uk* self)
    {
      return (vv*) self;
    }

    internal unsafe static vv* YfAsComparer(yf* self)
    {
      return (vv*) self;
    }

    /// <summary>
    /// Wraps the raw block pointer in a managed handle. The pointer is passed straight through and
    /// not copied here.
    /// </summary>
    internal unsafe static LogOperationHandle WrapLogOperation(NativeBlock16_76* ptr)
    {
      return new LogOperationHandle(ptr);
    }

    internal unsafe static vt* ForwardVt(vt* _Val)
    {
      return _Val;
    }

    /// <summary>
    /// Three-step exchange through a temporary. The slots are written as ulong, which assumes
    /// 8-byte pointers; the other Swap methods below make the same assumption.
    /// </summary>
    internal unsafe static void SwapRow(Row** _Left, Row** _Right)
    {
      Row* row = (Row*) *(void**) _Left;
      *(ulong*) _Left = (ulong) *(void**) _Right;
      *(ulong*) _Right = (ulong) row;
    }

    /// <summary>
    /// Same pattern as SetAciNode: the list argument is dropped and only the node is kept.
    /// </summary>
    internal unsafe static abg* SetAbgNode(abg* self, abc* node, vt* list)
    {
      *(void**) self = (void*) node;
      return self;
    }

    /// <summary>
    /// Allocates room for _Count nodes of 32 bytes each. The limit 576460752303423487 is
    /// ulong.MaxValue / 32 (2^59 - 1), so the multiplication below cannot overflow once the check
    /// passes; larger counts call pjl first.
    /// </summary>
    internal unsafe static abc* AllocateNodes(vu* self, ulong _Count)
    {
      if (_Count > 576460752303423487UL)
        pjl();
      // Worked sizes: _Count 100 gives 3200 bytes, which goes to AllocateMemory; _Count 128 gives
      // exactly 4096, which goes to pjm; _Count 0 returns null without allocating.
      ulong num = _Count * 32UL;
      void* storage;
      if (num >= 4096UL)
        storage = (void*) pjm(num);
      else if ((long) num != 0L)
        storage = AllocateMemory(num);
      else
        storage = (void*) null;
      return (abc*) storage;
    }

    internal unsafe static vt* UkAsVtAlt(uk* self)
    {
      return (vt*) self;
    }

    /// <summary>
    /// Frees one 32-byte node. The size passed to delete is fixed at 32, the per-node size used by
    /// AllocateNodes.
    /// </summary>
    internal unsafe static void FreeNodes(vu* _Al, abc* _Ptr)
    {
      void* block;
      ulong size = 32;
      block = (void*) _Ptr;
      delete(block, size);
    }

    internal unsafe static vv* ForwardVv(vv* _Arg)
    {
      return _Arg;
    }

    internal unsafe static Row** ForwardRowPointer(Row** _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Copies the node pointer from source into _Obj. It is a plain pointer copy with no ownership
    /// transfer.
    /// </summary>
    internal unsafe static void ConstructNodePointer(abc** _Obj, abc** source)
    {
      *(void**) _Obj = *(void**) source;
    }

    internal unsafe static vt* ForwardVtAlt(vt* _Val)
    {
      return _Val;
    }

    /// <summary>
    /// Reinterprets the object as aei and hands it to xie. DestroyAfb below does the same for afb.
    /// </summary>
    internal unsafe static void DestroyAeh(aeh* self)
    {
      xie((aei*) self);
    }

    internal unsafe static int* ForwardInt(int* _Val)
    {
      return _Val;
    }

    internal unsafe static vu* ForwardAllocator(vu* self)
    {
      return self;
    }

    internal unsafe static void DestroyAfb(afb* self)
    {
      xie((aei*) self);
    }

    /// <summary>
    /// Reports the same 2^59 - 1 bound that AllocateNodes enforces, so a size check against this
    /// value matches the allocator's own overflow check.
    /// </summary>
    internal unsafe static ulong GetMaxSize(uk* self)
    {
      return 576460752303423487;
    }

    internal unsafe static vu* UkAsAllocatorAlt(uk* self)
    {
      return (vu*) self;
    }

    internal unsafe static ulong GetAllocatorMaxSize(vu* allocator)
    {
      return 576460752303423487;
    }

    internal unsafe static vu* XhAsAllocatorAlt(xh* self)
    {
      return (vu*) self;
    }

    internal unsafe static abg* ForwardAbg(abg* _Arg)
    {
      return _Arg;
    }

    internal unsafe static int* ForwardIntAlt(int* _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Stores the new pointer and returns the previous one, so the caller receives the old node,
    /// for example to free it.
    /// </summary>
    internal unsafe static abc* ExchangeNodePointer(abc** _Val, abc** _New_val)
    {
      void* ret_val = *(void**) _Val;
      *(void**) _Val = *(void**) _New_val;
      return (abc*) ret_val;
    }

    internal unsafe static void FreeNodesAlt(vu* _Al, abc* _Ptr)
    {
      void* block;
      ulong size = 32;
      block = (void*) _Ptr;
      delete(block, size);
    }

    /// <summary>
    /// Intentionally empty: a raw pointer has nothing to tear down.
    /// </summary>
    internal unsafe static void DestroyNodePointer(abc** _Obj)
    {}

    internal unsafe static abc** ForwardNodePointer(abc** _Val)
    {
      return _Val;
    }

    internal unsafe static abc** ForwardNodePointerAlt(abc** _Arg)
    {
      return _Arg;
    }

    internal unsafe static int* ForwardIntSecond(int* _Val)
    {
      return _Val;
    }

    internal unsafe static void DestroyInt(vu* allocator, int* _Ptr)
    {}

    /// <summary>
    /// Same exchange as ExchangeNodePointer, but the new value is read through an untyped pointer
    /// slot.
    /// </summary>
    internal unsafe static abc* ExchangeNodePointerFromVoid(abc** _Val, void** _New_val)
    {
      void* ret_val = *(void**) _Val;
      *(void**) _Val = *_New_val;
      return (abc*) ret_val;
    }

    internal unsafe static int* ForwardIntThird(int* _Val)
    {
      return _Val;
    }

    internal unsafe static abc** ForwardNodePointerSecond(abc** _Arg)
    {
      return _Arg;
    }

    internal unsafe static void ConstructNodePointerAlt(abc** _Obj, abc** source)
    {
      *(void**) _Obj = *(void**) source;
    }

    internal unsafe static abc** ForwardNodePointerThird(abc** _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Copies the int into the slot. The allocator argument is not consulted.
    /// </summary>
    internal unsafe static void ConstructInt(vu* allocator, int* _Ptr, int* source)
    {
      *_Ptr = *source;
    }

    /// <summary>
    /// Strict less-than on the pointed-to ints. For values 3 and 3 it returns false, so equal keys
    /// are not ordered before each other.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsLessThan(vv* self, int* _Left, int* _Right)
    {
      return *_Left < *_Right;
    }

    internal unsafe static int* ForwardIntFourth(int* _Arg)
    {
      return _Arg;
    }

    internal unsafe static void delete(void* block, void* place, aj.__clr_placement_new_t tag)
    {}

    /// <summary>
    /// Maps a log operation to a DML category. InsertRows gives Insert, UpdateRows and UpdateBytes
    /// give Update, DeleteRows gives Delete, and every other value gives None.
    /// </summary>
    internal static DmlOperation ToDmlOperation(LogOperationType op)
    {
      if (op == LogOperationType.InsertRows)
        return DmlOperation.Insert;
      if (op == LogOperationType.UpdateRows || op == LogOperationType.UpdateBytes)
        return DmlOperation.Update;
      // UpdateBytes is reported as Update here, and IsDataModificationOperation lists it among
      // the data changes.
      return op == LogOperationType.DeleteRows ? DmlOperation.Delete : DmlOperation.None;
    }

    /// <summary>
    /// Reinterprets the first int as unsigned. For example, a stored -1 becomes 4294967295, so
    /// large ids keep their bit pattern.
    /// </summary>
    internal unsafe static uint ReadTransactionIdValue(TransactionId* self)
    {
      return (uint) *(int*) self;
    }

    internal unsafe static void* PlacementNew(ulong size, void* _Where, aj.__clr_placement_new_t tag)
    {
      return _Where;
    }

    internal unsafe static int ValidateStringBufferAlt2(char* pszDest, ulong cchDest, ulong cchMax)
    {
      int num = 0;
      if ((long) cchDest == 0L || cchDest > cchMax)
        num = -2147024809;
      return num;
    }

    /// <summary>
    /// Like TidyRgList: the one address is passed to xpf as both the list and its allocator.
    /// </summary>
    internal unsafe static void TidyApsList(aps* self)
    {
      xpf((aqq*) self, (aqr*) self);
    }

    internal unsafe static RowHistory* GetRowHistory(cpb* self)
    {
      return (RowHistory*) *(void**) self;
    }

    internal unsafe static Transaction* GetTransaction(cpd* self)
    {
      return (Transaction*) *(void**) self;
    }

    /// <summary>
    /// An optional-style slot counts as holding a value when its first pointer field is non-null.
    /// HasValueAlt applies the same test to NativeBlock16_76.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HasValue(NativeBlock16_89* self)
    {
      return *(void**) self != null;
    }

    /// <summary>
    /// True only when the first int equals exactly 2. Every other value, including 0 and negatives,
    /// gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsStateTwo(cpg* self)
    {
      return *(int*) self == 2;
    }

    internal unsafe static void TidyAqgList(aqg* self)
    {
      xpf((aqq*) self, (aqr*) self);
    }

    internal unsafe static Page* GetPage(aqf* self)
    {
      return (Page*) *(void**) self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HasValueAlt(NativeBlock16_76* self)
    {
      return *(void**) self != null;
    }

    internal unsafe static LogSourceRandomReader* GetLogSourceRandomReader(cpi* self)
    {
      return (LogSourceRandomReader*) *(void**) self;
    }

    internal unsafe static aqq* AqgAsAqq(aqg* self)
    {
      return (aqq*) self;
    }

    internal unsafe static aqr* AqgAsAqr(aqg* self)
    {
      return (aqr*) self;
    }

    internal unsafe static void* GetAzhAddress(azh* self)
    {
      return (void*) self;
    }

    internal unsafe static void DestroyAzh(azh* self)
    {}

    internal unsafe static aqr* AraAsAqr(ara* self)
    {
      return (aqr*) self;
    }

    internal unsafe static void* GetAzkAddress(azk* self)
    {
      return (void*) self;
    }

    /// <summary>
    /// Returns the optional's own address retyped as DateTime. No presence check is made, so the
    /// caller is expected to have tested it first.
    /// </summary>
    internal unsafe static DateTime* GetOptionalDateTime(cpn* self)
    {
      return (DateTime*) self;
    }

    internal unsafe static DateTime* GetOptionalDateTimeAlt(cpn* self)
    {
      return (DateTime*) self;
    }

    internal unsafe static void* GetOptionalAddress(cpn* self)
    {
      return (void*) self;
    }

    /// <summary>
    /// Each Wrap method builds a managed handle directly around the given native pointer. A null
    /// pointer is passed through unchanged.
    /// </summary>
    internal unsafe static CoreLogReader WrapRandomReader(LogSourceRandomReader* ptr)
    {
      return new CoreLogReader(ptr);
    }

    /// <summary>
    /// Each of these getters reads the first pointer-sized field and retypes it, so the block acts
    /// as a one-pointer holder.
    /// </summary>
    internal unsafe static NativeLogMessage* GetEngineGroup(NativeBlock16_98* self)
    {
      return (NativeLogMessage*) *(void**) self;
    }

    internal unsafe static LogOperation* GetLogOperation(NativeBlock16_76* self)
    {
      return (LogOperation*) *(void**) self;
    }

    internal unsafe static SequentialReaderHandle WrapSequentialReader(LogSourceSequentialReader* ptr)
    {
      return new SequentialReaderHandle(ptr);
    }

    internal unsafe static FnDbLogReaderHandle WrapFnDbLogReader(CoreFnDbLogReader* ptr)
    {
      return new FnDbLogReaderHandle(ptr);
    }

    internal unsafe static Transaction* GetTransactionFromCpc(NativeBlock16_95* self)
    {
      return (Transaction*) *(void**) self;
    }

    internal unsafe static Transaction* GetTransactionFromCpcAlt(NativeBlock16_95* self)
    {
      return (Transaction*) *(void**) self;
    }

    internal unsafe static Row* GetRow(NativeBlock16_89* self)
    {
      return (Row*) *(void**) self;
    }

    internal unsafe static RowHistory* GetRowHistoryFromCoz(NativeBlock16_90* self)
    {
      return (RowHistory*) *(void**) self;
    }

    internal unsafe static SysUser* GetSysUser(NativeBlock16_92* self)
    {
      return (SysUser*) *(void**) self;
    }

    internal unsafe static NativeBlock16_90* ForwardBlock90(NativeBlock16_90* _Arg)
    {
      return _Arg;
    }

    internal unsafe static NativeBlock16_76* ForwardBlock76(NativeBlock16_76* _Arg)
    {
      return _Arg;
    }

    internal unsafe static aqq* ForwardAqq(aqq* _Val)
    {
      return _Val;
    }

    /// <summary>
    /// Swaps two RowHistory pointers through a temporary, in the same three-step pattern as
    /// SwapRow.
    /// </summary>
    internal unsafe static void SwapRowHistory(RowHistory** _Left, RowHistory** _Right)
    {
      RowHistory* rowHistory = (RowHistory*) *(void**) _Left;
      *(ulong*) _Left = (ulong) *(void**) _Right;
      *(ulong*) _Right = (ulong) rowHistory;
    }

    internal unsafe static void SwapTransaction(Transaction** _Left, Transaction** _Right)
    {
      Transaction* transaction = (Transaction*) *(void**) _Left;
      *(ulong*) _Left = (ulong) *(void**) _Right;
      *(ulong*) _Right = (ulong) transaction;
    }

    internal unsafe static void SwapLogOperation(LogOperation** _Left, LogOperation** _Right)
    {
      LogOperation* logOperation = (LogOperation*) *(void**) _Left;
      *(ulong*) _Left = (ulong) *(void**) _Right;
      *(ulong*) _Right = (ulong) logOperation;
    }

    /// <summary>
    /// If the owned pointer is non-null, runs yiy on the RowHistory and then frees its 136 bytes.
    /// The slot itself is not cleared, so calling this twice on the same slot would reach delete
    /// twice.
    /// </summary>
    internal unsafe static void ReleaseRowHistoryPointer(cpq* self)
    {
      void* pointer = *(void**) self;
      if (pointer != null)
      {
        yiy((RowHistory*) pointer);
        void* block;
        ulong size = 136;
        block = pointer;
        delete(block, size);
      }
    }

    /// <summary>
    /// Overwrites the owned pointer without releasing the previous one. A still-held object stays
    /// allocated unless ReleaseRowHistoryPointer runs first.
    /// </summary>
    internal unsafe static cpq* ResetRowHistoryPointer(cpq* self, RowHistory* _Ptr_)
    {
      *(void**) self = (void*) _Ptr_;
      return self;
    }

    internal unsafe static NativeLogMessage* GetCmnLogMessage(cmn* self)
    {
      return (NativeLogMessage*) *(void**) self;
    }

    /// <summary>
    /// Non-negative values come back as-is. A negative value v returns -1 - v, its bitwise
    /// complement: -1 gives 0 and -3 gives 2. IsNegativeInt tests the same field's sign.
    /// </summary>
    internal unsafe static int ReadIntAbsoluteValue(awt* self)
    {
      int num = *(int*) self;
      if (num < 0)
        return -1 - num;
      return num;
    }

    /// <summary>
    /// Always runs yiy. Memory is freed only when bit 0 of flags is set: flags 1 tears down and
    /// frees, while flags 0 tears down and leaves the 136-byte block in place. The returned address
    /// must not be used after a freeing call.
    /// </summary>
    internal unsafe static void* ReleaseRowHistoryWithFlags(RowHistory* self, uint flags)
    {
      yiy(self);
      if (((int) flags & 1) != 0)
      {
        void* block;
        ulong size = 136;
        block = (void*) self;
        delete(block, size);
      }
      return (void*) self;
    }

    internal unsafe static void DestroyCpp(cpp* self)
    {}

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNegativeInt(awt* self)
    {
      return *(int*) self < 0;
    }

    /// <summary>
    /// Frees a 64-byte asd node through the shared sized delete.
    /// </summary>
    internal unsafe static void FreeAsdNode(aqr* _Al, asd* _Ptr)
    {
      void* block;
      ulong size = 64;
      block = (void*) _Ptr;
      delete(block, size);
    }

    internal unsafe static RowHistory** ForwardRowHistoryPointer(RowHistory** _Arg)
    {
      return _Arg;
    }

    internal unsafe static Transaction** ForwardTransactionPointer(Transaction** _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Fills in default tag values and null type-list pointers. Only internal_which, logical_which
    /// and storage affect what DestroyVariantByWhich does.
    /// </summary>
    internal unsafe static void DestroyVariantContent(int internal_which, int logical_which, destroyer* visitor, void* storage)
    {
      awt.has_fallback_type_ hasFallbackType = default(awt.has_fallback_type_);
      DefaultTag defaultTag = default(DefaultTag);
      DestroyVariantByWhich(internal_which, logical_which, visitor, storage, defaultTag, hasFallbackType, (BabTag*) null, (bac*) null);
    }

    internal unsafe static LogOperation** ForwardLogOperationPointer(LogOperation** _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Null-checked teardown: xlq runs and then the 72-byte reader is freed. The slot keeps its old
    /// value afterwards.
    /// </summary>
    internal unsafe static void ReleaseLogSourceRandomReader(cpz* self)
    {
      LogSourceRandomReader* reader = (LogSourceRandomReader*) *(void**) self;
      if (reader != null)
      {
        xlq(reader);
        void* block;
        ulong size = 72;
        block = (void*) reader;
        delete(block, size);
      }
    }

    /// <summary>
    /// Each Reset method below stores the new pointer without freeing the old one. This matches
    /// ResetRowHistoryPointer.
    /// </summary>
    internal unsafe static cpz* ResetRandomReaderPointer(cpz* self, LogSourceRandomReader* _Ptr_)
    {
      *(void**) self = (void*) _Ptr_;
      return self;
    }

    /// <summary>
    /// The same pattern as ReleaseLogSourceRandomReader, with xlp and a 168-byte block.
    /// </summary>
    internal unsafe static void ReleaseLogSourceSequentialReader(cqb* self)
    {
      LogSourceSequentialReader* reader = (LogSourceSequentialReader*) *(void**) self;
      if (reader != null)
      {
        xlp(reader);
        void* block;
        ulong size = 168;
        block = (void*) reader;
        delete(block, size);
      }
    }

    internal unsafe static cqb* ResetSequentialReaderPointer(cqb* self, LogSourceSequentialReader* _Ptr_)
    {
      *(void**) self = (void*) _Ptr_;
      return self;
    }

    /// <summary>
    /// The same pattern again, with xln and a 120-byte block.
    /// </summary>
    internal unsafe static void ReleaseCoreFnDbLogReader(cqd* self)
    {
      CoreFnDbLogReader* reader = (CoreFnDbLogReader*) *(void**) self;
      if (reader != null)
      {
        xln(reader);
        void* block;
        ulong size = 120;
        block = (void*) reader;
        delete(block, size);
      }
    }

    internal unsafe static cqd* ResetFnDbReaderPointer(cqd* self, CoreFnDbLogReader* _Ptr_)
    {
      *(void**) self = (void*) _Ptr_;
      return self;
    }

    /// <summary>
    /// Always runs xlq, and frees the 72 bytes only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* ReleaseRandomReaderWithFlags(LogSourceRandomReader* self, uint flags)
    {
      xlq(self);
      if (((int) flags & 1) != 0)
      {
        void* block;
        ulong size = 72;
        block = (void*) self;
        delete(block, size);
      }
      return (void*) self;
    }

    internal unsafe static void DestroyCpy(cpy* self)
    {}

    /// <summary>
    /// Always runs xlp, and frees the 168 bytes only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* ReleaseSequentialReaderWithFlags(LogSourceSequentialReader* self, uint flags)
    {
      xlp(self);
      if (((int) flags & 1) != 0)
      {
        void* block;
        ulong size = 168;
        block = (void*) self;
        delete(block, size);
      }
      return (void*) self;
    }

    internal unsafe static void DestroyCqa(cqa* self)
    {}

    /// <summary>
    /// Always runs xln, and frees the 120 bytes only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* ReleaseFnDbReaderWithFlags(CoreFnDbLogReader* self, uint flags)
    {
      xln(self);
      if (((int) flags & 1) != 0)
      {
        void* block;
        ulong size = 120;
        block = (void*) self;
        delete(block, size);
      }
      return (void*) self;
    }

    internal unsafe static void DestroyCqc(cqc* self)
    {}

    /// <summary>
    /// Returns the old asd pointer after storing the new one, in the same way as
    /// ExchangeNodePointer.
    /// </summary>
    internal unsafe static asd* ExchangeAsdPointer(asd** _Val, asd** _New_val)
    {
      void* ret_val = *(void**) _Val;
      *(void**) _Val = *(void**) _New_val;
      return (asd*) ret_val;
    }

    internal unsafe static void DestroyAsdPointer(asd** _Obj)
    {}

    /// <summary>
    /// Dispatches on logical_which alone. Values 0 and 1 run pkp on the storage, and 2 and 3 need
    /// no cleanup. Every other value, including 4 (handled by default) and negatives, calls
    /// ThrowUnreachable. The per-type helpers below follow the same split.
    /// </summary>
    internal unsafe static void DestroyVariantByWhich(int internal_which, int logical_which, destroyer* visitor, void* storage, DefaultTag tag, awt.has_fallback_type_ no_backup_flag, BabTag* typeList, bac* visitorTag)
    {
      switch (logical_which)
      {
        case 0:
          pkp((MappedFile.Offset*) storage);
          break;
        case 1:
          pkp((MappedFile.Offset*) storage);
          break;
        case 2:
        case 3:
          break;
        case 5:
          ThrowUnreachable();
          break;
        case 6:
          ThrowUnreachable();
          break;
        case 7:
          ThrowUnreachable();
          break;
        case 8:
          ThrowUnreachable();
          break;
        case 9:
          ThrowUnreachable();
          break;
        case 10:
          ThrowUnreachable();
          break;
        case 11:
          ThrowUnreachable();
          break;
        case 12:
          ThrowUnreachable();
          break;
        case 13:
          ThrowUnreachable();
          break;
        case 14:
          ThrowUnreachable();
          break;
        case 15:
          ThrowUnreachable();
          break;
        case 16:
          ThrowUnreachable();
          break;
        case 17:
          ThrowUnreachable();
          break;
        case 18:
          ThrowUnreachable();
          break;
        case 19:
          ThrowUnreachable();
          break;
        default:
          ThrowUnreachable();
          break;
      }
    }

    internal unsafe static ast* ForwardAst(ast* _Val)
    {
      return _Val;
    }

    /// <summary>
    /// Iterator and reverse-iterator storage is torn down with pkp, matching cases 0 and 1 of
    /// DestroyVariantByWhich.
    /// </summary>
    internal unsafe static void DestroyIteratorVariant(int internal_which, destroyer* visitor, void* storage, azi.iterator* t, awt.has_fallback_type_ fallbackFlag, int step)
    {
      pkp((MappedFile.Offset*) storage);
    }

    internal unsafe static void DestroyReverseIteratorVariant(int internal_which, destroyer* visitor, void* storage, azi.reverse_iterator* t, awt.has_fallback_type_ fallbackFlag, int step)
    {
      pkp((MappedFile.Offset*) storage);
    }

    /// <summary>
    /// Segment-position and bbc alternatives need no teardown, matching cases 2 and 3.
    /// </summary>
    internal unsafe static void DestroySegmentPositionVariant(int internal_which, destroyer* visitor, void* storage, LogSourceMetadataTraits.LogOperationsSetSegmentPosition** t, awt.has_fallback_type_ fallbackFlag, int step)
    {}

    internal unsafe static void DestroyBoostIteratorVariant(int internal_which, destroyer* visitor, void* storage, bbc* t, awt.has_fallback_type_ fallbackFlag, int step)
    {}

    /// <summary>
    /// Reaching the unrolled step means the index matched no alternative, so it calls
    /// ThrowUnreachable.
    /// </summary>
    internal unsafe static void DestroyUnrolledVariant(int internal_which, destroyer* visitor, void* storage, apply_visitor_unrolled* t, awt.has_fallback_type_ fallbackFlag, int step)
    {
      ThrowUnreachable();
    }

    internal unsafe static void DestroyVariantFallback(int internal_which, int logical_which, destroyer* visitor, void* storage, EaTag tag, awt.has_fallback_type_ no_backup_flag, BclTag* typeList, VisitorBbd* visitorTag)
    {
      ThrowUnreachable();
    }

    internal unsafe static void VisitIterator(int internal_which, destroyer* visitor, void* storage, azi.iterator* t, EaTag tag)
    {
      pkp((MappedFile.Offset*) storage);
    }

    internal unsafe static void VisitReverseIterator(int internal_which, destroyer* visitor, void* storage, azi.reverse_iterator* t, EaTag tag)
    {
      pkp((MappedFile.Offset*) storage);
    }

    internal unsafe static void VisitSegmentPosition(int internal_which, destroyer* visitor, void* storage, LogSourceMetadataTraits.LogOperationsSetSegmentPosition** t, EaTag tag)
    {}

    internal unsafe static void VisitBoostIterator(int internal_which, destroyer* visitor, void* storage, bbc* t, EaTag tag)
    {}

    /// <summary>
    /// Each As method retypes the variant's raw storage as the alternative chosen by the which
    /// index. No check is made that the index matches.
    /// </summary>
    internal unsafe static azi.iterator* AsIterator(void* storage)
    {
      return (azi.iterator*) storage;
    }

    internal unsafe static void DestroyIteratorOperand(destroyer* self, azi.iterator* operand, int step)
    {
      pkp((MappedFile.Offset*) operand);
    }

    internal unsafe static azi.reverse_iterator* AsReverseIterator(void* storage)
    {
      return (azi.reverse_iterator*) storage;
    }

    internal unsafe static void DestroyReverseIteratorOperand(destroyer* self, azi.reverse_iterator* operand, int step)
    {
      pkp((MappedFile.Offset*) operand);
    }

    internal unsafe static LogSourceMetadataTraits.LogOperationsSetSegmentPosition** AsSegmentPositionIterator(void* storage)
    {
      return (LogSourceMetadataTraits.LogOperationsSetSegmentPosition**) storage;
    }

    internal unsafe static void DestroySegmentPositionOperand(destroyer* self, LogSourceMetadataTraits.LogOperationsSetSegmentPosition** operand, int step)
    {}

    internal unsafe static bbc* AsBoostIterator(void* storage)
    {
      return (bbc*) storage;
    }

    internal unsafe static void DestroyBoostIteratorOperand(destroyer* self, bbc* operand, int step)
    {}

    /// <summary>
    /// Tears the iterator down with pkp, then frees 48 bytes only when bit 0 of flags is set. For
    /// reverse iterators the same steps free 72 bytes.
    /// </summary>
    internal unsafe static void* ReleaseIteratorWithFlags(azi.iterator* self, uint flags)
    {
      pkp((MappedFile.Offset*) self);
      if (((int) flags & 1) != 0)
      {
        void* block;
        ulong size = 48;
        block = (void*) self;
        delete(block, size);
      }
      return (void*) self;
    }

    internal unsafe static void* ReleaseReverseIteratorWithFlags(azi.reverse_iterator* self, uint flags)
    {
      pkp((MappedFile.Offset*) self);
      if (((int) flags & 1) != 0)
      {
        void* block;
        ulong size = 72;
        block = (void*) self;
        delete(block, size);
      }
      return (void*) self;
    }

    internal unsafe static void DestroyReverseIterator(azi.reverse_iterator* self)
    {
      pkp((MappedFile.Offset*) self);
    }

    internal unsafe static void DestroyIterator(azi.iterator* self)
    {
      pkp((MappedFile.Offset*) self);
    }

    /// <summary>
    /// The flag is the first byte of the SysUser, and any non-zero value counts as enabled.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsSysUserEnabled(SysUser* self)
    {
      return *(byte*) self != (byte) 0;
    }

    internal unsafe static SysUser* GetSysUserFromBmy(bmy* self)
    {
      return (SysUser*) *(void**) self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInsertOperation(LogOperationType op)
    {
      return op == LogOperationType.InsertRows;
    }

    /// <summary>
    /// Unlike ToDmlOperation and IsDataModificationOperation, this excludes UpdateBytes, so an
    /// UpdateBytes record returns false here.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInsertOrUpdateOperation(LogOperationType op)
    {
      return op == LogOperationType.InsertRows || op == LogOperationType.UpdateRows;
    }

    /// <summary>
    /// True for exactly four operation types: UpdateRows, UpdateBytes, InsertRows and DeleteRows.
    /// These are the same values that ToDmlOperation maps to something other than None.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDataModificationOperation(LogOperationType op)
    {
      return op == LogOperationType.UpdateRows || op == LogOperationType.UpdateBytes || (op == LogOperationType.InsertRows || op == LogOperationType.DeleteRows);
    }

    /// <summary>
    /// True only for LockingPage, Update and ModifyAll. Every other context returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDataContext(LogContext context)
    {
      return context == LogContext.LockingPage || context == LogContext.Update || context == LogContext.ModifyAll;
    }

    internal unsafe static void delete(void* block, void* place, aw.__clr_placement_new_t tag)
    {}

    internal unsafe static void* PlacementNew(ulong size, void* _Where, aw.__clr_placement_new_t tag)
    {
      return _Where;
    }

    internal unsafe static int ValidateStringBufferTwo(char* pszDest, ulong cchDest, ulong cchMax)
    {
      int num = 0;
      if ((long) cchDest == 0L || cchDest > cchMax)
        num = -2147024809;
      return num;
    }

    /// <summary>
    /// Iterators compare by the node pointer in their first field. Two iterators are equal exactly
    /// when they point at the same node, whatever list each came from.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNotEqualIterator(cqj* self, cqj* _Right)
    {
      return *(void**) self != *(void**) _Right;
    }

    /// <summary>
    /// The value lives 16 bytes into the node, past the node's own first two pointer fields.
    /// GetAzyValue and GetCqsValue use the same offset.
    /// </summary>
    internal unsafe static AllocationUnitId* GetAllocationUnitId(cqj* self)
    {
      return (AllocationUnitId*) ((byte*) *(void**) self + 16);
    }

    /// <summary>
    /// Runs xuk on the object retyped as rm, then returns the same address so calls can be chained.
    /// </summary>
    internal unsafe static rk* ResetRk(rk* self)
    {
      xuk((rm*) self);
      return self;
    }

    /// <summary>
    /// Follows the node pointer, then steps 32 bytes into the node to reach its list field.
    /// GetRmList uses the same offset.
    /// </summary>
    internal unsafe static rl* GetRkList(rk* self)
    {
      return (rl*) ((byte*) *(void**) self + 32);
    }

    internal unsafe static rk* SetRkNode(rk* self, ul* node, um* list)
    {
      *(void**) self = (void*) node;
      return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsEqualIterator(cqj* self, cqj* _Right)
    {
      return *(void**) self == *(void**) _Right;
    }

    internal unsafe static rl* GetRmList(rm* self)
    {
      return (rl*) ((byte*) *(void**) self + 32);
    }

    /// <summary>
    /// Copies only the node pointer, so the target then compares equal to source under
    /// IsEqualIterator.
    /// </summary>
    internal unsafe static cqj* CopyIterator(cql* source, cqj* target)
    {
      *(void**) target = *(void**) source;
      return target;
    }

    internal unsafe static cqj* SetIteratorNode(cqj* self, cqm* _Pnode, cqn* _Plist)
    {
      *(void**) self = (void*) _Pnode;
      return self;
    }

    /// <summary>
    /// Swaps two OfflineDatabase pointers through a temporary, with the same 8-byte write as the
    /// other swaps.
    /// </summary>
    internal unsafe static void SwapOfflineDatabase(OfflineDatabase** _Left, OfflineDatabase** _Right)
    {
      OfflineDatabase* offlineDatabase = (OfflineDatabase*) *(void**) _Left;
      *(ulong*) _Left = (ulong) *(void**) _Right;
      *(ulong*) _Right = (ulong) offlineDatabase;
    }

    internal unsafe static OfflineDatabase** GetOfflineDatabaseRef(OfflineDatabase** _Arg)
    {
      return _Arg;
    }

    internal unsafe static void delete(void* block, void* place, bc.__clr_placement_new_t tag)
    {}

    internal unsafe static void* PlacementNew(ulong size, void* _Where, bc.__clr_placement_new_t tag)
    {
      return _Where;
    }

    internal unsafe static int ValidateStringBufferThree(char* pszDest, ulong cchDest, ulong cchMax)
    {
      int num = 0;
      if ((long) cchDest == 0L || cchDest > cchMax)
        num = -2147024809;
      return num;
    }

    /// <summary>
    /// Compares the head pointers of two lists. The nodes' contents are never examined.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNotEqualAzy(NodeListHead* self, NodeListHead* _Right)
    {
      return *(void**) self != *(void**) _Right;
    }

    /// <summary>
    /// Returns the address of the int held 16 bytes into the current node. The node pointer must be
    /// non-null before this is called.
    /// </summary>
    internal unsafe static int* GetAzyValue(NodeListHead* self)
    {
      return (int*) ((byte*) *(void**) self + 16);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNotEqualCqs(NodeListHeadAlt* self, NodeListHeadAlt* _Right)
    {
      return *(void**) self != *(void**) _Right;
    }

    internal unsafe static cqt* GetCqsValue(NodeListHeadAlt* self)
    {
      return (cqt*) ((byte*) *(void**) self + 16);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsEqualAzy(NodeListHead* self, NodeListHead* _Right)
    {
      return *(void**) self == *(void**) _Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsEqualCqs(NodeListHeadAlt* self, NodeListHeadAlt* _Right)
    {
      return *(void**) self == *(void**) _Right;
    }

    /// <summary>
    /// Copies the first pointer field from an ayy into a NodeListHead. CopyCqvToCqs does the same
    /// for the Alt variant.
    /// </summary>
    internal unsafe static NodeListHead* CopyAyyToAzy(ayy* source, NodeListHead* target)
    {
      *(void**) target = *(void**) source;
      return target;
    }

    internal unsafe static NodeListHeadAlt* CopyCqvToCqs(cqv* source, NodeListHeadAlt* target)
    {
      *(void**) target = *(void**) source;
      return target;
    }
}
