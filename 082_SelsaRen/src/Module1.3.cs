/*
 * Bridges native data layouts and managed engine code for the partial class Module1. Most helpers
 * treat the first pointer-sized field of a native struct as its payload, and read, replace, swap
 * or release it. Copy helpers recast text, XML and filestream values as BinaryData and hand them
 * to AssignBinaryData. Job callbacks forward progress to the static
 * CoreEngineer.UserInterfaceObject and do nothing when it is null. EngineInstance and
 * CollationManagerInstance are created by their Get methods on first use and torn down by their
 * release methods, which also set a destroyed flag. The remaining members report unmanaged memory
 * to the GC, keep FieldFactoryWorker objects reachable through GCHandles, and return fixed type
 * codes and byte sizes per field type.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

using SelsaRen.EngineCore;
using NativeLayouts;

internal unsafe partial class Module1
{
	/// <summary>
	/// Frees a two-level structure: the owner's first field points to a BinaryData holder, and the
	/// holder's first field points to its buffer. The buffer goes to ReleaseNative before the
	/// holder is deleted with size 24, because the buffer pointer is read from the holder and
	/// cannot be read once the holder is gone. A null holder or a null buffer skips the matching
	/// step.
	/// </summary>
	internal static void ReleaseBinaryData(BinaryDataOwner* owner)
	{
		SelsaRen.Common.BinaryData* data = *(SelsaRen.Common.BinaryData**)owner;
		bool flag = data != null;
		if (flag)
		{
			void* buffer = *(void**)data;
			bool flag2 = buffer != null;
			if (flag2)
			{
				ReleaseNative(buffer);
			}
			delete((void*)data, 24UL);
		}
	}

	internal static void ClearBufferView(BufferView* view)
	{
	}

	/// <summary>
	/// Returns the holder's first field as is; no ownership moves and nothing is checked for null.
	/// </summary>
	internal static SelsaRen.Common.BinaryData* ReadBinaryData(BinaryDataHolder* holder)
	{
		return *(SelsaRen.Common.BinaryData**)holder;
	}

	/// <summary>
	/// Returns 0 when cchDest lies between 1 and cchMax inclusive, and the fixed negative error
	/// code otherwise. For example, with cchMax 260, a cchDest of 0 or 300 fails and 260 passes.
	/// </summary>
	internal static int ValidateCopyBuffer(char* pszDest, ulong cchDest, ulong cchMax)
	{
		int result = 0;
		bool flag = cchDest == 0 || cchDest > cchMax;
		if (flag)
		{
			result = -2147024809;
		}
		return result;
	}

	/// <summary>
	/// Detaches the pointer from the owner before releasing it, so the owner is already empty when
	/// ReleaseNative runs. A second call on the same owner then finds null and releases nothing.
	/// </summary>
	internal static void ReleasePointer(ByteArrayOwner* owner, void* unused)
	{
		byte* data = *(byte**)owner;
		*(byte**)owner = null;
		bool flag = data != null;
		if (flag)
		{
			ReleaseNative(data);
		}
	}

	internal static byte** AddressOfPointer(byte** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies the pointer value from source into the pair's first field. Source is not cleared, so
	/// afterward both refer to the same bytes.
	/// </summary>
	internal static ByteArrayPair* AssignFromPointer(ByteArrayPair* pair, _Zero_then_variadic_args_t tag, byte** source)
	{
		*(byte**)pair = *source;
		return pair;
	}

	/// <summary>
	/// Overwrites the owner's first field without releasing the previous pointer, so any release of
	/// that pointer is left to the caller.
	/// </summary>
	internal static ByteArrayOwner* SetPointer(ByteArrayOwner* owner, byte* data)
	{
		*(byte**)owner = data;
		return owner;
	}

	internal static byte* GetPointer(ByteArrayOwner* owner)
	{
		return *(byte**)owner;
	}

	internal static byte** ForwardPointerRef(byte** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchanges the two pointer values through a temporary; SwapPointerRefs below performs the
	/// same exchange.
	/// </summary>
	internal static void SwapPointers(byte** _Left, byte** _Right)
	{
		byte* ptr = *_Left;
		*_Left = *_Right;
		*_Right = ptr;
	}

	internal static void SwapPointerRefs(byte** _Left, byte** _Right)
	{
		byte* ptr = *_Left;
		*_Left = *_Right;
		*_Right = ptr;
	}

	internal static ByteIterator* ForwardIterator(ByteIterator* _Arg)
	{
		return _Arg;
	}

	internal static void SwapIterators(ByteIterator* _Left, ByteIterator* _Right)
	{
	}

	internal static void SwapIteratorsChecked(ByteIterator* _Left, ByteIterator* _Right)
	{
	}

	/// <summary>
	/// Swaps the owners' first fields, so each owner now holds the other's buffer and nothing is
	/// copied or freed.
	/// </summary>
	internal static void SwapBuffers(ByteArrayOwner* _Left, ByteArrayOwner* _Right)
	{
		byte* data = *(byte**)_Left;
		*(byte**)_Left = *(byte**)_Right;
		*(byte**)_Right = data;
	}

	internal static void ReallocateData(SelsaRen.Common.BinaryData* data, ulong size)
	{
		ResizeBinaryData(data, size);
	}

	/// <summary>
	/// Returns where unchanged and ignores size, so the object is constructed into memory the
	/// caller already owns.
	/// </summary>
	internal static void* PlacementNew(ulong size, void* where, ClrPlacementScopeA.__clr_placement_new_t tag)
	{
		return where;
	}

	/// <summary>
	/// Orders two values by nullness alone. Both null gives 0; left null with right non-null gives
	/// ~0, which is -1; left non-null with right null gives 1. Both non-null gives 2, a value
	/// outside -1..1 that lets callers tell this case apart from an ordering result.
	/// </summary>
	internal static int CompareNullability(bool isLeftNull, bool isRightNull)
	{
		bool flag = isLeftNull;
		int result;
		if (flag)
		{
			int num = 0;
			bool flag2 = !isRightNull;
			if (flag2)
			{
				num = ~num;
			}
			result = num;
		}
		else
		{
			bool flag3 = !isRightNull;
			if (flag3)
			{
				result = 2;
			}
			else
			{
				result = 1;
			}
		}
		return result;
	}

	/// <summary>
	/// True when the block's first pointer-sized field is set; the overload below does the same for
	/// the other block type.
	/// </summary>
	internal static bool IsNonNull(NativeBlock16_71* ptr)
	{
		return *(void**)ptr != null;
	}

	internal static bool IsNonNull(NativeBlock16_27* ptr)
	{
		return *(void**)ptr != null;
	}

	/// <summary>
	/// These accessors dereference an iterator's first field to reach the element it refers to. No
	/// bound or null check is made, so the iterator must refer to a valid element.
	/// </summary>
	internal static Column* GetColumn(ColumnIterator* it)
	{
		return *(Column**)it;
	}

	internal static FilestreamEntry* GetFilestreamEntry(FilestreamEntryIterator* it)
	{
		return *(FilestreamEntry**)it;
	}

	internal static DatabaseField* GetDatabaseField(DatabaseFieldIterator* it)
	{
		return *(DatabaseField**)it;
	}

	internal static Column* GetColumnFromBus(NativeBlock16_30* it)
	{
		return *(Column**)it;
	}

	internal static DatabaseField* GetDatabaseFieldFromApk(NativeBlock16_38* it)
	{
		return *(DatabaseField**)it;
	}

	internal static SelsaRen.Common.BlobHandle WrapBuffer(NativeBlock16_27* ptr)
	{
		return new SelsaRen.Common.BlobHandle(ptr);
	}

	internal static SelsaRen.Common.FilestreamEntryHandle WrapPointer(NativeBlock16_71* ptr)
	{
		return new SelsaRen.Common.FilestreamEntryHandle(ptr);
	}

	/// <summary>
	/// Returns a pointer to the smaller int, not its value, and returns _Left on a tie. With 9 on
	/// the left and 3 on the right the result is _Right; with both at 7 it is _Left.
	/// </summary>
	internal static int* MinIntRef(int* _Left, int* _Right)
	{
		int* result;
		if (*_Right >= *_Left)
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	internal static NativeBlock16_71* ForwardApd(NativeBlock16_71* _Arg)
	{
		return _Arg;
	}

	internal static NativeBlock16_27* ForwardApj(NativeBlock16_27* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Casts the pointers and passes them straight to AssignBinaryData, so textptr must begin with
	/// the BinaryData layout. Returns val so calls can be chained.
	/// </summary>
	internal static textptr* CopyTextPtr(textptr* val, textptr* right)
	{
		AssignBinaryData((SelsaRen.Common.BinaryData*)val, (SelsaRen.Common.BinaryData*)right);
		return val;
	}

	internal static XmlData* CopyXmlData(XmlData* val, XmlData* right)
	{
		AssignBinaryData((SelsaRen.Common.BinaryData*)val, (SelsaRen.Common.BinaryData*)right);
		return val;
	}

	internal static void DestroyNativeBuffer(NativeBuffer* val)
	{
	}

	internal static void DestroyNativeBlock(NativeBlock* val)
	{
	}

	/// <summary>
	/// Passes the field's first pointer to ReleaseNative when it is non-null.
	/// </summary>
	internal static void ReleaseFilestreamField(FilestreamField* val)
	{
		void* data = *(void**)val;
		bool flag = data != null;
		if (flag)
		{
			ReleaseNative(data);
		}
	}

	/// <summary>
	/// Like CopyTextPtr, this assigns through the BinaryData view of the field, so FilestreamField
	/// must begin with that layout.
	/// </summary>
	internal static FilestreamField* AssignFilestreamData(FilestreamField* val, SelsaRen.Common.BinaryData* data)
	{
		AssignBinaryData((SelsaRen.Common.BinaryData*)val, data);
		return val;
	}

	internal static void delete(void* ptr, void* place, ClrPlacementScopeB.__clr_placement_new_t tag)
	{
	}

	/// <summary>
	/// Same check as ValidateCopyBuffer: 0 for counts from 1 to cchMax, and the negative code for 0
	/// or anything above cchMax.
	/// </summary>
	internal static int ValidateCopyTarget(char* pszDest, ulong cchDest, ulong cchMax)
	{
		int result = 0;
		bool flag = cchDest == 0 || cchDest > cchMax;
		if (flag)
		{
			result = -2147024809;
		}
		return result;
	}

	internal static void* PlacementNew(ulong size, void* where, ClrPlacementScopeB.__clr_placement_new_t tag)
	{
		return where;
	}

	internal static int GetProcessorCount()
	{
		return Environment.ProcessorCount;
	}

	/// <summary>
	/// CollectGarbage and WaitForFinalizers are separate calls. A caller that needs the finalizers
	/// of collected objects to have run must call both, in that order.
	/// </summary>
	internal static void CollectGarbage()
	{
		GC.Collect();
	}

	internal static void WaitForFinalizers()
	{
		GC.WaitForPendingFinalizers();
	}

	/// <summary>
	/// Tells the GC about unmanaged memory held for managed objects. GC.AddMemoryPressure rejects
	/// zero and negative amounts, so the value must be positive, and it should later be balanced by
	/// ReportDeallocation with the same amount.
	/// </summary>
	internal static void ReportAllocation(long bytesAllocated)
	{
		GC.AddMemoryPressure(bytesAllocated);
	}

	internal static void ReportDeallocation(long bytesAllocated)
	{
		GC.RemoveMemoryPressure(bytesAllocated);
	}

	/// <summary>
	/// Routes a signed change: +4096 adds 4096 bytes of pressure, -4096 removes 4096, and 0 makes
	/// no call. Skipping zero matters because both GC methods reject a zero amount.
	/// </summary>
	internal static void ReportMemoryChange(long bytesAllocated)
	{
		bool flag = bytesAllocated > 0;
		if (flag)
		{
			GC.AddMemoryPressure(bytesAllocated);
		}
		else
		{
			bool flag2 = bytesAllocated < 0;
			if (flag2)
			{
				GC.RemoveMemoryPressure(-bytesAllocated);
			}
		}
	}

	/// <summary>
	/// Every job callback below first checks the static UserInterfaceObject and silently returns
	/// when none is attached, so progress calls are harmless without one. Here both native LSNs are
	/// converted to engine Lsn values and passed in start, end order.
	/// </summary>
	internal static void StartJob(MiddlewareUserInterface* wrapper, EngineJob job, LSN startLsn, LSN endLsn)
	{
		bool flag = SelsaRen.Engine.CoreEngineer.UserInterfaceObject != null;
		if (flag)
		{
			SelsaRen.Engine.Lsn lsn = ToEngineLsn(endLsn);
			SelsaRen.Engine.Lsn lsn2 = ToEngineLsn(startLsn);
			SelsaRen.Engine.CoreEngineer.UserInterfaceObject.StartingJob((SelsaRen.Engine.EngineJob)job, lsn2, lsn);
		}
	}

	/// <summary>
	/// Starts a job measured by a step count instead of LSNs, passing maxSteps through unchanged.
	/// </summary>
	internal static void StartJob(MiddlewareUserInterface* wrapper, EngineJob job, ulong maxSteps)
	{
		bool flag = SelsaRen.Engine.CoreEngineer.UserInterfaceObject != null;
		if (flag)
		{
			SelsaRen.Engine.CoreEngineer.UserInterfaceObject.StartingJob((SelsaRen.Engine.EngineJob)job, maxSteps);
		}
	}

	internal static void IncrementJobStep(MiddlewareUserInterface* wrapper, EngineJob job)
	{
		bool flag = SelsaRen.Engine.CoreEngineer.UserInterfaceObject != null;
		if (flag)
		{
			SelsaRen.Engine.CoreEngineer.UserInterfaceObject.IncrementStep((SelsaRen.Engine.EngineJob)job);
		}
	}

	internal static void UpdateJobProgress(MiddlewareUserInterface* wrapper, EngineJob job, LSN lsn)
	{
		bool flag = SelsaRen.Engine.CoreEngineer.UserInterfaceObject != null;
		if (flag)
		{
			SelsaRen.Engine.Lsn progressDatum = ToEngineLsn(lsn);
			SelsaRen.Engine.CoreEngineer.UserInterfaceObject.UpdateProgress((SelsaRen.Engine.EngineJob)job, progressDatum);
		}
	}

	internal static void UpdateJobProgress(MiddlewareUserInterface* wrapper, EngineJob job, ulong progressDatum)
	{
		bool flag = SelsaRen.Engine.CoreEngineer.UserInterfaceObject != null;
		if (flag)
		{
			SelsaRen.Engine.CoreEngineer.UserInterfaceObject.UpdateProgress((SelsaRen.Engine.EngineJob)job, progressDatum);
		}
	}

	internal static void FinishJob(MiddlewareUserInterface* wrapper, EngineJob job)
	{
		bool flag = SelsaRen.Engine.CoreEngineer.UserInterfaceObject != null;
		if (flag)
		{
			SelsaRen.Engine.CoreEngineer.UserInterfaceObject.FinishedJob((SelsaRen.Engine.EngineJob)job);
		}
	}

	/// <summary>
	/// Without an attached interface, a job is never reported as cancelled, so code polling this
	/// keeps running.
	/// </summary>
	internal static bool IsJobCancelled(MiddlewareUserInterface* wrapper, EngineJob job)
	{
		bool flag = SelsaRen.Engine.CoreEngineer.UserInterfaceObject != null;
		if (flag)
		{
			return SelsaRen.Engine.CoreEngineer.UserInterfaceObject.IsJobCancelled((SelsaRen.Engine.EngineJob)job);
		}
		return false;
	}

	/// <summary>
	/// Creates the engine through InitializeEngine when the stored pointer is null, then returns
	/// the stored pointer. Later calls get the same pointer until ShutdownEngine clears it.
	/// </summary>
	internal static EngineImpl* GetEngine()
	{
		bool flag = Module1.EngineInstance == null;
		if (flag)
		{
			Module1.InitializeEngine();
		}
		return Module1.EngineInstance;
	}

	internal static void PrepareEngine()
	{
	}

	/// <summary>
	/// Destroys the current engine, clears the pointer and sets EngineInstanceDestroyed. Clearing
	/// the pointer keeps the stored field from referring to the destroyed instance.
	/// </summary>
	internal static void ShutdownEngine()
	{
		Module1.DestroyEngine(Module1.EngineInstance);
		Module1.EngineInstance = null;
		Module1.EngineInstanceDestroyed = true;
	}

	internal static NativeBlock16_96* ForwardReference(NativeBlock16_96* _Arg)
	{
		return _Arg;
	}

	internal static void SwapUserInterfaces(UserInterface** _Left, UserInterface** _Right)
	{
		UserInterface* userInterface = *_Left;
		*_Left = *_Right;
		*_Right = userInterface;
	}

	/// <summary>
	/// Stores the interface pointer in the owner's first field without releasing any earlier one,
	/// and returns the owner.
	/// </summary>
	internal static MiddlewareUserInterfaceOwner* SetUserInterface(MiddlewareUserInterfaceOwner* val, MiddlewareUserInterface* _Ptr_)
	{
		*(MiddlewareUserInterface**)val = _Ptr_;
		return val;
	}

	internal static void ClearBzc(UserInterfaceDeleter* val)
	{
	}

	internal static UserInterface** ForwardUserInterface(UserInterface** _Arg)
	{
		return _Arg;
	}

	internal static void delete(void* ptr, void* place, ClrPlacementScopeC.__clr_placement_new_t tag)
	{
	}

	internal static NativeLogMessage* ForwardValue(NativeLogMessage* _Val)
	{
		return _Val;
	}

	internal static void SwapJz(LogValuePair* _Left, LogValuePair* _Right)
	{
	}

	internal static void* PlacementNew(ulong size, void* where, ClrPlacementScopeC.__clr_placement_new_t tag)
	{
		return where;
	}

	/// <summary>
	/// Same validation as ValidateCopyBuffer and ValidateCopyTarget: counts from 1 to cchMax pass,
	/// and anything else gets the negative code.
	/// </summary>
	internal static int ValidateCopyDest(char* pszDest, ulong cchDest, ulong cchMax)
	{
		int result = 0;
		bool flag = cchDest == 0 || cchDest > cchMax;
		if (flag)
		{
			result = -2147024809;
		}
		return result;
	}

	/// <summary>
	/// A collation counts as default only when its first int is zero; any nonzero value, negative
	/// included, counts as non-default.
	/// </summary>
	internal static bool IsDefaultCollation(Collation* collation)
	{
		bool result;
		if (0 == *(int*)collation)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Maps the first byte, read as precision, to a size in three bands. Values 0 to 2 give 3, 3
	/// and 4 give 4, and 5 and above give 5; precision 7, for example, gives 5.
	/// </summary>
	internal static ulong GetTimeSize(Time* time)
	{
		byte precision = *(byte*)time;
		ulong result;
		bool flag = precision < 3;
		if (flag)
		{
			result = 3UL;
		}
		else
		{
			bool flag2 = precision >= 5;
			if (flag2)
			{
				result = 5UL;
			}
			else
			{
				result = 4UL;
			}
		}
		return result;
	}

	/// <summary>
	/// Fixed sizes for the 64-bit and 32-bit storage visitors; the visitor contents are not read.
	/// </summary>
	internal static ulong GetFixedSize8(SelsaRen.EngineCore.detail.Int64StorageVisitor* val)
	{
		return 8UL;
	}

	internal static ulong GetFixedSize4(SelsaRen.EngineCore.detail.Int32StorageVisitor* val)
	{
		return 4UL;
	}

	internal static ulong GetSqlVariantSize(SqlVariant* var)
	{
		return Module1.ComputeSqlVariantSize(var);
	}

	internal static ulong GetClrSqlTypeSize(ClrSqlType* var)
	{
		return Module1.ComputeClrSqlTypeSize(var);
	}

	/// <summary>
	/// Same lazy pattern as GetEngine, using InitializeCollationManager and
	/// CollationManagerInstance.
	/// </summary>
	internal static CollationManager* GetCollationManager()
	{
		bool flag = Module1.CollationManagerInstance == null;
		if (flag)
		{
			Module1.InitializeCollationManager();
		}
		return Module1.CollationManagerInstance;
	}

	/// <summary>
	/// Turns the pointer stored in the root back into its GCHandle and returns the target. It works
	/// only between AllocFieldFactoryWorkerHandle and FreeFieldFactoryWorkerHandle: after freeing,
	/// the stored value is null, and GCHandle.FromIntPtr rejects a zero handle.
	/// </summary>
	[SecuritySafeCritical]
	internal static SelsaRen.Engine.FieldFactoryWorker GetFieldFactoryWorker(FieldFactoryWorkerRoot* gc)
	{
		IntPtr intPtr = new IntPtr(*(void**)gc);
		GCHandle gchandle = GCHandle.FromIntPtr(intPtr);
		return (SelsaRen.Engine.FieldFactoryWorker)gchandle.Target;
	}

	/// <summary>
	/// Frees the handle and nulls the stored pointer, so the root no longer refers to a released
	/// handle. A second call passes a zero handle to FromIntPtr, which throws.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void FreeFieldFactoryWorkerHandle(FieldFactoryWorkerRoot* gc)
	{
		IntPtr intPtr = new IntPtr(*(void**)gc);
		GCHandle gchandle = GCHandle.FromIntPtr(intPtr);
		gchandle.Free();
		*(void**)gc = null;
	}

	/// <summary>
	/// Allocates a normal GCHandle, which keeps the worker reachable until the handle is freed. The
	/// handle value is stored as a raw pointer so native memory can hold it, and any handle already
	/// in gc is overwritten without being freed.
	/// </summary>
	internal static FieldFactoryWorkerRoot* AllocFieldFactoryWorkerHandle(FieldFactoryWorkerRoot* gc, SelsaRen.Engine.FieldFactoryWorker t)
	{
		IntPtr intPtr = GCHandle.ToIntPtr(GCHandle.Alloc(t));
		*(void**)gc = intPtr.ToPointer();
		return gc;
	}

	/// <summary>
	/// The field type methods below return constant type codes. Where a type has both
	/// GetMinimumSize and GetMaximumSize, the two are equal, which makes it fixed-width;
	/// UniqueIdentifier is 16 bytes and TinyInt is 1.
	/// </summary>
	internal static DatabaseFieldType GetFieldType(XmlField* field)
	{
		return DatabaseFieldType.Xml;
	}

	/// <summary>
	/// Each IsLargeObject overload defined here returns false.
	/// </summary>
	internal static bool IsLargeObject(UdtField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(UdtField* field)
	{
		return DatabaseFieldType.Udt;
	}

	internal static DatabaseFieldType GetFieldType(VarCharField* field)
	{
		return DatabaseFieldType.VarChar;
	}

	internal static DatabaseFieldType GetFieldType(VarBinaryField* field)
	{
		return DatabaseFieldType.VarBinary;
	}

	internal static bool IsLargeObject(UniqueIdentifierField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(UniqueIdentifierField* field)
	{
		return DatabaseFieldType.UniqueIdentifier;
	}

	internal static ulong GetMinimumSize(UniqueIdentifierField* field)
	{
		return 16UL;
	}

	internal static ulong GetMaximumSize(UniqueIdentifierField* field)
	{
		return 16UL;
	}

	internal static bool IsLargeObject(TinyIntField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(TinyIntField* field)
	{
		return DatabaseFieldType.TinyInt;
	}

	internal static ulong GetMinimumSize(TinyIntField* field)
	{
		return 1UL;
	}

	internal static ulong GetMaximumSize(TinyIntField* field)
	{
		return 1UL;
	}

	internal static bool IsLargeObject(TimestampField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(TimestampField* field)
	{
		return DatabaseFieldType.Timestamp;
	}

	internal static bool IsLargeObject(TimeField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(TimeField* field)
	{
		return DatabaseFieldType.Time;
	}

	internal static DatabaseFieldType GetFieldType(TextField* field)
	{
		return DatabaseFieldType.Text;
	}

	internal static bool IsLargeObject(CoreVariantValue* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(CoreVariantValue* field)
	{
		return DatabaseFieldType.SqlVariant;
	}

	internal static bool IsLargeObject(SmallMoneyField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(SmallMoneyField* field)
	{
		return DatabaseFieldType.SmallMoney;
	}

	/// <summary>
	/// SmallMoney, SmallDateTime, Real and Int report 4 bytes for both bounds, while Money, Float,
	/// DateTime and BigInt report 8.
	/// </summary>
	internal static ulong GetMinimumSize(SmallMoneyField* field)
	{
		return 4UL;
	}

	internal static ulong GetMaximumSize(SmallMoneyField* field)
	{
		return 4UL;
	}

	internal static bool IsLargeObject(SmallIntField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(SmallIntField* field)
	{
		return DatabaseFieldType.SmallInt;
	}

	/// <summary>
	/// SmallInt is the only type here with 2 bytes for both bounds.
	/// </summary>
	internal static ulong GetMinimumSize(SmallIntField* field)
	{
		return 2UL;
	}

	internal static ulong GetMaximumSize(SmallIntField* field)
	{
		return 2UL;
	}

	internal static bool IsLargeObject(SmallDateTimeField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(SmallDateTimeField* field)
	{
		return DatabaseFieldType.SmallDateTime;
	}

	internal static ulong GetMinimumSize(SmallDateTimeField* field)
	{
		return 4UL;
	}

	internal static ulong GetMaximumSize(SmallDateTimeField* field)
	{
		return 4UL;
	}

	internal static bool IsLargeObject(RealField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(RealField* field)
	{
		return DatabaseFieldType.Real;
	}

	internal static ulong GetMinimumSize(RealField* field)
	{
		return 4UL;
	}

	internal static ulong GetMaximumSize(RealField* field)
	{
		return 4UL;
	}

	internal static DatabaseFieldType GetFieldType(NVarCharField* field)
	{
		return DatabaseFieldType.NVarChar;
	}

	internal static bool IsLargeObject(NumericField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(NumericField* field)
	{
		return DatabaseFieldType.Numeric;
	}

	internal static DatabaseFieldType GetFieldType(CavHandle* field)
	{
		return DatabaseFieldType.NText;
	}

	internal static bool IsLargeObject(CawHandle* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(CawHandle* field)
	{
		return DatabaseFieldType.NChar;
	}

	internal static bool IsLargeObject(MoneyField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(MoneyField* field)
	{
		return DatabaseFieldType.Money;
	}

	internal static ulong GetMinimumSize(MoneyField* field)
	{
		return 8UL;
	}

	internal static ulong GetMaximumSize(MoneyField* field)
	{
		return 8UL;
	}

	internal static bool IsLargeObject(IntField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(IntField* field)
	{
		return DatabaseFieldType.Int;
	}

	internal static ulong GetMinimumSize(IntField* field)
	{
		return 4UL;
	}

	internal static ulong GetMaximumSize(IntField* field)
	{
		return 4UL;
	}

	internal static DatabaseFieldType GetFieldType(CazHandle* field)
	{
		return DatabaseFieldType.Image;
	}

	internal static bool IsLargeObject(FloatField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(FloatField* field)
	{
		return DatabaseFieldType.Float;
	}

	internal static ulong GetMinimumSize(FloatField* field)
	{
		return 8UL;
	}

	internal static ulong GetMaximumSize(FloatField* field)
	{
		return 8UL;
	}

	internal static bool IsLargeObject(DecimalField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(DecimalField* field)
	{
		return DatabaseFieldType.Decimal;
	}

	internal static bool IsLargeObject(DateTimeOffsetField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(DateTimeOffsetField* field)
	{
		return DatabaseFieldType.DateTimeOffset;
	}

	internal static bool IsLargeObject(DateTime2Field* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(DateTime2Field* field)
	{
		return DatabaseFieldType.DateTime2;
	}

	internal static bool IsLargeObject(DateTimeField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(DateTimeField* field)
	{
		return DatabaseFieldType.DateTime;
	}

	internal static ulong GetMinimumSize(DateTimeField* field)
	{
		return 8UL;
	}

	internal static ulong GetMaximumSize(DateTimeField* field)
	{
		return 8UL;
	}

	internal static bool IsLargeObject(DateField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(DateField* field)
	{
		return DatabaseFieldType.Date;
	}

	/// <summary>
	/// Date reports 3 bytes for both bounds, the same figure GetTimeSize gives for low precision.
	/// </summary>
	internal static ulong GetMinimumSize(DateField* field)
	{
		return 3UL;
	}

	internal static ulong GetMaximumSize(DateField* field)
	{
		return 3UL;
	}

	internal static bool IsLargeObject(CbgHandle* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(CbgHandle* field)
	{
		return DatabaseFieldType.Char;
	}

	internal static bool IsLargeObject(BitField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(BitField* field)
	{
		return DatabaseFieldType.Bit;
	}

	/// <summary>
	/// Bit reports 1 byte for both bounds, the same as TinyInt.
	/// </summary>
	internal static ulong GetMinimumSize(BitField* field)
	{
		return 1UL;
	}

	internal static ulong GetMaximumSize(BitField* field)
	{
		return 1UL;
	}

	internal static bool IsLargeObject(BinaryField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(BinaryField* field)
	{
		return DatabaseFieldType.Binary;
	}

	internal static bool IsLargeObject(BigIntField* field)
	{
		return false;
	}

	internal static DatabaseFieldType GetFieldType(BigIntField* field)
	{
		return DatabaseFieldType.BigInt;
	}

	internal static ulong GetMinimumSize(BigIntField* field)
	{
		return 8UL;
	}

	internal static ulong GetMaximumSize(BigIntField* field)
	{
		return 8UL;
	}

	/// <summary>
	/// These accessors cast the variant to its storage layout and let the matching storage function
	/// extract the held value. The cast assumes the variant really has that storage layout.
	/// </summary>
	internal static textptr* GetTextPtr(ReverseValueVariant* it)
	{
		return GetReverseStorageTextPtr((boost.ReverseVariantStorage*)it);
	}

	internal static XmlData* GetXmlData(ReverseValueVariant* it)
	{
		return GetReverseStorageXmlData((boost.ReverseVariantStorage*)it);
	}

	internal static textptr* GetTextPtr(ValueVariant* it)
	{
		return GetStorageTextPtr((boost.VariantStorage*)it);
	}

	internal static StdEf* GetStdEf(ValueVariant* it)
	{
		return GetStorageStdEf((boost.VariantStorage*)it);
	}

	/// <summary>
	/// Dereferences the entry's first field to reach the collation; no null check is made.
	/// </summary>
	internal static Collation* GetCollation(CollationEntry* it)
	{
		return *(Collation**)it;
	}

	internal static textptr* GetTextPtr(ConstValueVariant* it)
	{
		return GetConstStorageTextPtr((boost.ConstVariantStorage*)it);
	}

	internal static NativeLogMessage* GetLogMessage(ConstValueVariant* it)
	{
		return GetConstStorageLogMessage((boost.ConstVariantStorage*)it);
	}

	/// <summary>
	/// Reads the stored value straight from the visitor's first bytes: 4 here and 8 in
	/// ReadInt64Value, matching GetFixedSize4 and GetFixedSize8.
	/// </summary>
	internal static int ReadInt32Value(SelsaRen.EngineCore.detail.Int32StorageVisitor* val)
	{
		return *(int*)val;
	}

	internal static long ReadInt64Value(SelsaRen.EngineCore.detail.Int64StorageVisitor* val)
	{
		return *(long*)val;
	}

	internal static textptr* GetTextPtr(TextPtrVariant* val)
	{
		return GetTextPtrStorageValue((boost.TextPtrVariantStorage*)val);
	}

	/// <summary>
	/// Like the other entry accessors, this returns the factory pointer held in the entry's first
	/// field.
	/// </summary>
	internal static SelsaRen.Engine.FieldFactory* GetFieldFactory(FieldFactoryEntry* it)
	{
		return *(SelsaRen.Engine.FieldFactory**)it;
	}

	/// <summary>
	/// Allocates 160 bytes on a 16-byte boundary and constructs the manager in place. A failed
	/// allocation returns null instead of throwing, so callers must check the result.
	/// </summary>
	internal static CollationManager* AllocateCollationManager()
	{
		void* ptr = _aligned_malloc(160UL, 16UL);
		bool flag = ptr == null;
		CollationManager* result;
		if (flag)
		{
			result = null;
		}
		else
		{
			result = ConstructCollationManager((CollationManager*)ptr);
		}
		return result;
	}

	/// <summary>
	/// Runs the destructor before _aligned_free, because the object must be torn down while its
	/// storage still exists and the memory came from _aligned_malloc. The pointer is then cleared
	/// and CollationManagerDestroyed is set.
	/// </summary>
	internal static void ReleaseCollationManager()
	{
		CollationManager* ptr = Module1.CollationManagerInstance;
		DestructCollationManager(ptr);
		_aligned_free((void*)ptr);
		Module1.CollationManagerInstance = null;
		Module1.CollationManagerDestroyed = true;
	}

	internal static void DestroyForeachVisitor(boost.ForeachVisitor* val)
	{
	}

	internal static void DestroyForeachState(boost.ForeachVisitorState* val)
	{
	}

	/// <summary>
	/// Points the visitor at the storage it will act on by storing lhs in its first field, and
	/// returns the visitor for chaining. The overload below does the same for const storage.
	/// </summary>
	internal static boost.detail.variant.TextPtrStorageVisitor* AssignVisitorTarget(boost.detail.variant.TextPtrStorageVisitor* val, boost.TextPtrVariantStorage* lhs)
	{
		*(boost.TextPtrVariantStorage**)val = lhs;
		return val;
	}

	internal static boost.detail.variant.ConstStorageVisitor* AssignVisitorTarget(boost.detail.variant.ConstStorageVisitor* val, boost.ConstVariantStorage* lhs)
	{
		*(boost.ConstVariantStorage**)val = lhs;
		return val;
	}
}
