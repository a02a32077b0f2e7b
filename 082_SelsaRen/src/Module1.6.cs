/*
 * Gives typed access to the alternatives of boost-style variants that can hold textptr,
 * BinaryData, XmlData, NativeInterop.ef or NativeLogMessage, together with small native helpers
 * used around them. Each visitor overload either returns a pointer to the requested alternative or
 * routes through a typed Abort* helper that ends in AbortProcess. Where the stored alternative is
 * not held in place, the visitor instead follows a pointer to a backup copy. The rest are thin
 * wrappers: equality checks that forward to other Module1 members, power-of-ten and time-scale
 * size arithmetic, placement new/delete pairs, string-buffer argument checks, list-node assignment
 * helpers, and three initializers that fill the static fields nbl, nbe and nbh.
 */
using System.Runtime.InteropServices;
using SelsaRen.Common;
using SelsaRen.EngineCore;

internal partial class Module1
{
    /// <summary>
    /// This is the fallback step of the cjt (textptr) visitor. It does not produce a value of its
    /// own. It goes straight to AbortTextPointer, and the null return only completes the signature.
    /// </summary>
    internal unsafe static textptr* VisitTextPointerFallback(int internal_which, int logical_which, boost.detail.variant.cjt* visitor, void* storage, boost.mpl.ea step, boost.bvf.has_fallback_type_ fallback, boost.mpl.bcl* __unnamed006, boost.detail.variant.bbd* __unnamed007)
    {
        Module1.AbortTextPointer();
        return null;
    }

    /// <summary>
    /// This is the cjq visitor case where BinaryData is requested but the operand is a textptr.
    /// Whether internal_which says in-place or backup storage, control ends in AbortBinaryData, so
    /// the mismatch is handled the same either way.
    /// </summary>
    internal unsafe static BinaryData* VisitBinaryDataOrAbort(int internal_which, boost.detail.variant.cjq* visitor, void* storage, textptr* t, boost.fh.has_fallback_type_ __unnamed004, int __unnamed005)
    {
        if (internal_which >= 0)
        {
            Module1.AbortBinaryData();
        }
        Module1.AbortBinaryData();
        return null;
    }

    /// <summary>
    /// This is the unrolled-visitation terminator for the cjq visitor. Reaching it means no listed
    /// alternative was selected, so it aborts through AbortBinaryData.
    /// </summary>
    internal unsafe static BinaryData* VisitBinaryDataAbort(int internal_which, boost.detail.variant.cjq* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* undef, boost.fh.has_fallback_type_ fallback, int __unnamed005)
    {
        Module1.AbortBinaryData();
        return null;
    }

    /// <summary>
    /// This is the fallback-step overload of the cjq visitor. Like the unrolled terminator, it
    /// never yields a BinaryData pointer and only aborts.
    /// </summary>
    internal unsafe static BinaryData* VisitBinaryDataFallbackAbort(int internal_which, int logical_which, boost.detail.variant.cjq* visitor, void* storage, boost.mpl.ea step, boost.fh.has_fallback_type_ fallback, boost.mpl.bcl* __unnamed006, boost.detail.variant.bbd* __unnamed007)
    {
        Module1.AbortBinaryData();
        return null;
    }

    /// <summary>
    /// This mirrors the BinaryData mismatch case above for the cjt visitor. A BinaryData operand
    /// can never satisfy a textptr request, so both storage states abort.
    /// </summary>
    internal unsafe static textptr* VisitTextPointerOrAbort(int internal_which, boost.detail.variant.cjt* visitor, void* storage, BinaryData* t, boost.fh.has_fallback_type_ __unnamed004, int __unnamed005)
    {
        if (internal_which >= 0)
        {
            Module1.AbortTextPointer();
        }
        Module1.AbortTextPointer();
        return null;
    }

    /// <summary>
    /// This is the unrolled terminator for the cjt visitor. It aborts instead of returning a text
    /// pointer.
    /// </summary>
    internal unsafe static textptr* VisitTextPointerAbort(int internal_which, boost.detail.variant.cjt* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* undef, boost.fh.has_fallback_type_ fallback, int __unnamed005)
    {
        Module1.AbortTextPointer();
        return null;
    }

    /// <summary>
    /// This is the fallback-step overload for the cjt visitor. Its undefined and fallback tag
    /// arguments are ignored, and it always aborts.
    /// </summary>
    internal unsafe static textptr* VisitTextPointerFallbackAbort(int internal_which, int logical_which, boost.detail.variant.cjt* visitor, void* storage, boost.mpl.ea step, boost.fh.has_fallback_type_ fallback, boost.mpl.bcl* __unnamed006, boost.detail.variant.bbd* __unnamed007)
    {
        Module1.AbortTextPointer();
        return null;
    }

    /// <summary>
    /// This extracts the XmlData alternative. A non-negative internal_which means the value is
    /// stored in place, so storage is the object itself. A negative which means storage holds a
    /// pointer to a backup copy, hence the extra dereference. For example, which 0 returns storage,
    /// and which -1 returns the XmlData* read from storage.
    /// </summary>
    internal unsafe static XmlData* LoadXmlDataOrValue(int internal_which, boost.detail.variant.cju* visitor, void* storage, XmlData* __unnamed003, boost.mpl.dd __unnamed004)
    {
        if (internal_which >= 0)
        {
            return (XmlData*)storage;
        }
        return *(XmlData**)storage;
    }

    /// <summary>
    /// This is the cju visitor given a textptr operand. The types can't match, so both storage
    /// states abort through AbortXmlData.
    /// </summary>
    internal unsafe static XmlData* VisitXmlDataOrAbort(int internal_which, boost.detail.variant.cju* visitor, void* storage, textptr* __unnamed003, boost.mpl.dd __unnamed004)
    {
        if (internal_which >= 0)
        {
            Module1.AbortXmlData();
        }
        Module1.AbortXmlData();
        return null;
    }

    /// <summary>
    /// This is the XmlData-typed abort helper. Every XmlData mismatch path funnels here and then
    /// into AbortProcess. The null return exists only for the return type.
    /// </summary>
    internal unsafe static XmlData* AbortXmlData()
    {
        Module1.AbortProcess();
        return null;
    }

