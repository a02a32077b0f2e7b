/*
 * Thin unsafe helpers over native memory layouts. Many either return a pointer unchanged, write
 * one pointer into the first slot of a holder, or report a fixed byte count per value type. Others
 * forward to core routines defined elsewhere in the partial class. The variant helpers share the
 * which_ field: the Set*Which methods store it raw, IsNegative* tests its sign, and ReadWhich*
 * folds a negative value back to a non-negative index, so any code that writes which_ must keep
 * that encoding. Both collation-manager teardown paths call ReleaseCollationManager before freeing
 * memory, and the Initializer helpers wrap the Win32 critical-section calls that must bracket its
 * use.
 */
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Stores lhs in the first pointer-sized slot of holder by reinterpreting holder. Bytes past
    /// that slot are untouched, and whatever pointer was there before is overwritten without being
    /// released. Returning holder lets callers chain the assignment, and SetVisitorHolderThree
    /// later stores holders of this type into a VisitorCen. holder must be non-null and writable;
    /// lhs may be null because it is only copied.
    /// </summary>
    internal static boost.detail.variant.PointerHolderOne* AssignPointerHolderOne(boost.detail.variant.PointerHolderOne* holder, boost.SecondVariant* lhs)
    {
        *(boost.SecondVariant**)holder = lhs;
        return holder;
    }

    /// <summary>
    /// Same first-slot write as AssignPointerHolderOne, but for a FirstVariant pointer;
    /// SetVisitorHolderFour stores holders of this type into a VisitorCeo.
    /// </summary>
    internal static boost.detail.variant.PointerHolderTwo* AssignPointerHolderTwo(boost.detail.variant.PointerHolderTwo* holder, boost.FirstVariant* lhs)
    {
        *(boost.FirstVariant**)holder = lhs;
        return holder;
    }

    /// <summary>
    /// Releases the manager's internal state, then hands the block to _aligned_free. The order
    /// matters: p is passed to ReleaseCollationManager while it is still allocated, and after
    /// _aligned_free it must not be touched again. Because the CRT aligned-free routine is used, p
    /// must come from the matching aligned allocator, not from the path that
    /// DisposeCollationManager frees with delete.
    /// </summary>
    internal static void FreeCollationManager(SelsaRen.EngineCore.CollationManager* p)
    {
        ReleaseCollationManager(p);
        _aligned_free(p);
    }

    /// <summary>
    /// Decodes the stored which_ index. Non-negative values pass through unchanged, while a
    /// negative value v maps to -1 - v, so -1 gives 0 and -3 gives 2. Every stored int yields a
    /// non-negative result; even int.MinValue maps to int.MaxValue without overflow.
    /// </summary>
    internal static int ReadWhichFirst(boost.FirstVariant* variant)
    {
        int which = variant->which_;
        return which < 0 ? -1 - which : which;
    }

    /// <summary>
    /// Same decoding as ReadWhichFirst for a SecondVariant. A value written by SetSecondWhich is
    /// read back unchanged if non-negative, or folded with -1 - value if negative.
    /// </summary>
    internal static int ReadWhichSecond(boost.SecondVariant* variant)
    {
        int which = variant->which_;
        return which < 0 ? -1 - which : which;
    }

    /// <summary>
    /// Same decoding as ReadWhichFirst, applied to the ThirdVariant which_ field.
    /// </summary>
    internal static int ReadWhichThird(boost.ThirdVariant* variant)
    {
        int which = variant->which_;
        return which < 0 ? -1 - which : which;
    }

    /// <summary>
    /// Always runs ReleaseCollationManager first, then frees the object through delete with the
    /// constant 160 only when bit 0 of flags is set. For example, flags 1 or 3 free it, while flags
    /// 0 or 2 leave the memory to the caller. The pointer is returned either way, so after a
    /// freeing call the returned value must not be dereferenced.
    /// </summary>
    internal static void* DisposeCollationManager(SelsaRen.EngineCore.CollationManager* manager, uint flags)
    {
        ReleaseCollationManager(manager);
        if ((flags & 1) != 0)
            delete(manager, 160ul);

        return manager;
    }

    /// <summary>
    /// True exactly when which_ is below zero, the same case ReadWhichFirst folds with -1 - which.
    /// A which_ of zero counts as non-negative.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNegativeFirst(boost.FirstVariant* variant)
    {
        return variant->which_ < 0;
    }

    /// <summary>
    /// Sign test on the SecondVariant which_, matching the branch in ReadWhichSecond.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNegativeSecond(boost.SecondVariant* variant)
    {
        return variant->which_ < 0;
    }

    /// <summary>
    /// Sign test on the ThirdVariant which_, matching the branch in ReadWhichThird.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNegativeThird(boost.ThirdVariant* variant)
    {
        return variant->which_ < 0;
    }

    /// <summary>
    /// Reads the first pointer-sized slot of the block as a Column pointer with no check. A null
    /// stored in that slot comes back as null, and the holder itself must be non-null.
    /// </summary>
    internal static SelsaRen.EngineCore.Column* GetColumnPointer(NativeLayouts.NativeBlock16_30* holder)
    {
        return *(SelsaRen.EngineCore.Column**)holder;
    }

    /// <summary>
    /// Exchanges the two bools through a temporary. If both arguments point at the same bool, its
    /// value is left unchanged.
    /// </summary>
    internal static void SwapBools(bool* _Left, bool* _Right)
    {
        bool temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Same first-slot read as GetColumnPointer, but the block is reinterpreted as holding a
    /// Collation pointer.
    /// </summary>
    internal static SelsaRen.EngineCore.Collation* GetCollationPointer(NativeLayouts.NativeBlock16_29* holder)
    {
        return *(SelsaRen.EngineCore.Collation**)holder;
    }

    /// <summary>
    /// Each call allocates a fresh CoreField around ptr, so two calls give two distinct managed
    /// wrappers over one native block.
    /// </summary>
    internal static SelsaRen.Common.CoreField WrapAsCommonBun(NativeLayouts.NativeBlock16_38* ptr)
    {
        return new SelsaRen.Common.CoreField(ptr);
    }

    /// <summary>
    /// Likewise constructs a new NativeHandle2 around the FieldFactory pointer on every call.
    /// </summary>
    internal static SelsaRen.Common.NativeHandle2 WrapAsCommonByz(SelsaRen.Engine.FieldFactory* ptr)
    {
        return new SelsaRen.Common.NativeHandle2(ptr);
    }

    /// <summary>
    /// The result comes entirely from GetBvuSizeCore rather than from a constant like the
    /// fixed-size helpers below.
    /// </summary>
    internal static ulong GetBvuSize(SelsaRen.EngineCore.BvuValue* t)
    {
        return GetBvuSizeCore(t);
    }

    /// <summary>
    /// Returns false without reading value, so any pointer, null included, is accepted. Every
    /// Is*Variable helper in this class behaves the same way.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsClrSqlTypeVariable(SelsaRen.EngineCore.ClrSqlType* value)
    {
        return false;
    }

    /// <summary>
    /// Pure pass-through to GetClrSqlTypeSize with the same pointer.
    /// </summary>
    internal static ulong GetClrSqlTypeSize2(SelsaRen.EngineCore.ClrSqlType* t)
    {
        return GetClrSqlTypeSize(t);
    }

    /// <summary>
    /// Pure pass-through to GetBvvSizeCore.
    /// </summary>
    internal static ulong GetBvvSize(SelsaRen.EngineCore.BvvValue* t)
    {
        return GetBvvSizeCore(t);
    }

    /// <summary>
    /// Pure pass-through to GetEhSizeCore.
    /// </summary>
    internal static ulong GetEhSize(SelsaRen.EngineCore.EhValue* t)
    {
        return GetEhSizeCore(t);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsUniqueIdentifierVariable(SelsaRen.EngineCore.UniqueIdentifier* value)
    {
        return false;
    }

    /// <summary>
    /// Returns the constant 16 without dereferencing t. GetUniqueIdentifierLength returns the same
    /// figure, so size and length agree for this type.
    /// </summary>
    internal static ulong GetUniqueIdentifierSize(SelsaRen.EngineCore.UniqueIdentifier* t)
    {
        return 16;
    }

    internal static ulong GetUniqueIdentifierLength(SelsaRen.EngineCore.UniqueIdentifier* value)
    {
        return 16;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsByteVariable(byte* value)
    {
        return false;
    }

    /// <summary>
    /// One byte regardless of the value; as with the other fixed sizes, t is never read, so null is
    /// harmless here.
    /// </summary>
    internal static ulong GetByteSize(byte* t)
    {
        return 1;
    }

    internal static ulong GetByteLength(byte* value)
    {
        return 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsBinaryDataVariable(SelsaRen.Common.BinaryData* value)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsTimeVariable(SelsaRen.EngineCore.Time* value)
    {
        return false;
    }

    /// <summary>
    /// Derives the byte count from the first byte of t, read as a scale: below 3 gives 3, 3 or 4
    /// gives 4, and 5 or more gives 5. For example, scale 0 returns 3, scale 4 returns 4 and scale
    /// 7 returns 5. No byte value yields more than 5. t must be non-null because that byte is read.
    /// </summary>
    internal static ulong GetTimeSize2(SelsaRen.EngineCore.Time* t)
    {
        byte scale = *(byte*)t;
        if (scale < 3)
            return 3;

        // Only scales of 3 and above reach this line, so the single comparison splits them into 4
        // (for 3 and 4) and 5 (for 5 through 255).
        return scale >= 5 ? 5ul : 4ul;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSqlVariantVariable(SelsaRen.EngineCore.SqlVariant* value)
    {
        return false;
    }

    /// <summary>
    /// Pure pass-through to GetSqlVariantSize.
    /// </summary>
    internal static ulong GetSqlVariantSize2(SelsaRen.EngineCore.SqlVariant* t)
    {
        return GetSqlVariantSize(t);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsBwbVariable(SelsaRen.EngineCore.detail.BwbValue* value)
    {
        return false;
    }

    /// <summary>
    /// Fixed 4 bytes, with no read of t.
    /// </summary>
    internal static ulong GetBwbSize(SelsaRen.EngineCore.detail.BwbValue* t)
    {
        return 4;
    }

    /// <summary>
    /// Equality rests only on dummy_member. Both pointers are dereferenced, so neither may be null.
    /// AreBwbFirstEqual performs the identical comparison.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreBwbEqual(SelsaRen.EngineCore.detail.BwbValue* lhs, SelsaRen.EngineCore.detail.BwbValue* rhs)
    {
        return lhs->dummy_member == rhs->dummy_member;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInt16Variable(short* value)
    {
        return false;
    }

    /// <summary>
    /// Two bytes for a short; GetInt16Length below reports the same count.
    /// </summary>
    internal static ulong GetInt16Size(short* t)
    {
        return 2;
    }

    internal static ulong GetInt16Length(short* value)
    {
        return 2;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSmallDateTimeVariable(SelsaRen.EngineCore.SmallDateTime* value)
    {
        return false;
    }

    /// <summary>
    /// Fixed 4 bytes; GetSmallDateTimeLength reports the same value.
    /// </summary>
    internal static ulong GetSmallDateTimeSize(SelsaRen.EngineCore.SmallDateTime* t)
    {
        return 4;
    }

    internal static ulong GetSmallDateTimeLength(SelsaRen.EngineCore.SmallDateTime* value)
    {
        return 4;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSingleVariable(float* value)
    {
        return false;
    }

    /// <summary>
    /// Fixed 4 bytes for a float, matching GetSingleLength.
    /// </summary>
    internal static ulong GetSingleSize(float* t)
    {
        return 4;
    }

    internal static ulong GetSingleLength(float* value)
    {
        return 4;
    }

    /// <summary>
    /// Pure pass-through to GetBwaSizeCore.
    /// </summary>
    internal static ulong GetBwaSize(SelsaRen.EngineCore.BwaValue* t)
    {
        return GetBwaSizeCore(t);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDecimalVariable(SelsaRen.EngineCore.Decimal* value)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEgVariable(NativeLayouts.NativeLogMessage* value)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsBwcVariable(SelsaRen.EngineCore.detail.BwcValue* value)
    {
        return false;
    }

    /// <summary>
    /// Fixed 8 bytes, with no read of t.
    /// </summary>
    internal static ulong GetBwcSize(SelsaRen.EngineCore.detail.BwcValue* t)
    {
        return 8;
    }

    /// <summary>
    /// Compares only dummy_member, like AreBwbEqual; both arguments must be non-null.
    /// AreBwcFirstEqual does the same.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreBwcEqual(SelsaRen.EngineCore.detail.BwcValue* lhs, SelsaRen.EngineCore.detail.BwcValue* rhs)
    {
        return lhs->dummy_member == rhs->dummy_member;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInt32Variable(int* value)
    {
        return false;
    }

    /// <summary>
    /// Fixed 4 bytes, matching GetInt32Length.
    /// </summary>
    internal static ulong GetInt32Size(int* t)
    {
        return 4;
    }

    internal static ulong GetInt32Length(int* value)
    {
        return 4;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDoubleVariable(double* value)
    {
        return false;
    }

    /// <summary>
    /// Fixed 8 bytes, matching GetDoubleLength.
    /// </summary>
    internal static ulong GetDoubleSize(double* t)
    {
        return 8;
    }

    internal static ulong GetDoubleLength(double* value)
    {
        return 8;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDateTimeOffsetVariable(SelsaRen.EngineCore.DateTimeOffset* value)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDateTime2Variable(SelsaRen.EngineCore.DateTime2* value)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDateTimeVariable(SelsaRen.EngineCore.DateTime* value)
    {
        return false;
    }

    /// <summary>
    /// Fixed 8 bytes; GetDateTimeLength returns the same.
    /// </summary>
    internal static ulong GetDateTimeSize(SelsaRen.EngineCore.DateTime* t)
    {
        return 8;
    }

    internal static ulong GetDateTimeLength(SelsaRen.EngineCore.DateTime* value)
    {
        return 8;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDateVariable(SelsaRen.EngineCore.Date* value)
    {
        return false;
    }

    /// <summary>
    /// Fixed 3 bytes for Date; GetDateLength reports the same count.
    /// </summary>
    internal static ulong GetDateSize(SelsaRen.EngineCore.Date* t)
    {
        return 3;
    }

    internal static ulong GetDateLength(SelsaRen.EngineCore.Date* value)
    {
        return 3;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEfVariable(NativeLayouts.StdEf* value)
    {
        return false;
    }

    /// <summary>
    /// Delegates to AreStdEfEqual, passing left and right in their original order.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreEfEqual(NativeLayouts.StdEf* _Left, NativeLayouts.StdEf* _Right)
    {
        return AreStdEfEqual(_Left, _Right);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsBoolVariable(bool* value)
    {
        return false;
    }

    /// <summary>
    /// One byte for a bool, matching GetBoolLength.
    /// </summary>
    internal static ulong GetBoolSize(bool* t)
    {
        return 1;
    }

    internal static ulong GetBoolLength(bool* value)
    {
        return 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInt64Variable(long* value)
    {
        return false;
    }

    /// <summary>
    /// Fixed 8 bytes for a long, matching GetInt64Length.
    /// </summary>
    internal static ulong GetInt64Size(long* t)
    {
        return 8;
    }

    internal static ulong GetInt64Length(long* value)
    {
        return 8;
    }

    /// <summary>
    /// Passes operand straight to UnwrapTextPointerFirst. GetTextPointerFromFirstAlt calls the same
    /// routine, so the two give identical results.
    /// </summary>
    internal static SelsaRen.EngineCore.textptr* GetTextPointerFromFirst(boost.FirstVariant* operand)
    {
        return UnwrapTextPointerFirst(operand);
    }

    /// <summary>
    /// Forwards to UnwrapXmlDataFirst; GetXmlDataFromFirstAlt is its identical twin.
    /// </summary>
    internal static SelsaRen.EngineCore.XmlData* GetXmlDataFromFirst(boost.FirstVariant* operand)
    {
        return UnwrapXmlDataFirst(operand);
    }

    /// <summary>
    /// Forwards to UnwrapTextPointerSecond, as does GetTextPointerFromSecondAlt.
    /// </summary>
    internal static SelsaRen.EngineCore.textptr* GetTextPointerFromSecond(boost.SecondVariant* operand)
    {
        return UnwrapTextPointerSecond(operand);
    }

    /// <summary>
    /// Forwards to UnwrapStdEfSecond, as does GetEfFromSecondAlt.
    /// </summary>
    internal static NativeLayouts.StdEf* GetEfFromSecond(boost.SecondVariant* operand)
    {
        return UnwrapStdEfSecond(operand);
    }

    /// <summary>
    /// Forwards to UnwrapTextPointerThird, as does GetTextPointerFromThirdAlt.
    /// </summary>
    internal static SelsaRen.EngineCore.textptr* GetTextPointerFromThird(boost.ThirdVariant* operand)
    {
        return UnwrapTextPointerThird(operand);
    }

    /// <summary>
    /// Forwards to UnwrapLogMessageThird, as does GetEgFromThirdAlt.
    /// </summary>
    internal static NativeLayouts.NativeLogMessage* GetEgFromThird(boost.ThirdVariant* operand)
    {
        return UnwrapLogMessageThird(operand);
    }

    /// <summary>
    /// Forwards to UnwrapTextPointerFourth, as does GetTextPointerFromFourthAlt.
    /// </summary>
    internal static SelsaRen.EngineCore.textptr* GetTextPointerFromFourth(boost.FourthVariant* operand)
    {
        return UnwrapTextPointerFourth(operand);
    }

    /// <summary>
    /// Writes visitor into the first pointer slot of the VisitorCel holder and returns holder, the
    /// same pattern as AssignPointerHolderOne. The previous content of that slot is overwritten
    /// without being released.
    /// </summary>
    internal static boost.detail.variant.VisitorCel* SetVisitorHolderOne(boost.detail.variant.VisitorCel* holder, boost.detail.variant.VisitorTargetOne* visitor)
    {
        *(boost.detail.variant.VisitorTargetOne**)holder = visitor;
        return holder;
    }

    /// <summary>
    /// Same first-slot write for a VisitorTargetTwo into a VisitorCem.
    /// </summary>
    internal static boost.detail.variant.VisitorCem* SetVisitorHolderTwo(boost.detail.variant.VisitorCem* holder, boost.detail.variant.VisitorTargetTwo* visitor)
    {
        *(boost.detail.variant.VisitorTargetTwo**)holder = visitor;
        return holder;
    }

    /// <summary>
    /// Stores a PointerHolderOne, such as one filled by AssignPointerHolderOne, into the first slot
    /// of a VisitorCen. This nests one pointer holder inside another.
    /// </summary>
    internal static boost.detail.variant.VisitorCen* SetVisitorHolderThree(boost.detail.variant.VisitorCen* holder, boost.detail.variant.PointerHolderOne* visitor)
    {
        *(boost.detail.variant.PointerHolderOne**)holder = visitor;
        return holder;
    }

    /// <summary>
    /// Stores a PointerHolderTwo, such as one filled by AssignPointerHolderTwo, into the first slot
    /// of a VisitorCeo.
    /// </summary>
    internal static boost.detail.variant.VisitorCeo* SetVisitorHolderFour(boost.detail.variant.VisitorCeo* holder, boost.detail.variant.PointerHolderTwo* visitor)
    {
        *(boost.detail.variant.PointerHolderTwo**)holder = visitor;
        return holder;
    }

    /// <summary>
    /// Treats the Initializer as a Win32 critical section and deletes it. Under the Win32 contract,
    /// this must follow InitializeInitializerSection on the same object, and no thread may still
    /// own or wait on the section.
    /// </summary>
    internal static void DeleteInitializerSection(Loki.Locking.Initializer* initializer)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)initializer);
    }

    /// <summary>
    /// Initializes the critical section laid out at the start of initializer and returns the same
    /// pointer for chaining. It must run before any enter or leave on that section and be paired
    /// with exactly one DeleteInitializerSection.
    /// </summary>
    internal static Loki.Locking.Initializer* InitializeInitializerSection(Loki.Locking.Initializer* initializer)
    {
        InitializeCriticalSection((_RTL_CRITICAL_SECTION*)initializer);
        return initializer;
    }

    /// <summary>
    /// Returns the storage address untyped. GetBwiPointer and GetBwiAddressAlt return the same
    /// address, typed or untyped.
    /// </summary>
    internal static void* GetBwiAddress(boost.RawStorage* storage)
    {
        return storage;
    }

    internal static boost.RawStorage* GetBwiPointer(boost.RawStorage* storage)
    {
        return storage;
    }

    /// <summary>
    /// Identical comparison to AreBwbEqual, reading dummy_member from both non-null arguments.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreBwbFirstEqual(SelsaRen.EngineCore.detail.BwbValue* value, SelsaRen.EngineCore.detail.BwbValue* rhs)
    {
        return value->dummy_member == rhs->dummy_member;
    }

    /// <summary>
    /// Identical comparison to AreBwcEqual.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreBwcFirstEqual(SelsaRen.EngineCore.detail.BwcValue* value, SelsaRen.EngineCore.detail.BwcValue* rhs)
    {
        return value->dummy_member == rhs->dummy_member;
    }

    /// <summary>
    /// Returns the storage address untyped; GetBolPointer2 returns the same address with its type
    /// kept.
    /// </summary>
    internal static void* GetBolAddress(boost.RawStorageAlt* storage)
    {
        return storage;
    }

    internal static boost.RawStorageAlt* GetBolPointer2(boost.RawStorageAlt* storage)
    {
        return storage;
    }

    /// <summary>
    /// Views both optionals through their OptionalBase layout and lets AssignOptional perform the
    /// assignment. It then returns target so assignments can chain.
    /// </summary>
    internal static boost.OptionalValue* AssignBld(boost.OptionalValue* target, boost.OptionalValue* rhs)
    {
        AssignOptional((boost.optional_detail.OptionalBase*)target, (boost.optional_detail.OptionalBase*)rhs);
        return target;
    }

    /// <summary>
    /// Returns the aligned storage's own address untyped; nothing inside it is read.
    /// </summary>
    internal static void* GetAlignedStorageAddress(boost.detail.aligned_storage.AlignedStorage* storage)
    {
        return storage;
    }

    /// <summary>
    /// Reports presence from the first byte alone: any non-zero byte yields true, and zero yields
    /// false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasOptionalValue(boost.optional_detail.OptionalBase* optional)
    {
        return *(byte*)optional != 0;
    }

    /// <summary>
    /// Reinterprets the storage address as a NativeLogMessage without any check, so the caller must
    /// already know the storage holds one. AsEgFromOptionalAlt is the same cast.
    /// </summary>
    internal static NativeLayouts.NativeLogMessage* AsEgFromOptional(boost.optional_detail.OptionalStorage* storage)
    {
        return (NativeLayouts.NativeLogMessage*)storage;
    }

    /// <summary>
    /// Returns the optional storage's address untyped, the same address the AsEg casts produce.
    /// </summary>
    internal static void* GetOptionalAddress(boost.optional_detail.OptionalStorage* storage)
    {
        return storage;
    }

    internal static NativeLayouts.NativeLogMessage* AsEgFromOptionalAlt(boost.optional_detail.OptionalStorage* storage)
    {
        return (NativeLayouts.NativeLogMessage*)storage;
    }

    /// <summary>
    /// Returns its argument unchanged without dereferencing it, so null passes through. Every
    /// Identity* helper that follows behaves the same way, and each Arg/Val pair for one handle
    /// type gives identical results.
    /// </summary>
    internal static bool* IdentityBool(bool* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CagHandle* IdentityCagArg(SelsaRen.EngineCore.CagHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CagHandle* IdentityCagVal(SelsaRen.EngineCore.CagHandle* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Hands back the same block address; no copy of the block is made, so writes through the
    /// result reach the caller's block.
    /// </summary>
    internal static NativeLayouts.NativeBlock16_52* IdentityCcwArg(NativeLayouts.NativeBlock16_52* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CahHandle* IdentityCahArg(SelsaRen.EngineCore.CahHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CahHandle* IdentityCahVal(SelsaRen.EngineCore.CahHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_51* IdentityCcvArg(NativeLayouts.NativeBlock16_51* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CaiHandle* IdentityCaiArg(SelsaRen.EngineCore.CaiHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CaiHandle* IdentityCaiVal(SelsaRen.EngineCore.CaiHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_45* IdentityCcuArg(NativeLayouts.NativeBlock16_45* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CajHandle* IdentityCajArg(SelsaRen.EngineCore.CajHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CajHandle* IdentityCajVal(SelsaRen.EngineCore.CajHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_44* IdentityCctArg(NativeLayouts.NativeBlock16_44* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CakHandle* IdentityCakArg(SelsaRen.EngineCore.CakHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CakHandle* IdentityCakVal(SelsaRen.EngineCore.CakHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_55* IdentityCcsArg(NativeLayouts.NativeBlock16_55* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CalHandle* IdentityCalArg(SelsaRen.EngineCore.CalHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CalHandle* IdentityCalVal(SelsaRen.EngineCore.CalHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_60* IdentityCcrArg(NativeLayouts.NativeBlock16_60* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CamHandle* IdentityCamArg(SelsaRen.EngineCore.CamHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CamHandle* IdentityCamVal(SelsaRen.EngineCore.CamHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_48* IdentityCcqArg(NativeLayouts.NativeBlock16_48* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CanHandle* IdentityCanArg(SelsaRen.EngineCore.CanHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CanHandle* IdentityCanVal(SelsaRen.EngineCore.CanHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_57* IdentityCcpArg(NativeLayouts.NativeBlock16_57* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CaoHandle* IdentityCaoArg(SelsaRen.EngineCore.CaoHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CaoHandle* IdentityCaoVal(SelsaRen.EngineCore.CaoHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_54* IdentityCcoArg(NativeLayouts.NativeBlock16_54* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Identity for CoreVariantValue pointers. The address returned is the caller's own object, not
    /// a copy.
    /// </summary>
    internal static SelsaRen.EngineCore.CoreVariantValue* IdentityCafArg(SelsaRen.EngineCore.CoreVariantValue* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CoreVariantValue* IdentityCafVal(SelsaRen.EngineCore.CoreVariantValue* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_68* IdentityCcnArg(NativeLayouts.NativeBlock16_68* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CapHandle* IdentityCapArg(SelsaRen.EngineCore.CapHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CapHandle* IdentityCapVal(SelsaRen.EngineCore.CapHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_42* IdentityCcmArg(NativeLayouts.NativeBlock16_42* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CaqHandle* IdentityCaqArg(SelsaRen.EngineCore.CaqHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CaqHandle* IdentityCaqVal(SelsaRen.EngineCore.CaqHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_61* IdentityCclArg(NativeLayouts.NativeBlock16_61* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CarHandle* IdentityCarArg(SelsaRen.EngineCore.CarHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CarHandle* IdentityCarVal(SelsaRen.EngineCore.CarHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_63* IdentityCckArg(NativeLayouts.NativeBlock16_63* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CasHandle* IdentityCasArg(SelsaRen.EngineCore.CasHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CasHandle* IdentityCasVal(SelsaRen.EngineCore.CasHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_64* IdentityCcjArg(NativeLayouts.NativeBlock16_64* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CatHandle* IdentityCatArg(SelsaRen.EngineCore.CatHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CatHandle* IdentityCatVal(SelsaRen.EngineCore.CatHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_49* IdentityCciArg(NativeLayouts.NativeBlock16_49* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CauHandle* IdentityCauArg(SelsaRen.EngineCore.CauHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CauHandle* IdentityCauVal(SelsaRen.EngineCore.CauHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_41* IdentityCchArg(NativeLayouts.NativeBlock16_41* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CavHandle* IdentityCavArg(SelsaRen.EngineCore.CavHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CavHandle* IdentityCavVal(SelsaRen.EngineCore.CavHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_69* IdentityCcgArg(NativeLayouts.NativeBlock16_69* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CawHandle* IdentityCawArg(SelsaRen.EngineCore.CawHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CawHandle* IdentityCawVal(SelsaRen.EngineCore.CawHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_50* IdentityCcfArg(NativeLayouts.NativeBlock16_50* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CaxHandle* IdentityCaxArg(SelsaRen.EngineCore.CaxHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CaxHandle* IdentityCaxVal(SelsaRen.EngineCore.CaxHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_65* IdentityCceArg(NativeLayouts.NativeBlock16_65* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CayHandle* IdentityCayArg(SelsaRen.EngineCore.CayHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CayHandle* IdentityCayVal(SelsaRen.EngineCore.CayHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_62* IdentityCcdArg(NativeLayouts.NativeBlock16_62* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CazHandle* IdentityCazArg(SelsaRen.EngineCore.CazHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CazHandle* IdentityCazVal(SelsaRen.EngineCore.CazHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_53* IdentityCccArg(NativeLayouts.NativeBlock16_53* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbaHandle* IdentityCbaArg(SelsaRen.EngineCore.CbaHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbaHandle* IdentityCbaVal(SelsaRen.EngineCore.CbaHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_67* IdentityCcbArg(NativeLayouts.NativeBlock16_67* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbbHandle* IdentityCbbArg(SelsaRen.EngineCore.CbbHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbbHandle* IdentityCbbVal(SelsaRen.EngineCore.CbbHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_40* IdentityCcaArg(NativeLayouts.NativeBlock16_40* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbcHandle* IdentityCbcArg(SelsaRen.EngineCore.CbcHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbcHandle* IdentityCbcVal(SelsaRen.EngineCore.CbcHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_59* IdentityCbzArg(NativeLayouts.NativeBlock16_59* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbdHandle* IdentityCbdArg(SelsaRen.EngineCore.CbdHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbdHandle* IdentityCbdVal(SelsaRen.EngineCore.CbdHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_58* IdentityCbyArg(NativeLayouts.NativeBlock16_58* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbeHandle* IdentityCbeArg(SelsaRen.EngineCore.CbeHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbeHandle* IdentityCbeVal(SelsaRen.EngineCore.CbeHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_66* IdentityCbxArg(NativeLayouts.NativeBlock16_66* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbfHandle* IdentityCbfArg(SelsaRen.EngineCore.CbfHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbfHandle* IdentityCbfVal(SelsaRen.EngineCore.CbfHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_56* IdentityCbwArg(NativeLayouts.NativeBlock16_56* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbgHandle* IdentityCbgArg(SelsaRen.EngineCore.CbgHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbgHandle* IdentityCbgVal(SelsaRen.EngineCore.CbgHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_47* IdentityCbvArg(NativeLayouts.NativeBlock16_47* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbhHandle* IdentityCbhArg(SelsaRen.EngineCore.CbhHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbhHandle* IdentityCbhVal(SelsaRen.EngineCore.CbhHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_39* IdentityCbuArg(NativeLayouts.NativeBlock16_39* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbiHandle* IdentityCbiArg(SelsaRen.EngineCore.CbiHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbiHandle* IdentityCbiVal(SelsaRen.EngineCore.CbiHandle* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.NativeBlock16_46* IdentityCbtArg(NativeLayouts.NativeBlock16_46* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbjHandle* IdentityCbjArg(SelsaRen.EngineCore.CbjHandle* _Arg)
    {
        return _Arg;
    }

    internal static SelsaRen.EngineCore.CbjHandle* IdentityCbjVal(SelsaRen.EngineCore.CbjHandle* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Last of the identity helpers; like the rest, it neither reads nor copies the pointed-to
    /// block.
    /// </summary>
    internal static NativeLayouts.NativeBlock16_43* IdentityCbsArg(NativeLayouts.NativeBlock16_43* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Alternate entry that calls the same UnwrapTextPointerFirst as GetTextPointerFromFirst.
    /// </summary>
    internal static SelsaRen.EngineCore.textptr* GetTextPointerFromFirstAlt(boost.FirstVariant* operand)
    {
        return UnwrapTextPointerFirst(operand);
    }

    /// <summary>
    /// Alternate entry over UnwrapXmlDataFirst, identical to GetXmlDataFromFirst.
    /// </summary>
    internal static SelsaRen.EngineCore.XmlData* GetXmlDataFromFirstAlt(boost.FirstVariant* operand)
    {
        return UnwrapXmlDataFirst(operand);
    }

    /// <summary>
    /// Alternate entry over UnwrapTextPointerSecond.
    /// </summary>
    internal static SelsaRen.EngineCore.textptr* GetTextPointerFromSecondAlt(boost.SecondVariant* operand)
    {
        return UnwrapTextPointerSecond(operand);
    }

    /// <summary>
    /// Alternate entry over UnwrapStdEfSecond.
    /// </summary>
    internal static NativeLayouts.StdEf* GetEfFromSecondAlt(boost.SecondVariant* operand)
    {
        return UnwrapStdEfSecond(operand);
    }

    /// <summary>
    /// Alternate entry over UnwrapTextPointerThird.
    /// </summary>
    internal static SelsaRen.EngineCore.textptr* GetTextPointerFromThirdAlt(boost.ThirdVariant* operand)
    {
        return UnwrapTextPointerThird(operand);
    }

    /// <summary>
    /// Alternate entry over UnwrapLogMessageThird.
    /// </summary>
    internal static NativeLayouts.NativeLogMessage* GetEgFromThirdAlt(boost.ThirdVariant* operand)
    {
        return UnwrapLogMessageThird(operand);
    }

    /// <summary>
    /// Alternate entry over UnwrapTextPointerFourth.
    /// </summary>
    internal static SelsaRen.EngineCore.textptr* GetTextPointerFromFourthAlt(boost.FourthVariant* operand)
    {
        return UnwrapTextPointerFourth(operand);
    }

    /// <summary>
    /// Builds default-constructed has_fallback_type_ and DefaultTag values, so no state travels in
    /// them from here. It then forwards both which indices, the visitor and the storage to
    /// DestroyVariantStorage, with null for the last two parameters.
    /// </summary>
    internal static void DestroyFirstVariant(int internal_which, int logical_which, boost.detail.variant.destroyer* visitor, void* storage)
    {
        boost.FirstVariant.has_fallback_type_ has_fallback_type_ = default(boost.FirstVariant.has_fallback_type_);
        boost.mpl.DefaultTag type = default(boost.mpl.DefaultTag);
        DestroyVariantStorage(internal_which, logical_which, visitor, storage, type, has_fallback_type_, null, null);
    }

    /// <summary>
    /// Same shape as DestroyFirstVariant, but the tag comes from SecondVariant and the target is
    /// DestroySecondVariantStorage.
    /// </summary>
    internal static void DestroySecondVariant(int internal_which, int logical_which, boost.detail.variant.destroyer* visitor, void* storage)
    {
        boost.SecondVariant.has_fallback_type_ has_fallback_type_ = default(boost.SecondVariant.has_fallback_type_);
        boost.mpl.DefaultTag type = default(boost.mpl.DefaultTag);
        DestroySecondVariantStorage(internal_which, logical_which, visitor, storage, type, has_fallback_type_, null, null);
    }

    /// <summary>
    /// Same shape again, routed to DestroyThirdVariantStorage with the ThirdVariant tag.
    /// </summary>
    internal static void DestroyThirdVariant(int internal_which, int logical_which, boost.detail.variant.destroyer* visitor, void* storage)
    {
        boost.ThirdVariant.has_fallback_type_ has_fallback_type_ = default(boost.ThirdVariant.has_fallback_type_);
        boost.mpl.DefaultTag type = default(boost.mpl.DefaultTag);
        DestroyThirdVariantStorage(internal_which, logical_which, visitor, storage, type, has_fallback_type_, null, null);
    }

    /// <summary>
    /// Unlike the other three, this routes to DestroyVariantStorageFallback, using the
    /// FourthVariant tag.
    /// </summary>
    internal static void DestroyFourthVariant(int internal_which, int logical_which, boost.detail.variant.destroyer* visitor, void* storage)
    {
        boost.FourthVariant.has_fallback_type_ has_fallback_type_ = default(boost.FourthVariant.has_fallback_type_);
        boost.mpl.DefaultTag type = default(boost.mpl.DefaultTag);
        DestroyVariantStorageFallback(internal_which, logical_which, visitor, storage, type, has_fallback_type_, null, null);
    }

    /// <summary>
    /// Swaps the two Column pointers, not the columns they point at. Passing the same slot twice
    /// leaves it unchanged.
    /// </summary>
    internal static void SwapColumnPointers(SelsaRen.EngineCore.Column** _Left, SelsaRen.EngineCore.Column** _Right)
    {
        SelsaRen.EngineCore.Column* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Writes through the named _Ptr_ field rather than a reinterpreted first slot, and returns
    /// holder for chaining. Any previous pointer there is overwritten, not released.
    /// </summary>
    internal static NativeLayouts.FieldFactoryHolder* AssignFieldFactoryPointer(NativeLayouts.FieldFactoryHolder* holder, SelsaRen.Engine.FieldFactory* _Ptr_)
    {
        holder->_Ptr_ = _Ptr_;
        return holder;
    }

    /// <summary>
    /// Writes which_ raw, with no destroy or construct step, so the caller must keep the storage
    /// consistent with it. For example, writing -3 makes IsNegativeFirst true and ReadWhichFirst
    /// return 2.
    /// </summary>
    internal static void SetFirstWhich(boost.FirstVariant* variant, int which_arg)
    {
        variant->which_ = which_arg;
    }

    /// <summary>
    /// Raw which_ write for SecondVariant, read back through ReadWhichSecond and IsNegativeSecond.
    /// </summary>
    internal static void SetSecondWhich(boost.SecondVariant* variant, int which_arg)
    {
        variant->which_ = which_arg;
    }

    /// <summary>
    /// Raw which_ write for ThirdVariant, read back through ReadWhichThird and IsNegativeThird.
    /// </summary>
    internal static void SetThirdWhich(boost.ThirdVariant* variant, int which_arg)
    {
        variant->which_ = which_arg;
    }

    /// <summary>
    /// Same address as GetBwiAddress and GetBwiPointer.
    /// </summary>
    internal static void* GetBwiAddressAlt(boost.RawStorage* storage)
    {
        return storage;
    }

    /// <summary>
    /// Raw which_ write for FourthVariant; no helper here decodes it.
    /// </summary>
    internal static void SetFourthWhich(boost.FourthVariant* variant, int which_arg)
    {
        variant->which_ = which_arg;
    }

    /// <summary>
    /// Takes an EmptyTag pointer and does nothing; the pointer is never read, so null is accepted.
    /// </summary>
    internal static void NoOpChr(NativeLayouts.EmptyTag* x)
    {
    }

    /// <summary>
    /// Forwards to AssignCag with the destination first and the source second. The other
    /// Copy*Assign helpers below use the same argument order.
    /// </summary>
    internal static void CopyCagAssign(SelsaRen.EngineCore.CagHandle* _Obj, SelsaRen.EngineCore.CagHandle* source)
    {
        AssignCag(_Obj, source);
    }

    /// <summary>
    /// Forwards to AssignCai, destination first.
    /// </summary>
    internal static void CopyCaiAssign(SelsaRen.EngineCore.CaiHandle* _Obj, SelsaRen.EngineCore.CaiHandle* source)
    {
        AssignCai(_Obj, source);
    }

    /// <summary>
    /// Forwards to AssignCaj, destination first.
    /// </summary>
    internal static void CopyCajAssign(SelsaRen.EngineCore.CajHandle* _Obj, SelsaRen.EngineCore.CajHandle* source)
    {
        AssignCaj(_Obj, source);
    }

    /// <summary>
    /// Forwards to AssignCao, destination first.
    /// </summary>
    internal static void CopyCaoAssign(SelsaRen.EngineCore.CaoHandle* _Obj, SelsaRen.EngineCore.CaoHandle* source)
    {
        AssignCao(_Obj, source);
    }

    /// <summary>
    /// Forwards to AssignCat, destination first.
    /// </summary>
    internal static void CopyCatAssign(SelsaRen.EngineCore.CatHandle* _Obj, SelsaRen.EngineCore.CatHandle* source)
    {
        AssignCat(_Obj, source);
    }
}
