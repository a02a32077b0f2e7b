/*
 * Provides the native-memory helpers that handle, container and owner types call through Module1.
 * Each handle is an 8-byte slot that holds a pointer and is read or written through long casts, so
 * storing, dereferencing, swapping, exchanging and comparing handles each come down to copying or
 * comparing that one word. Allocators turn an element count into a byte size for elements of 16,
 * 32, 56, 64 or 120 bytes. They check the count against the largest value whose product still fits
 * in a ulong, send requests of 4096 bytes or more to pjm and smaller nonzero ones to
 * AllocateMemory. Owner-release helpers run a type-specific teardown before freeing with that
 * type's byte size.
 */
using SelsaRen.EngineCore;

internal partial class Module1
{
    /// <summary>
    /// Frees the object owned by an 8-byte holder. The pointer in the first word is torn down with
    /// yhe and then passed to _aligned_free, so the object must have come from an aligned
    /// allocation. An empty slot (null) is skipped, so releasing an empty holder does nothing. The
    /// slot keeps its old value afterwards, so the same holder must not be released twice.
    /// </summary>
    internal static unsafe void ReleaseLogSource(NativeInterop.arr* self)
    {
        {
            CoreLogSource* _Ptr = (CoreLogSource*)(*(long*)self);
            if (_Ptr != null)
            {
                yhe(((CoreLogSource*)_Ptr));
                _aligned_free((void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Overwrites the holder's pointer word with _Ptr_ without tearing down whatever it held
    /// before. Call ReleaseLogSource first when the old object has to be freed. Returns self so
    /// calls can be chained.
    /// </summary>
    internal static unsafe NativeInterop.arr* AssignLogSource(NativeInterop.arr* self, CoreLogSource* _Ptr_)
    {
        *(long*)self = (long)_Ptr_;
        return self;
    }

    /// <summary>
    /// Compares only the first 8-byte word of each iterator. The nested byte conversions reduce to
    /// plain inequality: equal words give 1 from the innermost test, that is inverted to 0, and the
    /// outer tests keep 0, so the result is false. Different words give true.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNotEqual(NativeInterop.abv* self, NativeInterop.abv* _Right)
    {
        return (byte)((byte)((byte)(*(long*)self == *(long*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Only _Pnode is recorded in the handle's single word, so two handles to the same node compare
    /// equal whatever list was passed.
    /// </summary>
    internal static unsafe NativeInterop.ach* CreateNodeHandle(NativeInterop.ach* self, NativeInterop.ye* _Pnode, NativeInterop.vm* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    /// <summary>
    /// Writes into result the node pointer that wor returns for the key in _Keyval, with self
    /// passed to wor as the container. Returns result, not self.
    /// </summary>
    internal static unsafe NativeInterop.abv* InitIteratorFromKeyValue(NativeInterop.rn* self, NativeInterop.abv* result, NativeInterop.NativeLogMessage* _Keyval)
    {
        *(long*)result = (long)wor(self, _Keyval);
        return result;
    }

    /// <summary>
    /// The iterator produced is whatever node self's first word currently references. Later changes
    /// to self are not reflected in result.
    /// </summary>
    internal static unsafe NativeInterop.abv* CopyIterator(NativeInterop.rn* self, NativeInterop.abv* result)
    {
        *(long*)result = *(long*)self;
        return result;
    }

    /// <summary>
    /// Allocates room for _Count 120-byte nodes. The bound 153722867280912930 is ulong.MaxValue /
    /// 120 rounded down, so any larger count would make _Count * 120 wrap past the ulong range.
    /// Such counts go to pjl before the multiplication. Examples: count 3 gives 360 bytes, which
    /// goes to AllocateMemory. Count 40 gives 4800 bytes, which goes to pjm. Count 0 returns null
    /// without calling either allocator.
    /// </summary>
    internal static unsafe NativeInterop.ul* AllocateNodeArray120(NativeInterop.ur* self, ulong _Count)
    {
        if (_Count > 153722867280912930ul)
        {
            pjl();
        }

        ulong _Bytes = _Count * 120ul;
        void* _Ptr;
        // The threshold is inclusive: exactly 4096 bytes already takes the pjm path.
        if (_Bytes >= 4096ul)
        {
            _Ptr = pjm(_Bytes);
        }
        else if (_Bytes != 0ul)
        {
            _Ptr = AllocateMemory(_Bytes);
        }
        else
        {
            _Ptr = null;
        }

        return (NativeInterop.ul*)_Ptr;
    }

    /// <summary>
    /// Passes the range bounded by _First and _Last, and the destination, to wox, with self
    /// reinterpreted as its ut view. Whatever wox returns is dropped; use CopyPropertiesRangeReturn
    /// when the end of the written range is needed.
    /// </summary>
    internal static unsafe void CopyPropertiesRange(NativeInterop.ol* self, SourceProperties* _First, SourceProperties* _Last, SourceProperties* _Dest)
    {
        wox(_First, _Last, _Dest, (NativeInterop.ut*)self);
    }

    /// <summary>
    /// Same forwarding as CopyPropertiesRange, but through wou, and its result is handed back to
    /// the caller.
    /// </summary>
    internal static unsafe SourceProperties* CopyPropertiesRangeReturn(NativeInterop.ol* self, SourceProperties* _First, SourceProperties* _Last, SourceProperties* _Dest)
    {
        return wou(_First, _Last, _Dest, (NativeInterop.ut*)self);
    }

    /// <summary>
    /// Largest count of 56-byte elements: ulong.MaxValue / 56 rounded down. 329406144173384850 * 56
    /// = 18446744073709551600, which is 15 below the maximum. This is the bound that
    /// AllocatePropertiesArray and RequiredBytes56 check.
    /// </summary>
    internal static unsafe ulong MaxCount56Vector(NativeInterop.ol* self)
    {
        return  329406144173384850ul;
    }

    /// <summary>
    /// Uses the same size-and-route scheme as AllocateNodeArray120, for 56-byte SourceProperties
    /// elements. Count 73 gives 4088 bytes, which goes to AllocateMemory. Count 74 gives 4144
    /// bytes, which goes to pjm.
    /// </summary>
    internal static unsafe SourceProperties* AllocatePropertiesArray(NativeInterop.ut* self, ulong _Count)
    {
        if (_Count > 329406144173384850ul)
        {
            pjl();
        }

        ulong _Bytes = _Count * 56ul;
        void* _Ptr;
        if (_Bytes >= 4096ul)
        {
            _Ptr = pjm(_Bytes);
        }
        else if (_Bytes != 0ul)
        {
            _Ptr = AllocateMemory(_Bytes);
        }
        else
        {
            _Ptr = null;
        }

        return (SourceProperties*)_Ptr;
    }

    internal static unsafe NativeInterop.ut* GetPropertiesBase(NativeInterop.ut* self)
    {
        return self;
    }

    /// <summary>
    /// Teardown is delegated to wni on the abu view of the same address; no memory is released here
    /// directly.
    /// </summary>
    internal static unsafe void DestroyContainerBase(NativeInterop.acw* self)
    {
        wni((NativeInterop.abu*)self);
    }

    /// <summary>
    /// Teardown for CoreLogSource that can also free memory. yhe always runs. Bit 1 of flags asks
    /// for the memory to be freed, and bit 4 then picks how. Examples: flags 0 runs only yhe. Flags
    /// 1 runs yhe and then _aligned_free. Flags 5 runs yhe and then delete with the 1640-byte
    /// object size. The pointer returned is self even after its memory is released, so callers must
    /// not dereference it in that case.
    /// </summary>
    internal static unsafe void* DeleteLogSource(CoreLogSource* self, uint flags)
    {
        yhe(((CoreLogSource*)self));
        if ((flags & 1U) != 0U)
        {
            if ((flags & 4U) == 0U)
            {
                _aligned_free((void*)((CoreLogSource*)self));
            }
            else
            {
                delete((void*)((CoreLogSource*)self), 1640ul);
            }
        }

        return ((CoreLogSource*)self);
    }

    /// <summary>
    /// Intentionally empty: this type needs no reset work.
    /// </summary>
    internal static unsafe void ResetNothing(NativeInterop.arq* self)
    {
    }

    /// <summary>
    /// Builds an iterator from a node address. Only node is stored; list is not kept, so equality
    /// between iterators depends on the node alone.
    /// </summary>
    internal static unsafe NativeInterop.abv* InitIteratorFromNode(NativeInterop.abv* self, NativeInterop.ul* node, NativeInterop.um* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// Counterpart of IsIteratorNotEqual: true exactly when the two first words hold the same node
    /// pointer.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AreIteratorsEqual(NativeInterop.abv* self, NativeInterop.abv* _Right)
    {
        return (byte)(*(long*)self == *(long*)_Right ? 1 : 0) != 0;
    }

    /// <summary>
    /// Reinterprets the same address as its um view; no offset is applied.
    /// </summary>
    internal static unsafe NativeInterop.um* CastToSentinelBase(NativeInterop.rn* self)
    {
        return (NativeInterop.um*)self;
    }

    /// <summary>
    /// Returns the same ulong.MaxValue / 120 bound that AllocateNodeArray120 and RequiredBytes120
    /// enforce.
    /// </summary>
    internal static unsafe ulong MaxCount120Iterator(NativeInterop.rn* self)
    {
        return 153722867280912930ul;
    }

    internal static unsafe NativeInterop.ut* CastToVectorBase(NativeInterop.ol* self)
    {
        return (NativeInterop.ut*)self;
    }

    /// <summary>
    /// The tag argument only selects this overload; the copy itself matches CopyPropertiesRange.
    /// </summary>
    internal static unsafe void CopyPropertiesRangeTagged(NativeInterop.ol* self, SourceProperties* _First, SourceProperties* _Last, SourceProperties* _Dest, NativeInterop.dc tag)
    {
        wox(_First, _Last, _Dest, (NativeInterop.ut*)self);
    }

    internal static unsafe ulong MaxCount56Properties(NativeInterop.ut* allocator)
    {
        return 329406144173384850ul;
    }

    /// <summary>
    /// Same-address reinterpretation: the rn object is used directly as its ur allocator view.
    /// </summary>
    internal static unsafe NativeInterop.ur* CastToAllocator(NativeInterop.rn* self)
    {
        return (NativeInterop.ur*)self;
    }

    /// <summary>
    /// The bound depends only on the 120-byte element size, not on the allocator passed.
    /// </summary>
    internal static unsafe ulong MaxCount120Allocator(NativeInterop.ur* allocator)
    {
        return 153722867280912930ul;
    }

    internal static unsafe NativeInterop.ut* CastToPropertiesBase(NativeInterop.wb* self)
    {
        return (NativeInterop.ut*)self;
    }

    internal static unsafe NativeInterop.ur* CastToAllocatorB(NativeInterop.wa* self)
    {
        return (NativeInterop.ur*)self;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe uint* IdentityUintPtr2(uint* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.NativeLogMessage* IdentityEgPtr(NativeInterop.NativeLogMessage* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores target as the single pointer word of an 8-byte block and returns the block.
    /// </summary>
    internal static unsafe NativeInterop.NativeBlock8_06* StoreIteratorTarget(NativeInterop.NativeBlock8_06* self, NativeInterop.NativeLogMessage* target)
    {
        *(long*)self = (long)target;
        return self;
    }

    /// <summary>
    /// Frees one 120-byte node with delete, passing the fixed size 120. The _Al argument plays no
    /// part in the call.
    /// </summary>
    internal static unsafe void DeallocateNodes120(NativeInterop.ur* _Al, NativeInterop.ul* _Ptr)
    {
        void* _Obj;
        _Obj = ((NativeInterop.ul*)_Ptr);
        delete(_Obj, 120ul);
    }

    internal static unsafe NativeInterop.ut* IdentityPropertiesBase(NativeInterop.ut* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.us* IdentityUsPtr(NativeInterop.us* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.vo* IdentityVoPtr(NativeInterop.vo* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the pointer word from source into _Obj. The pointed-to node is neither copied nor
    /// retained.
    /// </summary>
    internal static unsafe void CopyNodePointer(NativeInterop.ul** _Obj, NativeInterop.ul** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Intentionally empty: a raw node pointer needs no destruction.
    /// </summary>
    internal static unsafe void ResetNodePointer(NativeInterop.ul** _Obj)
    {
    }

    internal static unsafe NativeInterop.rl* IdentityRlPtr(NativeInterop.rl* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Teardown goes to woz on _Ptr; the allocator argument has no effect on it, and no memory is
    /// freed here.
    /// </summary>
    internal static unsafe void DestroyRlNode(NativeInterop.ur* allocator, NativeInterop.rl* _Ptr)
    {
        woz(_Ptr);
    }

    /// <summary>
    /// Swaps in a new pointer and hands back the old one. Example: if the slot holds A and _New_val
    /// holds B, the slot ends up holding B and A is returned. _New_val is read as an 8-byte word.
    /// </summary>
    internal static unsafe NativeInterop.ul* ExchangeNodePointer(NativeInterop.ul** _Val, void** _New_val)
    {
        long _Result = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (NativeInterop.ul*)_Result;
    }

    /// <summary>
    /// Computes the byte size for _Count 56-byte elements without allocating. Counts above the
    /// ulong.MaxValue / 56 bound go to pjl first. Example: 10 gives 560.
    /// </summary>
    internal static ulong RequiredBytes56(ulong _Count)
    {
        if (_Count > 329406144173384850ul)
        {
            pjl();
        }

        return _Count * 56ul;
    }

    /// <summary>
    /// Computes the byte size for 120-byte nodes with the same bound check, without allocating.
    /// Example: 10 gives 1200.
    /// </summary>
    internal static ulong RequiredBytes120(ulong _Count)
    {
        if (_Count > 153722867280912930ul)
        {
            pjl();
        }

        return _Count * 120ul;
    }

    /// <summary>
    /// Reads the element pointer stored at _It.
    /// </summary>
    internal static unsafe SourceProperties* DerefPropertiesPointer(SourceProperties** _It)
    {
        return (SourceProperties*)(*(long*)_It);
    }

    internal static unsafe NativeInterop.um* IdentityUmPtr(NativeInterop.um* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Teardown for rl that can also free memory. woz always runs, and bit 1 of flags then frees
    /// the 88-byte object with delete. There is no bit-4 choice here, unlike DeleteLogSource.
    /// Returns self in both cases.
    /// </summary>
    internal static unsafe void* DeleteRlNode(NativeInterop.rl* self, uint flags)
    {
        woz(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)((NativeInterop.rl*)self), 88ul);
        }

        return ((NativeInterop.rl*)self);
    }

    /// <summary>
    /// Release goes through pus on the aef view; ReleaseAfaNode does the same for afa.
    /// </summary>
    internal static unsafe void ReleaseAeeNode(NativeInterop.aee* self)
    {
        pus((NativeInterop.aef*)self);
    }

    internal static unsafe uint* IdentityUintPtrB(uint* _Val)
    {
        return _Val;
    }

    internal static unsafe NativeInterop.us* CastToUsBase(NativeInterop.rn* self)
    {
        return (NativeInterop.us*)self;
    }

    internal static unsafe NativeInterop.ur* IdentityUrPtr(NativeInterop.ur* self)
    {
        return self;
    }

    internal static unsafe NativeInterop.vn* IdentityVnPtr(NativeInterop.vn* self)
    {
        return self;
    }

    internal static unsafe void ReleaseAfaNode(NativeInterop.afa* self)
    {
        pus((NativeInterop.aef*)self);
    }

    internal static unsafe NativeInterop.us* CastToUsAal(NativeInterop.aal* self)
    {
        return (NativeInterop.us*)self;
    }

    /// <summary>
    /// 576460752303423487 is ulong.MaxValue / 32 rounded down (2^59 - 1). It is the largest count
    /// of 32-byte elements, and AllocateRt32 checks the same bound.
    /// </summary>
    internal static unsafe ulong MaxCount32Oo(NativeInterop.oo* self)
    {
        return 576460752303423487ul;
    }

    internal static unsafe ulong MaxCount32Vn(NativeInterop.vn* allocator)
    {
        return 576460752303423487ul;
    }

    internal static unsafe bool* IdentityBoolPtr(bool* _Arg)
    {
        return _Arg;
    }

    internal static unsafe uint* IdentityUintPtrC(uint* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.abh* IdentityAbhPtr(NativeInterop.abh* _Arg)
    {
        return _Arg;
    }

    internal static unsafe uint* IdentityUintPtrD(uint* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reinterprets the rl address as a log message; no offset is applied and nothing is copied.
    /// </summary>
    internal static unsafe NativeInterop.NativeLogMessage* CastRlToEg(NativeInterop.rl* _Val)
    {
        return (NativeInterop.NativeLogMessage*)((NativeInterop.rl*)_Val);
    }

    internal static unsafe NativeInterop.ul** IdentityNodePointer(NativeInterop.ul** _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.NativeBlock8_06* StoreIteratorTargetB(NativeInterop.NativeBlock8_06* self, NativeInterop.NativeLogMessage* _This_arg)
    {
        *(long*)self = (long)_This_arg;
        return self;
    }

    internal static unsafe NativeInterop.NativeBlock8_06* IdentityAdqPtr(NativeInterop.NativeBlock8_06* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void CopyNodePointerB(NativeInterop.ul** _Obj, NativeInterop.ul** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    internal static unsafe NativeInterop.ul** IdentityNodePointerB(NativeInterop.ul** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same exchange as ExchangeNodePointer, but the new value is typed as a node-pointer slot
    /// rather than void**.
    /// </summary>
    internal static unsafe NativeInterop.ul* ExchangeNodePointerB(NativeInterop.ul** _Val, NativeInterop.ul** _New_val)
    {
        long _Result = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (NativeInterop.ul*)_Result;
    }

    internal static unsafe NativeInterop.ul** IdentityNodePointerC(NativeInterop.ul** _Val)
    {
        return _Val;
    }

    internal static unsafe SourceProperties* IdentityPropertiesPtr(SourceProperties* _Arg)
    {
        return _Arg;
    }

    internal static unsafe uint* IdentityUintPtrE(uint* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Both values are read as int and then widened as uint, so the order is unsigned. For example,
    /// a stored -1 (all bits set) counts as greater than 1. The self argument does not affect the
    /// result.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsLessUint(NativeInterop.vo* self, uint* _Left, uint* _Right)
    {
        return (byte)((uint)(*(int*)_Left) < (uint)(*(int*)_Right) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Copies 4 bytes from source to _Ptr. AssignIntB does exactly the same; the allocator argument
    /// plays no part.
    /// </summary>
    internal static unsafe void AssignInt(NativeInterop.vn* allocator, uint* _Ptr, uint* source)
    {
        *(int*)_Ptr = *(int*)source;
    }

    internal static unsafe NativeInterop.ye** IdentityYePointer(NativeInterop.ye** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void AssignIntB(NativeInterop.vn* allocator, uint* _Ptr, uint* source)
    {
        *(int*)_Ptr = *(int*)source;
    }

    /// <summary>
    /// The _Exact_args_t tag only selects this overload; the stored word is _This_arg, as in
    /// StoreIteratorTargetB.
    /// </summary>
    internal static unsafe NativeInterop.NativeBlock8_06* StoreIteratorExact(NativeInterop.NativeBlock8_06* self, NativeInterop._Exact_args_t tag, NativeInterop.NativeLogMessage* _This_arg)
    {
        *(long*)self = (long)_This_arg;
        return self;
    }

    internal static unsafe NativeInterop.ul** IdentityNodePointerD(NativeInterop.ul** _Arg)
    {
        return _Arg;
    }

    internal static unsafe SourceProperties* IdentityPropertiesPtrB(SourceProperties* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Delegates to abuh with _Ptr as the destination and source as the input; the allocator
    /// argument is not passed on.
    /// </summary>
    internal static unsafe void AssignProperties(NativeInterop.ut* allocator, SourceProperties* _Ptr, SourceProperties* source)
    {
        abuh(_Ptr, source);
    }

    internal static unsafe SourceProperties* IdentityPropertiesPtrC(SourceProperties* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same shape as AssignProperties but goes through psm, so the two differ only in the helper
    /// each calls.
    /// </summary>
    internal static unsafe void MoveProperties(NativeInterop.ut* allocator, SourceProperties* _Ptr, SourceProperties* source)
    {
        psm(_Ptr, source);
    }

    /// <summary>
    /// Exchanges the two pointer words through a temporary. Only the pointers move: whichever slot
    /// holds a pointer afterwards is the one responsible for that object.
    /// </summary>
    internal static unsafe void SwapLogSource(CoreLogSource** _Left, CoreLogSource** _Right)
    {
        CoreLogSource* _Tmp = (CoreLogSource*)(*(long*)_Left);
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = (long)_Tmp;
    }

    internal static unsafe NativeInterop.ahh* StoreAhhTarget(NativeInterop.ahh* self, NativeInterop.NativeLogMessage* _Arg)
    {
        *(long*)self = (long)_Arg;
        return self;
    }

    internal static unsafe CoreLogSource** IdentityLogSourcePointer(CoreLogSource** _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.NativeBlock16_06* IdentityRiPtr(NativeInterop.NativeBlock16_06* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.vn* IdentityVnPtrB(NativeInterop.vn* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Intentionally empty; NoOpVoCompareB is identical.
    /// </summary>
    internal static unsafe void NoOpVoCompare(NativeInterop.vo* _Left, NativeInterop.vo* _Right)
    {
    }

    /// <summary>
    /// Three-step pointer swap of two ye slots; SwapYePointerB is identical.
    /// </summary>
    internal static unsafe void SwapYePointer(NativeInterop.ye** _Left, NativeInterop.ye** _Right)
    {
        NativeInterop.ye* _Tmp = (NativeInterop.ye*)(*(long*)_Left);
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = (long)_Tmp;
    }

    internal static unsafe void NoOpVoCompareB(NativeInterop.vo* _Left, NativeInterop.vo* _Right)
    {
    }

    internal static unsafe void SwapYePointerB(NativeInterop.ye** _Left, NativeInterop.ye** _Right)
    {
        NativeInterop.ye* _Tmp = (NativeInterop.ye*)(*(long*)_Left);
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = (long)_Tmp;
    }

    internal static unsafe NativeInterop.NativeBlock8_06* IdentityAdqPtrB(NativeInterop.NativeBlock8_06* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads the log message pointer stored in the first word of the 8-byte block.
    /// </summary>
    internal static unsafe NativeInterop.NativeLogMessage* DerefIteratorTarget(NativeInterop.NativeBlock8_06* _Tuple)
    {
        return (NativeInterop.NativeLogMessage*)(*(long*)_Tuple);
    }

    internal static unsafe NativeInterop.vo* IdentityVoPtrB(NativeInterop.vo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.ye** IdentityYePointerB(NativeInterop.ye** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads wsd's result as an ordering: only a negative value means _Left sorts before _Right,
    /// while zero and positive both give false.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsLessEg(NativeInterop.NativeLogMessage* _Left, NativeInterop.NativeLogMessage* _Right)
    {
        return (byte)(wsd(_Left, _Right) < 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// The comparer object self is ignored, so the ordering is exactly that of IsLessEg.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsLessEgWithComparer(NativeInterop.us* self, NativeInterop.NativeLogMessage* _Left, NativeInterop.NativeLogMessage* _Right)
    {
        return (byte)(wsd(_Left, _Right) < 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Intentionally empty: this base carries no state to exchange.
    /// </summary>
    internal static unsafe void NoOpContainerBase(NativeInterop._Container_base0* left, NativeInterop._Container_base0* right)
    {
    }

    internal static unsafe NativeInterop.NativeBlock16_36* IdentityOkPtr(NativeInterop.NativeBlock16_36* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// This placement delete does nothing. The matching PlacementNew overload with the same tag
    /// type hands back _Where without allocating, so there is nothing to release. Each pair of
    /// overloads differs only by tag type.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place, ar.__clr_placement_new_t tag)
    {
    }

    internal static unsafe ulong* IdentityUlongPtr(ulong* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Exchanges two 64-bit values through a temporary, reading and writing them as long.
    /// </summary>
    internal static unsafe void SwapUlong(ulong* _Left, ulong* _Right)
    {
        ulong _Tmp = (ulong)(*(long*)_Left);
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = (long)_Tmp;
    }

    /// <summary>
    /// Returns _Where as the object address without allocating and without looking at size. The
    /// caller must supply storage at least size bytes long.
    /// </summary>
    internal static unsafe void* PlacementNew(ulong size, void* _Where, ar.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Checks a destination character count: 0, or any value above cchMax, gives -2147024809, while
    /// 1 through cchMax gives 0. Example: with cchMax 100, cchDest 100 gives 0 and cchDest 101
    /// gives the error. Only the counts are checked; pszDest is not read.
    /// </summary>
    internal static unsafe int CheckStringBufferArgs(char* pszDest, ulong cchDest, ulong cchMax)
    {
        int _Retval = 0;
        if ((cchDest == 0) || (cchDest > cchMax))
        {
            _Retval = -2147024809;
        }

        return _Retval;
    }

    /// <summary>
    /// Wraps the native blob with BlobBinaryStream.CreateFromCoreBlob, exposes that as a Stream,
    /// builds a SqlXml value over it, and passes the value to wso together with the target stream.
    /// </summary>
    internal static unsafe void WriteBlobAsSqlXml(NativeInterop.jp* stream, NativeInterop.NativeBlock16_27* xmlBlob)
    {
        global::System.Data.SqlTypes.SqlXml xml = new global::System.Data.SqlTypes.SqlXml((System.IO.Stream)SelsaRen.Engine.BlobBinaryStream.CreateFromCoreBlob(xmlBlob));
        wso(stream, xml);
    }

    internal static unsafe void delete(void* pointer, void* place, bg.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* PlacementNew(ulong size, void* _Where, bg.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Reads the reader pointer held in the holder's first word.
    /// </summary>
    internal static unsafe NativeTableDataReader* DerefTableDataReader(NativeInterop.cmr* self)
    {
        return (NativeTableDataReader*)(*(long*)self);
    }

    /// <summary>
    /// Returns a new bck built around ptr; the pointer is passed in as is.
    /// </summary>
    internal static unsafe SelsaRen.Common.bck WrapPointer(NativeInterop.NativeBlock16_89* ptr)
    {
        return new SelsaRen.Common.bck(((NativeInterop.NativeBlock16_89*)ptr));
    }

    /// <summary>
    /// Swaps the two reader pointer words through a temporary.
    /// </summary>
    internal static unsafe void SwapTableDataReader(NativeTableDataReader** _Left, NativeTableDataReader** _Right)
    {
        NativeTableDataReader* _Tmp = (NativeTableDataReader*)(*(long*)_Left);
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = (long)_Tmp;
    }

    /// <summary>
    /// Holder release for NativeTableDataReader. A non-null pointer is torn down with yhi and then
    /// freed with delete as an 80-byte object. A null slot is skipped, and the slot is not cleared
    /// afterwards.
    /// </summary>
    internal static unsafe void DestroyTableDataReaderHolder(NativeInterop.cmt* self)
    {
        {
            NativeTableDataReader* _Ptr = (NativeTableDataReader*)(*(long*)self);
            if (_Ptr != null)
            {
                yhi(((NativeTableDataReader*)_Ptr));
                delete((void*)((NativeTableDataReader*)_Ptr), 80ul);
            }
        }
    }

    /// <summary>
    /// Overwrites the holder word without releasing the reader it held before.
    /// </summary>
    internal static unsafe NativeInterop.cmt* StoreTableDataReader(NativeInterop.cmt* self, NativeTableDataReader* _Ptr_)
    {
        *(long*)self = (long)_Ptr_;
        return self;
    }

    /// <summary>
    /// yhi always runs; bit 1 of flags additionally frees the 80-byte object. Returns self either
    /// way.
    /// </summary>
    internal static unsafe void* DeleteTableDataReader(NativeTableDataReader* self, uint flags)
    {
        yhi(((NativeTableDataReader*)self));
        if ((flags & 1U) != 0U)
        {
            delete((void*)((NativeTableDataReader*)self), 80ul);
        }

        return ((NativeTableDataReader*)self);
    }

    internal static unsafe void NoOpCms(NativeInterop.cms* self)
    {
    }

    internal static unsafe NativeTableDataReader** IdentityTableDataReaderPointer(NativeTableDataReader** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void delete(void* pointer, void* place, at.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* PlacementNew(ulong size, void* _Where, at.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Same count check as CheckStringBufferArgs: 0 or above cchMax gives -2147024809, otherwise 0.
    /// </summary>
    internal static unsafe int CheckStringBufferArgsB(char* pszDest, ulong cchDest, ulong cchMax)
    {
        int _Retval = 0;
        if ((cchDest == 0) || (cchDest > cchMax))
        {
            _Retval = -2147024809;
        }

        return _Retval;
    }

    internal static unsafe void delete(void* pointer, void* place, y.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* PlacementNew(ulong size, void* _Where, y.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe void delete(void* pointer, void* place, z.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* PlacementNew(ulong size, void* _Where, z.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Calls wxr with the same address viewed as both cnk and cnn, so a single object serves as
    /// both arguments.
    /// </summary>
    internal static unsafe void ResetMapBase(NativeInterop.NativeBlock16_05* self)
    {
        wxr((NativeInterop.cnk*)self, (NativeInterop.cnn*)self);
    }

    internal static unsafe BackupDeviceInformation* DerefBackupDeviceInfo(NativeInterop.cnc* self)
    {
        return (BackupDeviceInformation*)(*(long*)self);
    }

    /// <summary>
    /// The node pointer sits in the first word, and the returned value slot starts 32 bytes into
    /// that node. Example: a node at 4096 gives a slot at 4128.
    /// </summary>
    internal static unsafe NativeInterop.NativeLogMessage* GetValueSlot(NativeInterop.cnd* self)
    {
        return (NativeInterop.NativeLogMessage*)(*(long*)self + 32L);
    }

    /// <summary>
    /// Indexes a 40-byte element array whose base pointer is in the first word. Example: _Pos 3
    /// gives base + 120. _Pos is not checked against any length.
    /// </summary>
    internal static unsafe NativeInterop.cnf* GetElementAt40(NativeInterop.cne* self, ulong _Pos)
    {
        return (NativeInterop.cnf*)((long)(_Pos * 40ul) + *(long*)self);
    }

    internal static unsafe NativeInterop.NativeLogMessage* DerefRs(NativeInterop.rs* self)
    {
        return (NativeInterop.NativeLogMessage*)(*(long*)self);
    }

    /// <summary>
    /// Passes the holder itself to wwe.
    /// </summary>
    internal static unsafe void ReleaseRs(NativeInterop.rs* self)
    {
        wwe(self);
    }

    internal static unsafe void ClearCmw(NativeInterop.cmw* self)
    {
        wxr((NativeInterop.cnk*)self, (NativeInterop.cnn*)self);
    }

    /// <summary>
    /// Unlike ReleaseRs, reads the stored word and calls wwe with that value, and only when it is
    /// nonzero, so an empty holder does nothing.
    /// </summary>
    internal static unsafe void ReleaseAbr(NativeInterop.abr* self)
    {
        ulong _Ptr = (ulong)(*(long*)self);

        if (_Ptr != 0ul)
        {
            wwe(_Ptr);
        }
    }

    /// <summary>
    /// Only _Pnode is kept; _Plist does not influence the stored word.
    /// </summary>
    internal static unsafe NativeInterop.cnd* StoreCndNode(NativeInterop.cnd* self, NativeInterop.cnj* _Pnode, NativeInterop.cnk* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe NativeInterop.rt* CastRsToRt(NativeInterop.rs* self)
    {
        return (NativeInterop.rt*)self;
    }

    internal static unsafe NativeInterop.rt* CastRsToRtB(NativeInterop.rs* self)
    {
        return (NativeInterop.rt*)self;
    }

    internal static unsafe NativeInterop.cnk* CastCmwToCnk(NativeInterop.cmw* self)
    {
        return (NativeInterop.cnk*)self;
    }

    internal static unsafe NativeInterop.cnk* CastCmwToCnkB(NativeInterop.cmw* self)
    {
        return (NativeInterop.cnk*)self;
    }

    internal static unsafe NativeInterop.cnn* CastCmwToCnn(NativeInterop.cmw* self)
    {
        return (NativeInterop.cnn*)self;
    }

    internal static unsafe NativeInterop.cnn* CastCmwToCnnB(NativeInterop.cmw* self)
    {
        return (NativeInterop.cnn*)self;
    }

    internal static unsafe NativeInterop.cnn* IdentityCnn(NativeInterop.cnn* self, NativeInterop.cnn* _Al)
    {
        return self;
    }

    internal static unsafe NativeInterop.rt* IdentityRt(NativeInterop.rt* self, NativeInterop.rt* _Al)
    {
        return self;
    }

    internal static unsafe NativeInterop.rt* CastWhToRt(NativeInterop.wh* self)
    {
        return (NativeInterop.rt*)self;
    }

    internal static unsafe NativeInterop.rt* CastWhToRtB(NativeInterop.wh* self)
    {
        return (NativeInterop.rt*)self;
    }

    internal static unsafe NativeInterop.cnn* CastCnpToCnn(NativeInterop.cnp* self)
    {
        return (NativeInterop.cnn*)self;
    }

    internal static unsafe NativeInterop.cnn* CastCnpToCnnB(NativeInterop.cnp* self)
    {
        return (NativeInterop.cnn*)self;
    }

    /// <summary>
    /// Stores wxw's result for the cnn view into the object's first word. InsertCmw reads that same
    /// word as the second argument to xcw, so this must run before any insert.
    /// </summary>
    internal static unsafe void InitCmwBase(NativeInterop.cmw* self)
    {
        *(long*)self = (long)wxw((NativeInterop.cnn*)self);
    }

    /// <summary>
    /// Allocates _Count 32-byte log messages with the ulong.MaxValue / 32 bound. Count 127 gives
    /// 4064 bytes, which goes to AllocateMemory. Count 128 gives exactly 4096 bytes, which goes to
    /// pjm.
    /// </summary>
    internal static unsafe NativeInterop.NativeLogMessage* AllocateRt32(NativeInterop.rt* self, ulong _Count)
    {
        if (_Count > 576460752303423487ul)
        {
            pjl();
        }

        ulong _Bytes = _Count * 32ul;
        void* _Ptr;
        if (_Bytes >= 4096ul)
        {
            _Ptr = pjm(_Bytes);
        }
        else if (_Bytes != 0ul)
        {
            _Ptr = AllocateMemory(_Bytes);
        }
        else
        {
            _Ptr = null;
        }

        return (NativeInterop.NativeLogMessage*)_Ptr;
    }

    internal static unsafe CoreDatabaseConnection* DerefDbConnection(NativeInterop.NativeBlock16_34* self)
    {
        return (CoreDatabaseConnection*)(*(long*)self);
    }

    internal static unsafe NativeInterop.rs* DerefBen(NativeInterop.NativeBlock16_104* self)
    {
        return (NativeInterop.rs*)(*(long*)self);
    }

    internal static unsafe NativeInterop.cne* DerefBem(NativeInterop.NativeBlock16_105* self)
    {
        return (NativeInterop.cne*)(*(long*)self);
    }

    internal static unsafe NativeInterop.cne* DerefBemB(NativeInterop.NativeBlock16_105* self)
    {
        return (NativeInterop.cne*)(*(long*)self);
    }

    internal static unsafe NativeInterop.cnc* DerefApa(NativeInterop.NativeBlock16_101* self)
    {
        return (NativeInterop.cnc*)(*(long*)self);
    }

    internal static unsafe NativeInterop.cnc* DerefApaB(NativeInterop.NativeBlock16_101* self)
    {
        return (NativeInterop.cnc*)(*(long*)self);
    }

    internal static unsafe NativeInterop.rt* IdentityRtB(NativeInterop.rt* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Forwards the range and destination to wzp with self viewed as rt, and returns wzp's result.
    /// </summary>
    internal static unsafe NativeInterop.NativeLogMessage* CopyRangeRs(NativeInterop.rs* self, NativeInterop.NativeLogMessage* _First, NativeInterop.NativeLogMessage* _Last, NativeInterop.NativeLogMessage* _Dest)
    {
        return wzp(_First, _Last, _Dest, (NativeInterop.rt*)self);
    }

    internal static unsafe NativeInterop.cnk* IdentityCnk(NativeInterop.cnk* _Val)
    {
        return _Val;
    }

    internal static unsafe NativeInterop.cnk* IdentityCnkB(NativeInterop.cnk* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Swaps the two connection pointer words; SwapDataSource does the same for CoreDataSource.
    /// </summary>
    internal static unsafe void SwapDbConnection(CoreDatabaseConnection** _Left, CoreDatabaseConnection** _Right)
    {
        CoreDatabaseConnection* _Tmp = (CoreDatabaseConnection*)(*(long*)_Left);
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = (long)_Tmp;
    }

    internal static unsafe void SwapDataSource(CoreDataSource** _Left, CoreDataSource** _Right)
    {
        CoreDataSource* _Tmp = (CoreDataSource*)(*(long*)_Left);
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = (long)_Tmp;
    }

    internal static unsafe NativeInterop.cnt* StoreCntNode(NativeInterop.cnt* self, NativeInterop.cnj* node, NativeInterop.cnk* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe NativeInterop.cnw* StoreDataSourceHolder(NativeInterop.cnw* self, CoreDataSource* _Ptr_)
    {
        *(long*)self = (long)_Ptr_;
        return self;
    }

    /// <summary>
    /// Holder release for CoreDatabaseConnection. A non-null pointer gets yhm and then a 448-byte
    /// delete, while an empty slot is skipped.
    /// </summary>
    internal static unsafe void DestroyDbConnectionHolder(NativeInterop.abx* self)
    {
        {
            CoreDatabaseConnection* _Ptr = (CoreDatabaseConnection*)(*(long*)self);
            if (_Ptr != null)
            {
                yhm(((CoreDatabaseConnection*)_Ptr));
                delete((void*)((CoreDatabaseConnection*)_Ptr), 448ul);
            }
        }
    }

    /// <summary>
    /// Overwrites the holder word without releasing any earlier connection.
    /// </summary>
    internal static unsafe NativeInterop.abx* StoreDbConnectionHolder(NativeInterop.abx* self, CoreDatabaseConnection* _Ptr_)
    {
        *(long*)self = (long)_Ptr_;
        return self;
    }

    internal static unsafe NativeInterop.cnc* DerefCni(NativeInterop.cni* self)
    {
        return (NativeInterop.cnc*)(*(long*)self);
    }

    internal static unsafe NativeInterop.cne* DerefCnh(NativeInterop.cnh* self)
    {
        return (NativeInterop.cne*)(*(long*)self);
    }

    internal static unsafe NativeInterop.rs* DerefCnl(NativeInterop.cnl* self)
    {
        return (NativeInterop.rs*)(*(long*)self);
    }

    /// <summary>
    /// Returns comparer as given; self does not affect the result.
    /// </summary>
    internal static unsafe NativeInterop.us* PassThroughUs(NativeInterop.cmw* self, NativeInterop.us* comparer)
    {
        return comparer;
    }

    /// <summary>
    /// Allocates _Count 64-byte cnj nodes. 288230376151711743 is ulong.MaxValue / 64 rounded down
    /// (2^58 - 1). Count 63 gives 4032 bytes, which goes to AllocateMemory. Count 64 gives 4096
    /// bytes, which goes to pjm. Count 0 returns null.
    /// </summary>
    internal static unsafe NativeInterop.cnj* AllocateCnj64(NativeInterop.cnn* self, ulong _Count)
    {
        if (_Count > 288230376151711743ul)
        {
            pjl();
        }

        ulong _Bytes = _Count * 64ul;
        void* _Ptr;
        if (_Bytes >= 4096ul)
        {
            _Ptr = pjm(_Bytes);
        }
        else if (_Bytes != 0ul)
        {
            _Ptr = AllocateMemory(_Bytes);
        }
        else
        {
            _Ptr = null;
        }

        return (NativeInterop.cnj*)_Ptr;
    }

    internal static unsafe void NoOpCnv(NativeInterop.cnv* self)
    {
    }

    /// <summary>
    /// yhm always runs; bit 1 of flags also frees the 448-byte connection. Returns self either way.
    /// </summary>
    internal static unsafe void* DeleteDbConnection(CoreDatabaseConnection* self, uint flags)
    {
        yhm(((CoreDatabaseConnection*)self));
        if ((flags & 1U) != 0U)
        {
            delete((void*)((CoreDatabaseConnection*)self), 448ul);
        }

        return ((CoreDatabaseConnection*)self);
    }

    internal static unsafe void NoOpAbw(NativeInterop.abw* self)
    {
    }

    internal static unsafe NativeInterop.us* CastCmwToUs(NativeInterop.cmw* self)
    {
        return (NativeInterop.us*)self;
    }

    internal static unsafe NativeInterop.us* CastCnrToUs(NativeInterop.cnr* self)
    {
        return (NativeInterop.us*)self;
    }

    internal static unsafe NativeInterop.NativeBlock16_33* IdentityCng(NativeInterop.NativeBlock16_33* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.rt* IdentityRtC(NativeInterop.rt* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.NativeLogMessage* DerefEgPointer(NativeInterop.NativeLogMessage** _It)
    {
        return (NativeInterop.NativeLogMessage*)(*(long*)_It);
    }

    internal static unsafe NativeInterop.cnn* IdentityCnnB(NativeInterop.cnn* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Frees one 64-byte cnj block with delete; _Al is not consulted.
    /// </summary>
    internal static unsafe void DeallocateCnj64(NativeInterop.cnn* _Al, NativeInterop.cnj* _Ptr)
    {
        void* _Obj;
        _Obj = ((NativeInterop.cnj*)_Ptr);
        delete(_Obj, 64ul);
    }

    internal static unsafe NativeInterop.NativeLogMessage* IdentityEgB(NativeInterop.NativeLogMessage* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void CopyCnjPointer(NativeInterop.cnj** _Obj, NativeInterop.cnj** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    internal static unsafe CoreDatabaseConnection** IdentityDbConnectionPointer(CoreDatabaseConnection** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CoreDataSource** IdentityDataSourcePointer(CoreDataSource** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Byte size for 64-byte elements with the same bound check, without allocating. Example: 5
    /// gives 320.
    /// </summary>
    internal static ulong RequiredBytes64(ulong _Count)
    {
        if (_Count > 288230376151711743ul)
        {
            pjl();
        }

        return _Count * 64ul;
    }

    internal static unsafe NativeInterop.NativeLogMessage* IdentityEgC(NativeInterop.NativeLogMessage* _Val)
    {
        return _Val;
    }

    internal static unsafe NativeInterop.cnn* IdentityCnnC(NativeInterop.cnn* self)
    {
        return self;
    }

    /// <summary>
    /// Clearing goes to xat on the coa view of the same address.
    /// </summary>
    internal static unsafe void ClearCoc(NativeInterop.coc* self)
    {
        xat((NativeInterop.coa*)self);
    }

    /// <summary>
    /// Same 64-byte bound that AllocateCnj64 and RequiredBytes64 check.
    /// </summary>
    internal static unsafe ulong MaxCount64Cmw(NativeInterop.cmw* self)
    {
        return 288230376151711743ul;
    }

    internal static unsafe ulong MaxCount64Cnn(NativeInterop.cnn* allocator)
    {
        return 288230376151711743ul;
    }

    internal static unsafe NativeInterop.cnt* IdentityCnt(NativeInterop.cnt* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.us* IdentityUsB(NativeInterop.us* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns the old cnj pointer and stores the new one. ExchangeCnjPointerB does the same when
    /// the new value is typed void**.
    /// </summary>
    internal static unsafe NativeInterop.cnj* ExchangeCnjPointer(NativeInterop.cnj** _Val, NativeInterop.cnj** _New_val)
    {
        long _Result = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (NativeInterop.cnj*)_Result;
    }

    internal static unsafe void ResetCnjPointer(NativeInterop.cnj** _Obj)
    {
    }

    internal static unsafe NativeInterop.cnj** IdentityCnjPointerB(NativeInterop.cnj** _Val)
    {
        return _Val;
    }

    internal static unsafe NativeInterop.cnj** IdentityCnjPointerC(NativeInterop.cnj** _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.cnj* ExchangeCnjPointerB(NativeInterop.cnj** _Val, void** _New_val)
    {
        long _Result = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (NativeInterop.cnj*)_Result;
    }

    /// <summary>
    /// Clearing goes to xce on the vw view; ClearBcj uses xcf on the aav view in the same way.
    /// </summary>
    internal static unsafe void ClearAel(NativeInterop.ael* self)
    {
        xce((NativeInterop.vw*)self);
    }

    internal static unsafe NativeInterop.NativeLogMessage* IdentityEgD(NativeInterop.NativeLogMessage* _Val)
    {
        return _Val;
    }

    internal static unsafe void ClearBcj(NativeInterop.bcj* self)
    {
        xcf((NativeInterop.aav*)self);
    }

    internal static unsafe NativeInterop.cnj** IdentityCnjPointerD(NativeInterop.cnj** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void CopyCnjPointerB(NativeInterop.cnj** _Obj, NativeInterop.cnj** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    internal static unsafe NativeInterop.cnj** IdentityCnjPointerE(NativeInterop.cnj** _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.NativeLogMessage* IdentityEgE(NativeInterop.NativeLogMessage* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Neither tag argument affects the call; it matches InsertCmw. Both read the first word set by
    /// InitCmwBase.
    /// </summary>
    internal static unsafe NativeInterop.cnj* InsertCmwTagged(NativeInterop.cmw* self, NativeInterop.NativeLogMessage* _Val, NativeInterop.cmw._Copy_tag copyTag, NativeInterop.cv tag)
    {
        return xcw((NativeInterop.cnn*)self, *(long*)self, _Val);
    }

    internal static unsafe void NoOpCnk(NativeInterop.cnk* self, NativeInterop.cnj* _Ptr)
    {
    }

    /// <summary>
    /// Inserts value through xcw, which gets the object's cnn view and the word stored in its first
    /// slot, and returns the cnj node that xcw produces.
    /// </summary>
    internal static unsafe NativeInterop.cnj* InsertCmw(NativeInterop.cmw* self, NativeInterop.NativeLogMessage* value)
    {
        return xcw((NativeInterop.cnn*)self, *(long*)self, value);
    }

    internal static unsafe void delete(void* pointer, void* place, an.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* PlacementNew(ulong size, void* _Where, an.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Third copy of the same count check: 0 or above cchMax gives -2147024809, otherwise 0.
    /// </summary>
    internal static unsafe int CheckStringBufferArgsC(char* pszDest, ulong cchDest, ulong cchMax)
    {
        int _Retval = 0;
        if ((cchDest == 0) || (cchDest > cchMax))
        {
            _Retval = -2147024809;
        }

        return _Retval;
    }

    /// <summary>
    /// Reads the TableName pointer held in the first word.
    /// </summary>
    internal static unsafe TableName* DerefTableName(NativeInterop.col* self)
    {
        return (TableName*)(*(long*)self);
    }

    /// <summary>
    /// Intentionally empty: nothing is done for the range given by _First and _Last.
    /// </summary>
    internal static unsafe void NoOpAoz(NativeInterop.aoz* self, NativeInterop.NativeBlock16_93* _First, NativeInterop.NativeBlock16_93* _Last)
    {
    }

    internal static unsafe NativeInterop.col* DerefBbz(NativeInterop.NativeBlock16_102* self)
    {
        return (NativeInterop.col*)(*(long*)self);
    }

    internal static unsafe NativeInterop.col* DerefBbzB(NativeInterop.NativeBlock16_102* self)
    {
        return (NativeInterop.col*)(*(long*)self);
    }

    /// <summary>
    /// Reads the Table pointer stored in the first word of a 16-byte element.
    /// </summary>
    internal static unsafe Table* DerefTable(NativeInterop.NativeBlock16_93* self)
    {
        return (Table*)(*(long*)self);
    }

    internal static unsafe NativeInterop.NativeBlock16_93* IdentityAoyPtr(NativeInterop.NativeBlock16_93* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.azg* IdentityAzgPtr(NativeInterop.azg* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.NativeBlock16_102* IdentityBbzPtr(NativeInterop.NativeBlock16_102* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies through xex with self viewed as azg and drops the result; CopyRangeAozReturn returns
    /// it instead.
    /// </summary>
    internal static unsafe void CopyRangeAoz(NativeInterop.aoz* self, NativeInterop.NativeBlock16_93* _First, NativeInterop.NativeBlock16_93* _Last, NativeInterop.NativeBlock16_93* _Dest)
    {
        xex(_First, _Last, _Dest, (NativeInterop.azg*)self);
    }

    internal static unsafe NativeInterop.NativeBlock16_93* CopyRangeAozReturn(NativeInterop.aoz* self, NativeInterop.NativeBlock16_93* _First, NativeInterop.NativeBlock16_93* _Last, NativeInterop.NativeBlock16_93* _Dest)
    {
        return xex(_First, _Last, _Dest, (NativeInterop.azg*)self);
    }

    /// <summary>
    /// 1152921504606846975 is ulong.MaxValue / 16 rounded down (2^60 - 1), the largest count of
    /// 16-byte elements.
    /// </summary>
    internal static unsafe ulong MaxCount16Aoz(NativeInterop.aoz* self)
    {
        return 1152921504606846975ul;
    }

    /// <summary>
    /// Allocates _Count 16-byte elements. Count 255 gives 4080 bytes, which goes to AllocateMemory.
    /// Count 256 gives 4096 bytes, which goes to pjm. Counts over 2^60 - 1 go to pjl first.
    /// </summary>
    internal static unsafe NativeInterop.NativeBlock16_93* AllocateAoy16(NativeInterop.azg* self, ulong _Count)
    {
        if (_Count > 1152921504606846975ul)
        {
            pjl();
        }

        ulong _Bytes = _Count * 16ul;
        void* _Ptr;
        if (_Bytes >= 4096ul)
        {
            _Ptr = pjm(_Bytes);
        }
        else if (_Bytes != 0ul)
        {
            _Ptr = AllocateMemory(_Bytes);
        }
        else
        {
            _Ptr = null;
        }

        return (NativeInterop.NativeBlock16_93*)_Ptr;
    }

    internal static unsafe NativeInterop.azg* IdentityAzgPtrB(NativeInterop.azg* self)
    {
        return self;
    }

    internal static unsafe NativeInterop.col* DerefCom(NativeInterop.com* self)
    {
        return (NativeInterop.col*)(*(long*)self);
    }

    internal static unsafe NativeInterop.azg* CastAozToAzg(NativeInterop.aoz* self)
    {
        return (NativeInterop.azg*)self;
    }

    /// <summary>
    /// The cv tag only selects this overload; the copy matches CopyRangeAoz.
    /// </summary>
    internal static unsafe void CopyRangeAozTagged(NativeInterop.aoz* self, NativeInterop.NativeBlock16_93* _First, NativeInterop.NativeBlock16_93* _Last, NativeInterop.NativeBlock16_93* _Dest, NativeInterop.cv tag)
    {
        xex(_First, _Last, _Dest, (NativeInterop.azg*)self);
    }

    internal static unsafe ulong MaxCount16Azg(NativeInterop.azg* allocator)
    {
        return 1152921504606846975ul;
    }

    internal static unsafe NativeInterop.azg* CastAzjToAzg(NativeInterop.azj* self)
    {
        return (NativeInterop.azg*)self;
    }

    internal static unsafe NativeInterop.azg* IdentityAzgPtrC(NativeInterop.azg* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads the 16-byte element pointer stored at _It.
    /// </summary>
    internal static unsafe NativeInterop.NativeBlock16_93* DerefAoyPointer(NativeInterop.NativeBlock16_93** _It)
    {
        return (NativeInterop.NativeBlock16_93*)(*(long*)_It);
    }

    internal static unsafe NativeInterop.NativeBlock16_93* IdentityAoyPtrB(NativeInterop.NativeBlock16_93* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeInterop.NativeBlock16_93* IdentityAoyPtrC(NativeInterop.NativeBlock16_93* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Byte size for 16-byte elements, checked against the same bound, without allocating. Example:
    /// 4 gives 64.
    /// </summary>
    internal static ulong RequiredBytes16(ulong _Count)
    {
        if (_Count > 1152921504606846975ul)
        {
            pjl();
        }

        return _Count * 16ul;
    }
}