    /// <summary>
    /// This is the cjt visitor given an XmlData operand. It always aborts, regardless of
    /// internal_which.
    /// </summary>
    internal unsafe static textptr* VisitTextPointerFromXmlOrAbort(int internal_which, boost.detail.variant.cjt* visitor, void* storage, XmlData* __unnamed003, boost.mpl.dd __unnamed004)
    {
        if (internal_which >= 0)
        {
            Module1.AbortTextPointer();
        }
        Module1.AbortTextPointer();
        return null;
    }

    /// <summary>
    /// This is the textptr counterpart of LoadXmlDataOrValue. A non-negative which returns storage
    /// as the object, and a negative which dereferences storage to reach the backup copy.
    /// </summary>
    internal unsafe static textptr* LoadTextPointerOrValue(int internal_which, boost.detail.variant.cjt* visitor, void* storage, textptr* __unnamed003, boost.mpl.dd __unnamed004)
    {
        if (internal_which >= 0)
        {
            return (textptr*)storage;
        }
        return *(textptr**)storage;
    }

    /// <summary>
    /// This is the textptr-typed abort helper used by every text-pointer mismatch path in this
    /// file.
    /// </summary>
    internal unsafe static textptr* AbortTextPointer()
    {
        Module1.AbortProcess();
        return null;
    }

    /// <summary>
    /// This extracts the ef alternative. Unlike the XmlData and textptr loaders, it takes no which
    /// value and handles no backup case: storage is cast directly.
    /// </summary>
    internal unsafe static NativeInterop.ef* LoadStdEfPointer(int __unnamed000, boost.detail.variant.cjs* visitor, void* storage, NativeInterop.ef* __unnamed003, boost.mpl.ea __unnamed004)
    {
        return (NativeInterop.ef*)storage;
    }

    /// <summary>
    /// This is the cjs visitor given a textptr operand. It always aborts through AbortStdEf.
    /// </summary>
    internal unsafe static NativeInterop.ef* VisitStdEfOrAbort(int __unnamed000, boost.detail.variant.cjs* visitor, void* storage, textptr* __unnamed003, boost.mpl.ea __unnamed004)
    {
        Module1.AbortStdEf();
        return null;
    }

    /// <summary>
    /// This is the ef-typed abort helper. Like the other Abort* helpers, it forwards to
    /// AbortProcess.
    /// </summary>
    internal unsafe static NativeInterop.ef* AbortStdEf()
    {
        Module1.AbortProcess();
        return null;
    }

    /// <summary>
    /// This is the cjt visitor given an ef operand. A text pointer can't be produced, so it aborts.
    /// </summary>
    internal unsafe static textptr* VisitTextPointerFromStdEfOrAbort(int __unnamed000, boost.detail.variant.cjt* visitor, void* storage, NativeInterop.ef* __unnamed003, boost.mpl.ea __unnamed004)
    {
        Module1.AbortTextPointer();
        return null;
    }

    /// <summary>
    /// This is the cjt visitor given a matching textptr operand. The storage address is returned as
    /// the object, with no which check.
    /// </summary>
    internal unsafe static textptr* ReturnTextPointerStorage(int __unnamed000, boost.detail.variant.cjt* visitor, void* storage, textptr* __unnamed003, boost.mpl.ea __unnamed004)
    {
        return (textptr*)storage;
    }

    /// <summary>
    /// This extracts the NativeLogMessage alternative by casting storage directly, the same way
    /// LoadStdEfPointer does for ef.
    /// </summary>
    internal unsafe static NativeInterop.NativeLogMessage* LoadStdEgPointer(int __unnamed000, boost.detail.variant.cjr* visitor, void* storage, NativeInterop.NativeLogMessage* __unnamed003, boost.mpl.ea __unnamed004)
    {
        return (NativeInterop.NativeLogMessage*)storage;
    }

    /// <summary>
    /// This is the cjr visitor given a textptr operand. It always aborts through AbortStdEg.
    /// </summary>
    internal unsafe static NativeInterop.NativeLogMessage* VisitStdEgOrAbort(int __unnamed000, boost.detail.variant.cjr* visitor, void* storage, textptr* __unnamed003, boost.mpl.ea __unnamed004)
    {
        Module1.AbortStdEg();
        return null;
    }

    /// <summary>
    /// This is the NativeLogMessage-typed abort helper, forwarding to AbortProcess.
    /// </summary>
    internal unsafe static NativeInterop.NativeLogMessage* AbortStdEg()
    {
        Module1.AbortProcess();
        return null;
    }

    /// <summary>
    /// This is the cjt visitor given a NativeLogMessage operand, which is a mismatch that always
    /// aborts.
    /// </summary>
    internal unsafe static textptr* VisitTextPointerFromStdEgOrAbort(int __unnamed000, boost.detail.variant.cjt* visitor, void* storage, NativeInterop.NativeLogMessage* __unnamed003, boost.mpl.ea __unnamed004)
    {
        Module1.AbortTextPointer();
        return null;
    }

    /// <summary>
    /// This is the BinaryData counterpart of LoadXmlDataOrValue. Non-negative which means in-place
    /// storage; negative which means storage holds a pointer to the backup copy.
    /// </summary>
    internal unsafe static BinaryData* LoadBinaryDataOrValue(int internal_which, boost.detail.variant.cjq* visitor, void* storage, BinaryData* __unnamed003, boost.mpl.dd __unnamed004)
    {
        if (internal_which >= 0)
        {
            return (BinaryData*)storage;
        }
        return *(BinaryData**)storage;
    }

    /// <summary>
    /// This is the cjq visitor given a textptr operand. Both storage states abort through
    /// AbortBinaryData.
    /// </summary>
    internal unsafe static BinaryData* VisitBinaryDataFromTextOrAbort(int internal_which, boost.detail.variant.cjq* visitor, void* storage, textptr* __unnamed003, boost.mpl.dd __unnamed004)
    {
        if (internal_which >= 0)
        {
            Module1.AbortBinaryData();
        }
        Module1.AbortBinaryData();
        return null;
    }

    /// <summary>
    /// This is the BinaryData-typed abort helper used by the cjq visitor paths.
    /// </summary>
    internal unsafe static BinaryData* AbortBinaryData()
    {
        Module1.AbortProcess();
        return null;
    }

    /// <summary>
    /// This is the cjt visitor given a BinaryData operand. It always aborts.
    /// </summary>
    internal unsafe static textptr* VisitTextPointerFromBinaryOrAbort(int internal_which, boost.detail.variant.cjt* visitor, void* storage, BinaryData* __unnamed003, boost.mpl.dd __unnamed004)
    {
        if (internal_which >= 0)
        {
            Module1.AbortTextPointer();
        }
        Module1.AbortTextPointer();
        return null;
    }

    /// <summary>
    /// These operand-based visitors follow three patterns. When the operand already has the
    /// requested type, it is returned unchanged. When the operand is a backup holder (byp, boq or
    /// bop), its first pointer-sized field is read as the target pointer. Any other pairing aborts.
    /// </summary>
    internal unsafe static XmlData* ReturnXmlDataOperand(boost.detail.variant.cju* a, XmlData* operand, int __unnamed001)
    {
        return operand;
    }

    /// <summary>
    /// This reads the XmlData pointer stored in the first slot of the byp backup holder.
    /// </summary>
    internal unsafe static XmlData* LoadXmlDataFromOperand(boost.detail.variant.cju* a, boost.detail.variant.byp* operand, int __unnamed001)
    {
        return *(XmlData**)operand;
    }

    /// <summary>
    /// A textptr operand can't serve an XmlData request, so this aborts.
    /// </summary>
    internal unsafe static XmlData* AbortXmlDataFromTextOperand(boost.detail.variant.cju* a, textptr* operand, int __unnamed001)
    {
        Module1.AbortXmlData();
        return null;
    }

    /// <summary>
    /// A boq holder is the textptr backup holder (see LoadTextPointerFromOperand), so an XmlData
    /// request through it aborts.
    /// </summary>
    internal unsafe static XmlData* AbortXmlDataFromOperand(boost.detail.variant.cju* a, boost.detail.variant.boq* operand, int __unnamed001)
    {
        Module1.AbortXmlData();
        return null;
    }

    /// <summary>
    /// This is an XmlData operand for a text request, which is a mismatch that aborts.
    /// </summary>
    internal unsafe static textptr* AbortTextPointerFromXmlOperand(boost.detail.variant.cjt* a, XmlData* operand, int __unnamed001)
    {
        Module1.AbortTextPointer();
        return null;
    }

    /// <summary>
    /// A byp holder carries XmlData (see LoadXmlDataFromOperand), so a text request through it
    /// aborts.
    /// </summary>
    internal unsafe static textptr* AbortTextPointerFromOperand(boost.detail.variant.cjt* a, boost.detail.variant.byp* operand, int __unnamed001)
    {
        Module1.AbortTextPointer();
        return null;
    }

    internal unsafe static textptr* ReturnTextPointerOperand(boost.detail.variant.cjt* a, textptr* operand, int __unnamed001)
    {
        return operand;
    }

    /// <summary>
    /// This reads the textptr pointer from the first slot of the boq backup holder.
    /// </summary>
    internal unsafe static textptr* LoadTextPointerFromOperand(boost.detail.variant.cjt* a, boost.detail.variant.boq* operand, int __unnamed001)
    {
        return *(textptr**)operand;
    }

    internal unsafe static NativeInterop.ef* ReturnStdEfOperand(boost.detail.variant.cjs* a, NativeInterop.ef* operand, int __unnamed001)
    {
        return operand;
    }

    /// <summary>
    /// This is a textptr operand for an ef request, which aborts.
    /// </summary>
    internal unsafe static NativeInterop.ef* AbortStdEfFromTextOperand(boost.detail.variant.cjs* a, textptr* operand, int __unnamed001)
    {
        Module1.AbortStdEf();
        return null;
    }

    /// <summary>
    /// This is an ef operand for a text request, which aborts.
    /// </summary>
    internal unsafe static textptr* AbortTextPointerFromStdEfOperand(boost.detail.variant.cjt* a, NativeInterop.ef* operand, int __unnamed001)
    {
        Module1.AbortTextPointer();
        return null;
    }

    internal unsafe static NativeInterop.NativeLogMessage* ReturnStdEgOperand(boost.detail.variant.cjr* a, NativeInterop.NativeLogMessage* operand, int __unnamed001)
    {
        return operand;
    }

    /// <summary>
    /// This is a textptr operand for a NativeLogMessage request, which aborts.
    /// </summary>
    internal unsafe static NativeInterop.NativeLogMessage* AbortStdEgFromTextOperand(boost.detail.variant.cjr* a, textptr* operand, int __unnamed001)
    {
        Module1.AbortStdEg();
        return null;
    }

    /// <summary>
    /// This is a NativeLogMessage operand for a text request, which aborts.
    /// </summary>
    internal unsafe static textptr* AbortTextPointerFromStdEgOperand(boost.detail.variant.cjt* a, NativeInterop.NativeLogMessage* operand, int __unnamed001)
    {
        Module1.AbortTextPointer();
        return null;
    }

    internal unsafe static BinaryData* ReturnBinaryDataOperand(boost.detail.variant.cjq* a, BinaryData* operand, int __unnamed001)
    {
        return operand;
    }

    /// <summary>
    /// This reads the BinaryData pointer from the first slot of the bop backup holder.
    /// </summary>
    internal unsafe static BinaryData* LoadBinaryDataFromOperand(boost.detail.variant.cjq* a, boost.detail.variant.bop* operand, int __unnamed001)
    {
        return *(BinaryData**)operand;
    }

    internal unsafe static BinaryData* AbortBinaryDataFromTextOperand(boost.detail.variant.cjq* a, textptr* operand, int __unnamed001)
    {
        Module1.AbortBinaryData();
        return null;
    }

    /// <summary>
    /// A boq holder carries textptr, so a BinaryData request through it aborts.
    /// </summary>
    internal unsafe static BinaryData* AbortBinaryDataFromOperand(boost.detail.variant.cjq* a, boost.detail.variant.boq* operand, int __unnamed001)
    {
        Module1.AbortBinaryData();
        return null;
    }

    internal unsafe static textptr* AbortTextPointerFromBinaryOperand(boost.detail.variant.cjt* a, BinaryData* operand, int __unnamed001)
    {
        Module1.AbortTextPointer();
        return null;
    }

    /// <summary>
    /// A bop holder carries BinaryData, so a text request through it aborts.
    /// </summary>
    internal unsafe static textptr* AbortTextPointerFromOperand2(boost.detail.variant.cjt* a, boost.detail.variant.bop* operand, int __unnamed001)
    {
        Module1.AbortTextPointer();
        return null;
    }

    /// <summary>
    /// These get-style visitors (cjl through cjp) take the operand already typed. They return it
    /// unchanged when the type matches, and the overloads after them abort on mismatch.
    /// </summary>
    internal unsafe static BinaryData* ReturnBinaryDataValue(boost.detail.variant.cjp* a, BinaryData* operand)
    {
        return operand;
    }

    internal unsafe static NativeInterop.NativeLogMessage* ReturnStdEgValue(boost.detail.variant.cjo* a, NativeInterop.NativeLogMessage* operand)
    {
        return operand;
    }

    internal unsafe static NativeInterop.ef* ReturnStdEfValue(boost.detail.variant.cjn* a, NativeInterop.ef* operand)
    {
        return operand;
    }

    internal unsafe static textptr* ReturnTextPointerValue(boost.detail.variant.cjm* a, textptr* operand)
    {
        return operand;
    }

    internal unsafe static XmlData* ReturnXmlDataValue(boost.detail.variant.cjl* a, XmlData* operand)
    {
        return operand;
    }

    /// <summary>
    /// This is the mismatching value overload of the cjl visitor. It aborts instead of converting a
    /// textptr to XmlData.
    /// </summary>
    internal unsafe static XmlData* AbortXmlDataFromTextValue(boost.detail.variant.cjl* a, textptr* operand)
    {
        Module1.AbortXmlData();
        return null;
    }

    internal unsafe static textptr* AbortTextPointerFromXmlValue(boost.detail.variant.cjm* a, XmlData* operand)
    {
        Module1.AbortTextPointer();
        return null;
    }

    /// <summary>
    /// This is the mismatching value overload of the cjn visitor, which aborts.
    /// </summary>
    internal unsafe static NativeInterop.ef* AbortStdEfFromTextValue(boost.detail.variant.cjn* a, textptr* operand)
    {
        Module1.AbortStdEf();
        return null;
    }

    internal unsafe static textptr* AbortTextPointerFromStdEfValue(boost.detail.variant.cjm* a, NativeInterop.ef* operand)
    {
        Module1.AbortTextPointer();
        return null;
    }

    /// <summary>
    /// This is the mismatching value overload of the cjo visitor, which aborts.
    /// </summary>
    internal unsafe static NativeInterop.NativeLogMessage* AbortStdEgFromTextValue(boost.detail.variant.cjo* a, textptr* operand)
    {
        Module1.AbortStdEg();
        return null;
    }

    internal unsafe static textptr* AbortTextPointerFromStdEgValue(boost.detail.variant.cjm* a, NativeInterop.NativeLogMessage* operand)
    {
        Module1.AbortTextPointer();
        return null;
    }

    /// <summary>
    /// This is the mismatching value overload of the cjp visitor, which aborts.
    /// </summary>
    internal unsafe static BinaryData* AbortBinaryDataFromTextValue(boost.detail.variant.cjp* a, textptr* operand)
    {
        Module1.AbortBinaryData();
        return null;
    }

    internal unsafe static textptr* AbortTextPointerFromBinaryValue(boost.detail.variant.cjm* a, BinaryData* operand)
    {
        Module1.AbortTextPointer();
        return null;
    }

    /// <summary>
    /// The comparison result is marshaled as a one-byte value (UnmanagedType.U1), matching a
    /// one-byte native bool rather than a four-byte one. The comparison itself is delegated to yfc.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreTextPointersEqual(textptr* lhs, textptr* rhs)
    {
        return Module1.yfc(lhs, rhs);
    }

    /// <summary>
    /// This passes t and os to yfd, with the text pointer first, then returns os unchanged so
    /// stream writes can be chained.
    /// </summary>
    internal unsafe static NativeInterop.jp* WriteTextPointerToStream(NativeInterop.jp* os, textptr* t)
    {
        Module1.yfd(t, os);
        return os;
    }

    /// <summary>
    /// This dereferences the iterator slot to get the current character pointer.
    /// </summary>
    internal unsafe static char* LoadCharPointer(char** _It)
    {
        return *_It;
    }

    /// <summary>
    /// The buffer argument is ignored, and the object is returned as is.
    /// </summary>
    internal unsafe static boost.detail.do_not_construct_out_stream_t* ReturnOutStream(boost.detail.do_not_construct_out_stream_t* a, boost.detail.do_not_construct_out_buffer_t* buffer)
    {
        return a;
    }

    /// <summary>
    /// This works like a constructor: it stores the storage address in the first pointer-sized slot
    /// of a and returns a for chaining. The pointer is stored, not the pointed-to data.
    /// </summary>
    internal unsafe static boost.detail.variant.copy_into* StoreCopyIntoStorage(boost.detail.variant.copy_into* a, void* storage)
    {
        *(void**)a = storage;
        return a;
    }

    /// <summary>
    /// These reinterpret the optional's storage address as the contained type without copying. The
    /// two NativeLogMessage overloads below do the same cast.
    /// </summary>
    internal unsafe static void* GetOptionalVoidPointer(boost.optional_detail.blz* a)
    {
        return (void*)a;
    }

    internal unsafe static NativeInterop.NativeLogMessage* GetOptionalStdEgPointer(boost.optional_detail.blz* a)
    {
        return (NativeInterop.NativeLogMessage*)a;
    }

    internal unsafe static NativeInterop.NativeLogMessage* GetOptionalStdEgPointerAlt(boost.optional_detail.blz* a)
    {
        return (NativeInterop.NativeLogMessage*)a;
    }

    internal unsafe static void NoOpSmallDateTime(SmallDateTime* a)
    {
    }

    /// <summary>
    /// The sizes are compared first, so buffers of different lengths (for example 3 and 4) return
    /// false without calling wcz. With equal sizes, the buffers are equal only when wcz over
    /// _Left_size elements returns zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreBuffersEqual(char* _Left, ulong _Left_size, char* _Right, ulong _Right_size)
    {
        return _Left_size == _Right_size && Module1.wcz(_Left, _Right, _Left_size) == 0;
    }

    /// <summary>
    /// Each equality overload below forwards to a different Module1 member and marshals the result
    /// as a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreStdEgEqual(NativeInterop.NativeLogMessage* _Left, NativeInterop.NativeLogMessage* _Right)
    {
        return Module1.wdb(_Left, _Right);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreDecimalsEqual(Decimal* lhs, Decimal* rhs)
    {
        return Module1.yfl(lhs, rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreSqlVariantsEqual(SqlVariant* lhs, SqlVariant* rhs)
    {
        return Module1.yfm(lhs, rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreBinaryDataEqual(BinaryData* lhs, BinaryData* rhs)
    {
        return Module1.ssl(lhs, rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreUniqueIdentifiersEqual(UniqueIdentifier* lhs, UniqueIdentifier* rhs)
    {
        return Module1.wde(lhs, rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreClrSqlTypesEqual(ClrSqlType* lhs, ClrSqlType* rhs)
    {
        return Module1.yfn(lhs, rhs);
    }

    /// <summary>
    /// This is a placement delete paired with the matching PlacementNew overload. It does nothing,
    /// because placement new allocated nothing.
    /// </summary>
    internal unsafe static void delete(void* @__unnamed000, void* @__unnamed001, ac.__clr_placement_new_t @__unnamed002)
    {
    }

    /// <summary>
    /// This returns 10 to the power pow as a ulong, using a table for exponents 0 through 10. The
    /// result fits only up to pow 19, because a ulong holds at most about 1.8e19.
    /// </summary>
    internal static ulong PowerOfTenUnsigned(byte pow)
    {
        switch (pow)
        {
            case 0:
                return 1UL;
            case 1:
                return 10UL;
            case 2:
                return 100UL;
            case 3:
                return 1000UL;
            case 4:
                return 10000UL;
            case 5:
                return 100000UL;
            case 6:
                return 1000000UL;
            case 7:
                return 10000000UL;
            case 8:
                return 100000000UL;
            case 9:
                return 1000000000UL;
            case 10:
                return 10000000000UL;
            default:
                // Larger exponents are split as 10^(pow-10) times 10^10 and recursed. For example,
                // pow 13 gives 10^3 times 10^10, which is 10^13, and pow 25 recurses twice.
                return Module1.PowerOfTenUnsigned((byte)(pow - 10)) * Module1.PowerOfTenUnsigned(10);
        }
    }

    /// <summary>
    /// This scales the value returned by wdf up to seven fractional digits. The multiplier is 10 to
    /// the power of (7 minus the scale byte stored first in the Time).
    /// </summary>
    internal unsafe static long ComputeTimeTicks(Time* a)
    {
        ulong num;
        // The scale is expected to be at most 7. A scale of 7 gives p = 0 and a multiplier of 1,
        // and a scale of 3 gives p = 4 and a multiplier of 10000.
        byte p = (byte)(7 - *(byte*)a);
        switch (p)
        {
            case 0:
                num = 1UL;
                break;
            case 1:
                num = 10UL;
                break;
            case 2:
                num = 100UL;
                break;
            case 3:
                num = 1000UL;
                break;
            case 4:
                num = 10000UL;
                break;
            case 5:
                num = 100000UL;
                break;
            case 6:
                num = 1000000UL;
                break;
            case 7:
                num = 10000000UL;
                break;
            case 8:
                num = 100000000UL;
                break;
            case 9:
                num = 1000000000UL;
                break;
            case 10:
                num = 10000000000UL;
                break;
            default:
                // This is the same split-and-multiply step as in PowerOfTenUnsigned, used for p
                // above 10.
                num = Module1.PowerOfTenUnsigned((byte)(p - 10)) * Module1.PowerOfTenUnsigned(10);
                break;
        }
        // For example, scale 3 with wdf returning 5 yields 5 × 10000 = 50000.
        return Module1.wdf(a) * (long)num;
    }

    /// <summary>
    /// This reads the first two bytes of the SmallDateTime as an unsigned 16-bit value.
    /// </summary>
    internal unsafe static ushort ReadSmallDateTimeRaw(SmallDateTime* a)
    {
        return *(ushort*)a;
    }

    /// <summary>
    /// This is the constructor-style counterpart of StoreCopyIntoStorage: it stores the visitor
    /// pointer in the first slot of a and returns a.
    /// </summary>
    internal unsafe static boost.detail.variant.bok* StoreVisitorPointer(boost.detail.variant.bok* a, boost.detail.variant.boj* visitor)
    {
        *(boost.detail.variant.boj**)a = visitor;
        return a;
    }

    internal unsafe static BinaryData* GetBinaryDataFromStorage(void* storage)
    {
        return (BinaryData*)storage;
    }

    internal unsafe static BinaryData* ReturnBinaryDataSelf(BinaryData* o)
    {
        return o;
    }

    internal unsafe static BinaryData* ReturnBinaryDataFromVisitor(boost.detail.variant.boj* a, BinaryData* operand)
    {
        return operand;
    }

    internal unsafe static BinaryData* ReturnBinaryDataFromOperand(boost.detail.variant.bok* a, BinaryData* operand, int __unnamed001)
    {
        return operand;
    }

    /// <summary>
    /// This reads the BinaryData pointer from the bop holder, the same way
    /// LoadBinaryDataFromOperand does.
    /// </summary>
    internal unsafe static BinaryData* LoadBinaryDataFromPointer(boost.detail.variant.bop* a)
    {
        return *(BinaryData**)a;
    }

    internal unsafe static BinaryData* LoadBinaryDataFromOperandPointer(boost.detail.variant.bok* a, boost.detail.variant.bop* operand, int __unnamed001)
    {
        return *(BinaryData**)operand;
    }

    internal unsafe static boost.detail.variant.bop* GetVariantPointer(void* storage)
    {
        return (boost.detail.variant.bop*)storage;
    }

    /// <summary>
    /// This is the in-place versus backup BinaryData extraction again, used here for the bok
    /// visitor.
    /// </summary>
    internal unsafe static BinaryData* LoadBinaryDataVisit(int internal_which, boost.detail.variant.bok* visitor, void* storage, BinaryData* __unnamed003, boost.mpl.dd __unnamed004)
    {
        if (internal_which >= 0)
        {
            return (BinaryData*)storage;
        }
        return *(BinaryData**)storage;
    }

    internal unsafe static textptr* GetTextPointerFromStorage(void* storage)
    {
        return (textptr*)storage;
    }

    /// <summary>
    /// Unlike the cjq visitor, the boj and bok visitors return null rather than aborting when the
    /// operand is a textptr. A mismatch therefore reaches the caller as a null pointer.
    /// </summary>
    internal unsafe static BinaryData* NullBinaryDataFromText(boost.detail.variant.boj* a, textptr* operand)
    {
        return null;
    }

    internal unsafe static BinaryData* NullBinaryDataFromTextOperand(boost.detail.variant.bok* a, textptr* operand, int __unnamed001)
    {
        return null;
    }

    internal unsafe static textptr* LoadTextPointerFromPointer(boost.detail.variant.boq* a)
    {
        return *(textptr**)a;
    }

    internal unsafe static BinaryData* NullBinaryDataFromOperand(boost.detail.variant.bok* a, boost.detail.variant.boq* operand, int __unnamed001)
    {
        return null;
    }

    internal unsafe static boost.detail.variant.boq* GetVariantOperandPointer(void* storage)
    {
        return (boost.detail.variant.boq*)storage;
    }

    /// <summary>
    /// The textptr visit case for bok likewise yields null, whatever the storage state.
    /// </summary>
    internal unsafe static BinaryData* NullBinaryDataVisit(int internal_which, boost.detail.variant.bok* visitor, void* storage, textptr* __unnamed003, boost.mpl.dd __unnamed004)
    {
        return null;
    }

    internal unsafe static BinaryData* NullBinaryDataFallbackVisit(int internal_which, boost.detail.variant.bok* visitor, void* storage, textptr* t, boost.fh.has_fallback_type_ __unnamed004, int __unnamed005)
    {
        return null;
    }

    /// <summary>
    /// The unrolled terminator of the bok visitor aborts, unlike its textptr cases, which return
    /// null.
    /// </summary>
    internal unsafe static BinaryData* AbortBinaryDataVisitUnrolled(int internal_which, boost.detail.variant.bok* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* undef, boost.fh.has_fallback_type_ fallback, int __unnamed005)
    {
        Module1.AbortBinaryDataValue();
        return null;
    }

    /// <summary>
    /// This calls abort. Every typed Abort* helper in this file ends here, and the null returns
    /// that follow those calls exist only for their return types.
    /// </summary>
    internal static void AbortProcess()
    {
        abort();
    }

    internal unsafe static BinaryData* AbortBinaryDataValue()
    {
        Module1.AbortProcess();
        return null;
    }

    /// <summary>
    /// This is the fallback-step overload for the bok visitor. It aborts through
    /// AbortBinaryDataValue.
    /// </summary>
    internal unsafe static BinaryData* AbortBinaryDataFallback(int internal_which, int logical_which, boost.detail.variant.bok* visitor, void* storage, boost.mpl.ea step, boost.fh.has_fallback_type_ fallback, boost.mpl.bcl* __unnamed006, boost.detail.variant.bbd* __unnamed007)
    {
        Module1.AbortBinaryDataValue();
        return null;
    }

    internal unsafe static boost.mpl.ea* ReturnMplPointer(boost.mpl.ea* p)
    {
        return p;
    }

    /// <summary>
    /// This forwards to wee with default values for its two tag parameters and null for its last
    /// two pointer parameters.
    /// </summary>
    internal unsafe static BinaryData* VisitBinaryDataDefault(int internal_which, int logical_which, boost.detail.variant.bok* visitor, void* storage)
    {
        return Module1.wee(internal_which, logical_which, visitor, storage, default(boost.mpl.dd), default(boost.fh.has_fallback_type_), null, null);
    }

    internal unsafe static void* GetAlignedStoragePointer(boost.detail.aligned_storage.bom* a)
    {
        return (void*)a;
    }

    internal unsafe static void* GetBolPointer(boost.bol* a)
    {
        return (void*)a;
    }

    /// <summary>
    /// This reads the which field stored as the first int of fh. A negative value marks the
    /// backup-storage state used by the loaders above.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsFhNegative(boost.fh* a)
    {
        return *(int*)a < 0;
    }

    /// <summary>
    /// This maps a which value to its logical index: negative values are undone with -1 - num, and
    /// non-negative values pass through. For example, -1 gives 0, -3 gives 2, and 2 stays 2.
    /// </summary>
    internal unsafe static int DecodeFhValue(boost.fh* a)
    {
        int num = *(int*)a;
        if (num < 0)
        {
            return -1 - num;
        }
        return num;
    }

    internal unsafe static boost.fh* ReturnFhPointer(boost.fh* o)
    {
        return o;
    }

    internal unsafe static void NoOpException(NativeInterop.exception* exception)
    {
    }

    internal unsafe static BinaryData* LoadBinaryDataFromFh(boost.fh* operand)
    {
        return Module1.wer(operand);
    }

    internal unsafe static BinaryData* LoadBinaryDataFromFhAlt(boost.fh* operand)
    {
        return Module1.wer(operand);
    }

    /// <summary>
    /// This reinterprets eh as fh before calling wer, so it relies on eh beginning with the same
    /// layout.
    /// </summary>
    internal unsafe static BinaryData* LoadBinaryDataFromEh(eh* a)
    {
        return Module1.wer((boost.fh*)a);
    }

    /// <summary>
    /// This reinterprets the same address as DateTime2 with no copy or conversion.
    /// </summary>
    internal unsafe static DateTime2* CastToDateTime2(DateTimeOffset* a)
    {
        return (DateTime2*)a;
    }

    /// <summary>
    /// This reads the first four bytes as a signed int and reinterprets them as unsigned, so -1
    /// becomes 4294967295.
    /// </summary>
    internal unsafe static uint ReadDateTimeRaw(DateTime* a)
    {
        return (uint)(*(int*)a);
    }

    internal unsafe static void NoOpAssignIterator(NativeInterop.cu* a, NativeInterop.cu* _Right)
    {
    }

    /// <summary>
    /// Two iterators are equal when the first eight bytes of each, their stored node pointer,
    /// match. AreIteratorsNotEqual is the exact negation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreIteratorsEqual(NativeInterop.cu* a, NativeInterop.cu* _Right)
    {
        return *(long*)a == *(long*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreIteratorsNotEqual(NativeInterop.cu* a, NativeInterop.cu* _Right)
    {
        return *(long*)a != *(long*)_Right;
    }

    /// <summary>
    /// These three casts reinterpret an address as BinaryData without copying or checking layout.
    /// </summary>
    internal unsafe static BinaryData* CastTextPointerToBinaryData(textptr* a)
    {
        return (BinaryData*)a;
    }

    internal unsafe static BinaryData* CastDecimalToBinaryData(Decimal* a)
    {
        return (BinaryData*)a;
    }

    internal unsafe static BinaryData* CastXmlDataToBinaryData(XmlData* a)
    {
        return (BinaryData*)a;
    }

    internal unsafe static void NoOpDateTimeOffset(DateTimeOffset* a)
    {
    }

    /// <summary>
    /// This maps a scale to a byte count: 3 below scale 3, 4 for scales 3 and 4, and 5 otherwise.
    /// It then adds 3, so scale 7 gives 5 + 3 = 8 and scale 0 gives 6.
    /// </summary>
    internal static ulong ComputeScaleStorageSize(byte scale)
    {
        ulong result;
        if (scale < 3)
        {
            result = 3UL;
        }
        else if (scale < 5)
        {
            result = 4UL;
        }
        else
        {
            result = 5UL;
        }
        return result + 3UL;
    }

    /// <summary>
    /// This returns the scale byte stored at the start of the Time value, which ComputeTimeTicks
    /// and ComputeTimeStorageSize also read.
    /// </summary>
    internal unsafe static byte ReadTimeScale(Time* @this)
    {
        return *(byte*)@this;
    }

    internal unsafe static void NoOpDateTime2(DateTime2* @this)
    {
    }

    internal unsafe static void NoOpDate(Date* @this)
    {
    }

    internal unsafe static void NoOpTime(Time* @this)
    {
    }

    /// <summary>
    /// This uses the same thresholds as ComputeScaleStorageSize but without the added 3. For
    /// example, scale 4 gives 4.
    /// </summary>
    internal static ulong ComputeFractionalStorageSize(byte scale)
    {
        if (scale < 3)
        {
            return 3UL;
        }
        if (scale < 5)
        {
            return 4UL;
        }
        return 5UL;
    }

    /// <summary>
    /// This applies the ComputeFractionalStorageSize thresholds to the scale byte read from the
    /// Time value itself.
    /// </summary>
    internal unsafe static ulong ComputeTimeStorageSize(Time* a)
    {
        if (*(byte*)a < 3)
        {
            return 3UL;
        }
        if (*(byte*)a < 5)
        {
            return 4UL;
        }
        return 5UL;
    }

    /// <summary>
    /// This is placement new: it ignores the size and tag, allocates nothing, and returns _Where,
    /// so the caller owns the memory.
    /// </summary>
    internal unsafe static void* PlacementNew(ulong __unnamed000, void* _Where, ac.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// This requires cchDest to be between 1 and cchMax inclusive. A cchDest of 0, or any value
    /// above cchMax, yields the fixed negative error code; otherwise it returns 0. pszDest is not
    /// read.
    /// </summary>
    internal unsafe static int ValidateStringBuffer2(char* pszDest, ulong cchDest, ulong cchMax)
    {
        int result = 0;
        if (cchDest == 0 || cchDest > cchMax)
        {
            result = -2147024809;
        }
        return result;
    }

    internal unsafe static void NoOpRangeCheck(char** _First, char** _Last)
    {
    }

    /// <summary>
    /// This reads the reader pointer stored in the first slot of the cma object.
    /// </summary>
    internal unsafe static LogSourceSequentialReader* LoadLogSourceReader(NativeInterop.cma* a)
    {
        return *(LogSourceSequentialReader**)a;
    }

    internal unsafe static void delete(void* @__unnamed000, void* @__unnamed001, ad.__clr_placement_new_t @__unnamed002)
    {
    }

    /// <summary>
    /// This performs the same cchDest range check as ValidateStringBuffer2.
    /// </summary>
    internal unsafe static int ValidateStringBufferAlt(char* pszDest, ulong cchDest, ulong cchMax)
    {
        int result = 0;
        if (cchDest == 0 || cchDest > cchMax)
        {
            result = -2147024809;
        }
        return result;
    }

    internal unsafe static void* PlacementNew(ulong __unnamed000, void* _Where, ad.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// This is the placement-new overload for the az tag. Like the others, it returns _Where
    /// unchanged.
    /// </summary>
    internal unsafe static void* PlacementNew(ulong __unnamed000, void* _Where, az.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal unsafe static void delete(void* @__unnamed000, void* @__unnamed001, az.__clr_placement_new_t @__unnamed002)
    {
    }

    /// <summary>
    /// This assigns the static field nbl from yem. InitializeNbe assigns nbe from its own separate
    /// call to yem, and InitializeNbh assigns nbh from yen.
    /// </summary>
    internal unsafe static void InitializeNbl()
    {
        Module1.nbl = Module1.yem();
    }

    internal unsafe static void InitializeNbe()
    {
        Module1.nbe = Module1.yem();
    }

    internal unsafe static void InitializeNbh()
    {
        Module1.nbh = Module1.yen();
    }

    internal unsafe static void delete(void* @__unnamed000, void* @__unnamed001, k.__clr_placement_new_t @__unnamed002)
    {
    }

    internal unsafe static void* PlacementNew(ulong __unnamed000, void* _Where, k.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// This is a third copy of the cchDest range check, returning 0 or the same negative code.
    /// </summary>
    internal unsafe static int ValidateStringBufferThird(char* pszDest, ulong cchDest, ulong cchMax)
    {
        int result = 0;
        if (cchDest == 0 || cchDest > cchMax)
        {
            result = -2147024809;
        }
        return result;
    }

    /// <summary>
    /// This passes the same rh address to wlq under both the um and ur views, so wlq receives one
    /// object seen two ways.
    /// </summary>
    internal unsafe static void ClearRhNodes(NativeInterop.rh* a)
    {
        Module1.wlq((NativeInterop.um*)a, (NativeInterop.ur*)a);
    }

    /// <summary>
    /// This passes p to the C runtime's _aligned_free, which expects memory that came from its
    /// aligned allocation functions.
    /// </summary>
    internal unsafe static void FreeAligned(void* p)
    {
        _aligned_free(p);
    }

    /// <summary>
    /// This applies the same dual-view call to wlq for an rn object.
    /// </summary>
    internal unsafe static void ClearRnNodes(NativeInterop.rn* a)
    {
        Module1.wlq((NativeInterop.um*)a, (NativeInterop.ur*)a);
    }

    /// <summary>
    /// This forwards the SourceProperties value to wkp for the ol container.
    /// </summary>
    internal unsafe static void AssignSourceProperties(NativeInterop.ol* a, SourceProperties* _Val)
    {
        Module1.wkp(a, _Val);
    }

    /// <summary>
    /// This reinterprets both blocks as oo and assigns through AssignOoFrom, so it inherits that
    /// method's aliasing check. It returns a for chaining.
    /// </summary>
    internal unsafe static NativeInterop.NativeBlock16_06* AssignRiFrom(NativeInterop.NativeBlock16_06* a, NativeInterop.NativeBlock16_06* _Right)
    {
        Module1.AssignOoFrom((NativeInterop.oo*)a, (NativeInterop.oo*)_Right);
        return a;
    }

    /// <summary>
    /// This calls wlc on the uh object viewed as vq.
    /// </summary>
    internal unsafe static void ClearUhNodes(NativeInterop.uh* a)
    {
        Module1.wlc((NativeInterop.vq*)a);
    }

    /// <summary>
    /// This stores the node pointer in the iterator's first slot. _Plist is accepted but not
    /// stored.
    /// </summary>
    internal unsafe static NativeInterop.rm* InitializeRmIterator(NativeInterop.rm* a, NativeInterop.ul* _Pnode, NativeInterop.um* _Plist)
    {
        *(NativeInterop.ul**)a = _Pnode;
        return a;
    }

    internal unsafe static NativeInterop.um* GetUmFromRn(NativeInterop.rn* a)
    {
        return (NativeInterop.um*)a;
    }

    internal unsafe static NativeInterop.ur* GetUrFromRn(NativeInterop.rn* a)
    {
        return (NativeInterop.ur*)a;
    }

    internal unsafe static void NoOpSourceRange(NativeInterop.ol* a, SourceProperties* _First, SourceProperties* _Last)
    {
    }

    /// <summary>
    /// Assignment runs wli on a and then copies from _Right with prw. The identity check skips both
    /// calls when a and _Right are the same object, so wli never runs on the source it is about to
    /// copy from.
    /// </summary>
    internal unsafe static NativeInterop.oo* AssignOoFrom(NativeInterop.oo* a, NativeInterop.oo* _Right)
    {
        if (a != _Right)
        {
            Module1.wli(a);
            Module1.prw(a, _Right, default(NativeInterop.oo._Copy_tag));
        }
        return a;
    }

    internal unsafe static NativeInterop.ur* GetUrFromWa(NativeInterop.wa* a)
    {
        return (NativeInterop.ur*)a;
    }

    /// <summary>
    /// This writes the pointer returned by wmb into the first eight bytes of the rn object.
    /// SetOoHead below does the same with prv.
    /// </summary>
    internal unsafe static void SetRnHead(NativeInterop.rn* a)
    {
        *(long*)a = (long)Module1.wmb((NativeInterop.ur*)a);
    }

    internal unsafe static void SetOoHead(NativeInterop.oo* a)
    {
        *(long*)a = (long)Module1.prv((NativeInterop.vn*)a);
    }

    /// <summary>
    /// This performs the same wli-then-prw sequence as AssignOoFrom but without the a != _Right
    /// check. _Tag is not used.
    /// </summary>
    internal unsafe static void CopyOoFrom(NativeInterop.oo* a, NativeInterop.oo* _Right, NativeInterop.dc _Tag)
    {
        Module1.wli(a);
        Module1.prw(a, _Right, default(NativeInterop.oo._Copy_tag));
    }

    internal unsafe static NativeInterop.vo* GetVoFromOo(NativeInterop.oo* a)
    {
        return (NativeInterop.vo*)a;
    }

    internal unsafe static NativeInterop.vo* GetVoFromYd(NativeInterop.yd* a)
    {
        return (NativeInterop.vo*)a;
    }

    /// <summary>
    /// This reads the CoreLogSource pointer stored in the first slot of the block.
    /// </summary>
    internal unsafe static CoreLogSource* LoadCoreLogSource(NativeInterop.NativeBlock16_36* a)
    {
        return *(CoreLogSource**)a;
    }

    internal unsafe static SourceProperties* ReturnSourceProperties(SourceProperties* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// This constructs into _Ptr from a through psm. The ut argument is not used.
    /// </summary>
    internal unsafe static void ConstructSourceProperties(NativeInterop.ut* @__unnamed000, SourceProperties* _Ptr, SourceProperties* a)
    {
        Module1.psm(_Ptr, a);
    }

    internal unsafe static NativeInterop.ut* ReturnUt(NativeInterop.ut* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeInterop.um* ReturnUm(NativeInterop.um* _Val)
    {
        return _Val;
    }

    internal unsafe static NativeInterop.oo* ReturnOo(NativeInterop.oo* _Val)
    {
        return _Val;
    }

    internal unsafe static void NoOpSwapVn(NativeInterop.vn* _Left, NativeInterop.vn* _Right)
    {
    }

    /// <summary>
    /// This stores value in the first slot of a and returns a. The allocator argument is not
    /// stored.
    /// </summary>
    internal unsafe static NativeInterop.abh* StoreAbhPointer(NativeInterop.abh* a, NativeInterop.ye* value, NativeInterop.vm* allocator)
    {
        *(NativeInterop.ye**)a = value;
        return a;
    }
}
