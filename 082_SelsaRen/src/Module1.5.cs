/*
 * Routes work on raw variant storage blocks using two indices, and wraps a set of native
 * conversion and write routines in one-line forwarders. The destroy and visit dispatchers switch
 * on logical_which to pick an alternative. They then use the sign of internal_which to choose
 * between the direct type (zero or above) and its Variant* counterpart (negative). Each switch
 * here handles only alternatives 0 and 1; any other logical_which goes to ThrowUnreachable or
 * ThrowUnreachableBool, and both of those call AbortProcess. The VisitBoolDefault* and CopyInto*
 * entry points build default tag and flag values and pass null for the trailing pointers, so
 * callers supply only the indices, the visitor and the storage.
 */
using System;
using System.Runtime.InteropServices;

partial class Module1
{
	/// <summary>
	/// Passes target and source to AssignCavCore in the same order. AssignCaw, AssignCaz and
	/// AssignCbg do the same for their own handle types, so a change to argument order has to be
	/// mirrored in all four.
	/// </summary>
	internal static unsafe void AssignCav(SelsaRen.EngineCore.CavHandle* target, SelsaRen.EngineCore.CavHandle* source)
	{
		AssignCavCore(target, source);
	}

	internal static unsafe void AssignCaw(SelsaRen.EngineCore.CawHandle* target, SelsaRen.EngineCore.CawHandle* source)
	{
		AssignCawCore(target, source);
	}

	internal static unsafe void AssignCaz(SelsaRen.EngineCore.CazHandle* target, SelsaRen.EngineCore.CazHandle* source)
	{
		AssignCazCore(target, source);
	}

	internal static unsafe void AssignCbg(SelsaRen.EngineCore.CbgHandle* target, SelsaRen.EngineCore.CbgHandle* source)
	{
		AssignCbgCore(target, source);
	}

	/// <summary>
	/// Entry point for a VisitorCeo over VariantBvd storage. It builds default-valued flag and tag
	/// structs and passes null for babTag and endVisitor, so its result is exactly what
	/// VisitBoolDispatch returns for the same two indices.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitBoolDefault(int internal_which, int logical_which, boost.detail.variant.VisitorCeo* visitor, void* storage)
	{
		boost.VariantBvd.has_fallback_type_ fallbackFlag = default(boost.VariantBvd.has_fallback_type_);
		boost.mpl.DefaultTag defaultTag = default(boost.mpl.DefaultTag);
		return VisitBoolDispatch(internal_which, logical_which, visitor, storage, defaultTag, fallbackFlag, null, null);
	}

	/// <summary>
	/// Releases whatever storage holds for alternative logical_which. For example, logical_which 0
	/// with internal_which 2 runs DestroyXmlData, while logical_which 0 with internal_which -1 runs
	/// DestroyVariantByp. Callers must pass a logical_which of 0 or 1; anything else ends in
	/// ThrowUnreachable.
	/// </summary>
	internal static unsafe void DestroyVariantStorage(int internal_which, int logical_which, boost.detail.variant.destroyer* visitor, void* storage, boost.mpl.DefaultTag defaultTag, boost.VariantBvd.has_fallback_type_ no_backup_flag, boost.mpl.BabTag* babTag, boost.detail.variant.VisitorBxe* endVisitor)
	{
		switch (logical_which)
		{
			case 0:
				// A zero or positive internal_which means storage holds the XmlData itself, and a
				// negative one means it holds a VariantByp. Casting storage to the other type
				// would run the wrong cleanup on the bytes.
				if (internal_which >= 0)
				{
					DestroyXmlData((SelsaRen.EngineCore.XmlData*)storage);
				}
				else
				{
					DestroyVariantByp((boost.detail.variant.VariantByp*)storage);
				}
				break;
			case 1:
				// Uses the same sign rule as alternative 0, with textptr on the non-negative side
				// and VariantBoq on the negative side.
				if (internal_which >= 0)
				{
					DestroyTextPtr((SelsaRen.EngineCore.textptr*)storage);
				}
				else
				{
					DestroyVariantBoq((boost.detail.variant.VariantBoq*)storage);
				}
				break;
			// Indices 2 to 19 and every value outside the switch have no alternative in this
			// storage, so they all reach ThrowUnreachable instead of a destroyer.
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
			case 16:
			case 17:
			case 18:
			case 19:
			default:
				ThrowUnreachable();
				break;
		}
	}

	/// <summary>
	/// Same shape as VisitBoolDefault, but for VisitorCen over VariantBve storage, and it returns
	/// whatever VisitBoolDispatchCen decides.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitBoolDefaultCen(int internal_which, int logical_which, boost.detail.variant.VisitorCen* visitor, void* storage)
	{
		boost.VariantBve.has_fallback_type_ fallbackFlag = default(boost.VariantBve.has_fallback_type_);
		boost.mpl.DefaultTag defaultTag = default(boost.mpl.DefaultTag);
		return VisitBoolDispatchCen(internal_which, logical_which, visitor, storage, defaultTag, fallbackFlag, null, null);
	}

	/// <summary>
	/// Same shape again for VisitorCem over VariantBvf storage, forwarding to VisitBoolDispatchCem.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitBoolDefaultCem(int internal_which, int logical_which, boost.detail.variant.VisitorCem* visitor, void* storage)
	{
		boost.VariantBvf.has_fallback_type_ fallbackFlag = default(boost.VariantBvf.has_fallback_type_);
		boost.mpl.DefaultTag defaultTag = default(boost.mpl.DefaultTag);
		return VisitBoolDispatchCem(internal_which, logical_which, visitor, storage, defaultTag, fallbackFlag, null, null);
	}

	/// <summary>
	/// Same shape for VisitorCel over VariantFh storage. Its dispatcher, VisitBoolDispatchCel,
	/// treats alternative 0 as BinaryData rather than XmlData.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitBoolDefaultCel(int internal_which, int logical_which, boost.detail.variant.VisitorCel* visitor, void* storage)
	{
		boost.VariantFh.has_fallback_type_ fallbackFlag = default(boost.VariantFh.has_fallback_type_);
		boost.mpl.DefaultTag defaultTag = default(boost.mpl.DefaultTag);
		return VisitBoolDispatchCel(internal_which, logical_which, visitor, storage, defaultTag, fallbackFlag, null, null);
	}

	/// <summary>
	/// Destroy dispatcher for VariantFh storage. Alternative 0 is released as a raw handle rather
	/// than by a typed destroyer, and alternative 1 follows the same textptr/VariantBoq rule as
	/// DestroyVariantStorage.
	/// </summary>
	internal static unsafe void DestroyVariantStorageFallback(int internal_which, int logical_which, boost.detail.variant.destroyer* visitor, void* storage, boost.mpl.DefaultTag defaultTag, boost.VariantFh.has_fallback_type_ no_backup_flag, boost.mpl.BabTag* babTag, boost.detail.variant.VisitorBoo* endVisitor)
	{
		switch (logical_which)
		{
			case 0:
				if (internal_which >= 0)
				{
					// Reads the first eight bytes of storage as the handle.
					ulong handle = (ulong)(*(long*)storage);
					// A zero handle means nothing is held, so the break skips ReleaseNative. Any
					// non-zero value, such as 0x2000, is handed to ReleaseNative as a pointer.
					if (handle == 0UL) break;
					ReleaseNative((void*)handle);
				}
				else
				{
					// A negative internal_which means the block holds a VariantBop, which has its
					// own destroyer.
					DestroyVariantBop((boost.detail.variant.VariantBop*)storage);
				}
				break;
			case 1:
				if (internal_which >= 0)
				{
					DestroyTextPtr((SelsaRen.EngineCore.textptr*)storage);
				}
				else
				{
					DestroyVariantBoq((boost.detail.variant.VariantBoq*)storage);
				}
				break;
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
			case 16:
			case 17:
			case 18:
			case 19:
			default:
				ThrowUnreachable();
				break;
		}
	}

	/// <summary>
	/// Returns its argument unchanged, and the three PassThrough methods below do the same. They
	/// add no checks, so a null stays null.
	/// </summary>
	internal static unsafe SelsaRen.EngineCore.Column** PassThroughColumn(SelsaRen.EngineCore.Column** _Arg)
	{
		return _Arg;
	}

	internal static unsafe boost.VariantBvd* PassThroughBvd(boost.VariantBvd* o)
	{
		return o;
	}

	internal static unsafe boost.VariantBve* PassThroughBve(boost.VariantBve* o)
	{
		return o;
	}

	internal static unsafe boost.VariantBvf* PassThroughBvf(boost.VariantBvf* o)
	{
		return o;
	}

	/// <summary>
	/// Boolean visit dispatcher for VariantBvd storage. It sends alternative 0 to VisitXmlCeo and
	/// alternative 1 to VisitTextCeo, and passes internal_which along so those callees can apply
	/// the sign rule themselves.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitBoolDispatch(int internal_which, int logical_which, boost.detail.variant.VisitorCeo* visitor, void* storage, boost.mpl.DefaultTag defaultTag, boost.VariantBvd.has_fallback_type_ no_backup_flag, boost.mpl.BabTag* babTag, boost.detail.variant.VisitorBxe* endVisitor)
	{
		switch (logical_which)
		{
			case 0:
				// A fresh default tag is built for each call, and null is passed as the typed
				// pointer, so VisitXmlCeo receives only the indices, the visitor and the storage.
				boost.mpl.DefaultTag xmlTag = default(boost.mpl.DefaultTag);
				return VisitXmlCeo(internal_which, visitor, storage, null, xmlTag);
			case 1:
				boost.mpl.DefaultTag textTag = default(boost.mpl.DefaultTag);
				return VisitTextCeo(internal_which, visitor, storage, null, textTag);
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
			case 16:
			case 17:
			case 18:
			case 19:
			default:
				// Any index other than 0 or 1 goes to ThrowUnreachableBool, which calls
				// AbortProcess.
				ThrowUnreachableBool();
				break;
		}

		// Reached only if ThrowUnreachableBool returns; false is then the result.
		return false;
	}

	/// <summary>
	/// Per-type form of alternative 0 in DestroyVariantStorage. Non-negative internal_which
	/// releases XmlData and negative releases VariantByp, so both paths must stay in step with that
	/// switch.
	/// </summary>
	internal static unsafe void DestroyXmlOrBytes(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, SelsaRen.EngineCore.XmlData* t, boost.VariantBvd.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		if (internal_which >= 0)
		{
			DestroyXmlData((SelsaRen.EngineCore.XmlData*)storage);
		}
		else
		{
			DestroyVariantByp((boost.detail.variant.VariantByp*)storage);
		}
	}

	/// <summary>
	/// Per-type form of alternative 1, using the textptr/VariantBoq split on the sign of
	/// internal_which.
	/// </summary>
	internal static unsafe void DestroyTextOrBytes(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, SelsaRen.EngineCore.textptr* t, boost.VariantBvd.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		if (internal_which >= 0)
		{
			DestroyTextPtr((SelsaRen.EngineCore.textptr*)storage);
		}
		else
		{
			DestroyVariantBoq((boost.detail.variant.VariantBoq*)storage);
		}
	}

	/// <summary>
	/// Slot reached when dispatch runs past the known alternatives, so it goes straight to
	/// ThrowUnreachable. The Wide variant below does the same for the eight-argument form.
	/// </summary>
	internal static unsafe void DestroyUnreachableBvd(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.VariantBvd.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		ThrowUnreachable();
	}

	internal static unsafe void DestroyUnreachableBvdWide(int internal_which, int logical_which, boost.detail.variant.destroyer* visitor, void* storage, boost.mpl.EaTag eaTag, boost.VariantBvd.has_fallback_type_ fallbackFlag, boost.mpl.BclTag* bclTag, boost.detail.variant.VisitorBbd* endVisitor)
	{
		ThrowUnreachable();
	}

	/// <summary>
	/// For VariantBve, alternative 1 is destroyed as textptr whatever the sign of internal_which.
	/// There is no VariantBoq branch here, unlike DestroyTextOrBytes.
	/// </summary>
	internal static unsafe void DestroyTextPtrOnly(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, SelsaRen.EngineCore.textptr* t, boost.VariantBve.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		DestroyTextPtr((SelsaRen.EngineCore.textptr*)storage);
	}

	/// <summary>
	/// End-of-list slot for VariantBve; it calls ThrowUnreachable, as does the Wide form below it.
	/// </summary>
	internal static unsafe void DestroyUnreachableBve(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.VariantBve.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		ThrowUnreachable();
	}

	internal static unsafe void DestroyUnreachableBveWide(int internal_which, int logical_which, boost.detail.variant.destroyer* visitor, void* storage, boost.mpl.EaTag eaTag, boost.VariantBve.has_fallback_type_ fallbackFlag, boost.mpl.BclTag* bclTag, boost.detail.variant.VisitorBbd* endVisitor)
	{
		ThrowUnreachable();
	}

	/// <summary>
	/// Same as DestroyTextPtrOnly but typed for VariantBvf storage, with no sign test.
	/// </summary>
	internal static unsafe void DestroyTextPtrOnlyBvf(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, SelsaRen.EngineCore.textptr* t, boost.VariantBvf.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		DestroyTextPtr((SelsaRen.EngineCore.textptr*)storage);
	}

	/// <summary>
	/// End-of-list slots for VariantBvf; both forms call ThrowUnreachable.
	/// </summary>
	internal static unsafe void DestroyUnreachableBvf(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.VariantBvf.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		ThrowUnreachable();
	}

	internal static unsafe void DestroyUnreachableBvfWide(int internal_which, int logical_which, boost.detail.variant.destroyer* visitor, void* storage, boost.mpl.EaTag eaTag, boost.VariantBvf.has_fallback_type_ fallbackFlag, boost.mpl.BclTag* bclTag, boost.detail.variant.VisitorBbd* endVisitor)
	{
		ThrowUnreachable();
	}

	/// <summary>
	/// Boolean visit dispatcher for VariantFh storage. It sends alternative 0 to VisitBinaryCel and
	/// alternative 1 to VisitTextCel, and gives each callee a default tag and a null typed pointer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitBoolDispatchCel(int internal_which, int logical_which, boost.detail.variant.VisitorCel* visitor, void* storage, boost.mpl.DefaultTag defaultTag, boost.VariantFh.has_fallback_type_ no_backup_flag, boost.mpl.BabTag* babTag, boost.detail.variant.VisitorBoo* endVisitor)
	{
		switch (logical_which)
		{
			case 0:
				boost.mpl.DefaultTag binaryTag = default(boost.mpl.DefaultTag);
				return VisitBinaryCel(internal_which, visitor, storage, null, binaryTag);
			case 1:
				boost.mpl.DefaultTag textTag = default(boost.mpl.DefaultTag);
				return VisitTextCel(internal_which, visitor, storage, null, textTag);
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
			case 16:
			case 17:
			case 18:
			case 19:
			default:
				// Indices outside 0 and 1 reach ThrowUnreachableBool. The false after the switch
				// is returned only if that call comes back.
				ThrowUnreachableBool();
				break;
		}

		return false;
	}

	/// <summary>
	/// Per-type destroyer for VariantFh alternative 0. For non-negative internal_which, the first
	/// eight bytes of storage are a handle that is released only when non-zero; negative
	/// internal_which means a VariantBop.
	/// </summary>
	internal static unsafe void DestroyBinaryData(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, SelsaRen.Common.BinaryData* t, boost.VariantFh.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		if (internal_which >= 0)
		{
			ulong handle = (ulong)(*(long*)storage);
			// A zero handle ends the call early, so ReleaseNative never sees a null pointer from
			// this path.
			if (handle == 0UL) return;
			ReleaseNative((void*)handle);
		}
		else
		{
			DestroyVariantBop((boost.detail.variant.VariantBop*)storage);
		}
	}

	/// <summary>
	/// Per-type destroyer for VariantFh alternative 1, using the same sign rule as the case 1
	/// branch of DestroyVariantStorageFallback.
	/// </summary>
	internal static unsafe void DestroyTextFallback(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, SelsaRen.EngineCore.textptr* t, boost.VariantFh.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		if (internal_which >= 0)
		{
			DestroyTextPtr((SelsaRen.EngineCore.textptr*)storage);
		}
		else
		{
			DestroyVariantBoq((boost.detail.variant.VariantBoq*)storage);
		}
	}

	/// <summary>
	/// End-of-list slots for VariantFh; both forms call ThrowUnreachable.
	/// </summary>
	internal static unsafe void DestroyUnreachableFh(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.VariantFh.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		ThrowUnreachable();
	}

	internal static unsafe void DestroyUnreachableFhWide(int internal_which, int logical_which, boost.detail.variant.destroyer* visitor, void* storage, boost.mpl.EaTag eaTag, boost.VariantFh.has_fallback_type_ fallbackFlag, boost.mpl.BclTag* bclTag, boost.detail.variant.VisitorBbd* endVisitor)
	{
		ThrowUnreachable();
	}

	/// <summary>
	/// Forwards to the matching Core routine and returns its result. The MarshalAs attribute makes
	/// the bool cross to native code as a single byte. The TryConvert* methods below all share this
	/// shape and differ only in argument type.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryConvertUniqueIdentifier(SelsaRen.EngineCore.UniqueIdentifier* arg, NativeInterop.NativeLogMessage* result)
	{
		return (TryConvertUniqueIdentifierCore(arg, result));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryConvertClrSqlType(SelsaRen.EngineCore.ClrSqlType* arg, NativeInterop.NativeLogMessage* result)
	{
		return (TryConvertClrSqlTypeCore(arg, result));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryConvertByte(byte* arg, NativeInterop.NativeLogMessage* result)
	{
		return (TryConvertByteCore(arg, result));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryConvertTime(SelsaRen.EngineCore.Time* arg, NativeInterop.NativeLogMessage* result)
	{
		return (TryConvertTimeCore(arg, result));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryConvertSmallDateTime(SelsaRen.EngineCore.SmallDateTime* arg, NativeInterop.NativeLogMessage* result)
	{
		return (TryConvertSmallDateTimeCore(arg, result));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryConvertDecimal(SelsaRen.EngineCore.Decimal* arg, NativeInterop.NativeLogMessage* result)
	{
		return (TryConvertDecimalCore(arg, result));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryConvertDateTimeOffset(SelsaRen.EngineCore.DateTimeOffset* arg, NativeInterop.NativeLogMessage* result)
	{
		return (TryConvertDateTimeOffsetCore(arg, result));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryConvertDateTime2(SelsaRen.EngineCore.DateTime2* arg, NativeInterop.NativeLogMessage* result)
	{
		return (TryConvertDateTime2Core(arg, result));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryConvertDate(SelsaRen.EngineCore.Date* arg, NativeInterop.NativeLogMessage* result)
	{
		return (TryConvertDateCore(arg, result));
	}

	/// <summary>
	/// The argument is a pointer to a managed bool, which is passed through unchanged to
	/// TryConvertBoolCore.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryConvertBool(bool* arg, NativeInterop.NativeLogMessage* result)
	{
		return (TryConvertBoolCore(arg, result));
	}

	/// <summary>
	/// Reinterprets the byte as sbyte before writing. In the default unchecked context the bit
	/// pattern is kept, so 200 becomes -56 and 65 stays 65.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryWriteChar(boost.detail.CharWriter* writer, byte ch)
	{
		return (WriteCharCore(writer, (sbyte)ch));
	}

	/// <summary>
	/// The sbyte overload passes the character straight to WriteCharCore, so both overloads end in
	/// the same routine.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryWriteChar(boost.detail.CharWriter* writer, sbyte ch)
	{
		return (WriteCharCore(writer, ch));
	}

	/// <summary>
	/// Unlike VisitBoolDispatch, this passes the caller's typed pointer t on to VisitXmlCeo instead
	/// of null.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitXmlDispatch(int internal_which, boost.detail.variant.VisitorCeo* visitor, void* storage, SelsaRen.EngineCore.XmlData* t, boost.VariantBvd.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		boost.mpl.DefaultTag defaultTag = default(boost.mpl.DefaultTag);
		return VisitXmlCeo(internal_which, visitor, storage, t, defaultTag);
	}

	/// <summary>
	/// Text counterpart of VisitXmlDispatch; it also forwards t unchanged.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitTextDispatch(int internal_which, boost.detail.variant.VisitorCeo* visitor, void* storage, SelsaRen.EngineCore.textptr* t, boost.VariantBvd.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		boost.mpl.DefaultTag defaultTag = default(boost.mpl.DefaultTag);
		return VisitTextCeo(internal_which, visitor, storage, t, defaultTag);
	}

	/// <summary>
	/// End-of-list slot for VisitorCeo. It calls ThrowUnreachableBool and returns false only if
	/// that returns.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitBoolUnreachable(int internal_which, boost.detail.variant.VisitorCeo* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.VariantBvd.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		ThrowUnreachableBool();
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitBoolUnreachableWide(int internal_which, int logical_which, boost.detail.variant.VisitorCeo* visitor, void* storage, boost.mpl.EaTag eaTag, boost.VariantBvd.has_fallback_type_ fallbackFlag, boost.mpl.BclTag* bclTag, boost.detail.variant.VisitorBbd* endVisitor)
	{
		ThrowUnreachableBool();
		return false;
	}

	/// <summary>
	/// Same XmlData/VariantByp split on the sign of internal_which as DestroyXmlOrBytes, but
	/// selected by a DefaultTag parameter instead of a fallback flag.
	/// </summary>
	internal static unsafe void DestroyXmlOwned(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, SelsaRen.EngineCore.XmlData* typeTag, boost.mpl.DefaultTag defaultTag)
	{
		if (internal_which >= 0)
		{
			DestroyXmlData((SelsaRen.EngineCore.XmlData*)storage);
		}
		else
		{
			DestroyVariantByp((boost.detail.variant.VariantByp*)storage);
		}
	}

	/// <summary>
	/// Same textptr/VariantBoq split, selected by a DefaultTag parameter.
	/// </summary>
	internal static unsafe void DestroyTextOwned(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, SelsaRen.EngineCore.textptr* typeTag, boost.mpl.DefaultTag defaultTag)
	{
		if (internal_which >= 0)
		{
			DestroyTextPtr((SelsaRen.EngineCore.textptr*)storage);
		}
		else
		{
			DestroyVariantBoq((boost.detail.variant.VariantBoq*)storage);
		}
	}

	/// <summary>
	/// Shared end point for impossible destroy indices; everything is delegated to AbortProcess.
	/// </summary>
	internal static void ThrowUnreachable()
	{
		AbortProcess();
	}

	/// <summary>
	/// End-of-list slots for VisitorCen; both forms call ThrowUnreachableBool.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitBoolUnreachableCen(int internal_which, boost.detail.variant.VisitorCen* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.VariantBve.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		ThrowUnreachableBool();
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitBoolUnreachableCenWide(int internal_which, int logical_which, boost.detail.variant.VisitorCen* visitor, void* storage, boost.mpl.EaTag eaTag, boost.VariantBve.has_fallback_type_ fallbackFlag, boost.mpl.BclTag* bclTag, boost.detail.variant.VisitorBbd* endVisitor)
	{
		ThrowUnreachableBool();
		return false;
	}

	/// <summary>
	/// The EaTag form destroys storage as textptr with no sign test.
	/// </summary>
	internal static unsafe void DestroyTextOwnedEa(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, SelsaRen.EngineCore.textptr* typeTag, boost.mpl.EaTag eaTag)
	{
		DestroyTextPtr((SelsaRen.EngineCore.textptr*)storage);
	}

	/// <summary>
	/// End-of-list slots for VisitorCem; both forms call ThrowUnreachableBool.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitBoolUnreachableCem(int internal_which, boost.detail.variant.VisitorCem* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.VariantBvf.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		ThrowUnreachableBool();
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitBoolUnreachableCemWide(int internal_which, int logical_which, boost.detail.variant.VisitorCem* visitor, void* storage, boost.mpl.EaTag eaTag, boost.VariantBvf.has_fallback_type_ fallbackFlag, boost.mpl.BclTag* bclTag, boost.detail.variant.VisitorBbd* endVisitor)
	{
		ThrowUnreachableBool();
		return false;
	}

	/// <summary>
	/// Passes the caller's BinaryData pointer t on to VisitBinaryCel with a fresh default tag.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitBinaryDispatch(int internal_which, boost.detail.variant.VisitorCel* visitor, void* storage, SelsaRen.Common.BinaryData* t, boost.VariantFh.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		boost.mpl.DefaultTag defaultTag = default(boost.mpl.DefaultTag);
		return VisitBinaryCel(internal_which, visitor, storage, t, defaultTag);
	}

	/// <summary>
	/// Passes the caller's textptr pointer t on to VisitTextCel.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitTextBoolDispatch(int internal_which, boost.detail.variant.VisitorCel* visitor, void* storage, SelsaRen.EngineCore.textptr* t, boost.VariantFh.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		boost.mpl.DefaultTag defaultTag = default(boost.mpl.DefaultTag);
		return VisitTextCel(internal_which, visitor, storage, t, defaultTag);
	}

	/// <summary>
	/// End-of-list slots for VisitorCel; both forms call ThrowUnreachableBool.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitBoolUnreachableCel(int internal_which, boost.detail.variant.VisitorCel* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.VariantFh.has_fallback_type_ fallbackFlag, int unusedIndex)
	{
		ThrowUnreachableBool();
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VisitBoolUnreachableCelWide(int internal_which, int logical_which, boost.detail.variant.VisitorCel* visitor, void* storage, boost.mpl.EaTag eaTag, boost.VariantFh.has_fallback_type_ fallbackFlag, boost.mpl.BclTag* bclTag, boost.detail.variant.VisitorBbd* endVisitor)
	{
		ThrowUnreachableBool();
		return false;
	}

	/// <summary>
	/// DefaultTag form of DestroyBinaryData: a non-zero handle in the first eight bytes is
	/// released, a zero handle is left alone, and negative internal_which means a VariantBop.
	/// </summary>
	internal static unsafe void DestroyBinaryOwned(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, SelsaRen.Common.BinaryData* typeTag, boost.mpl.DefaultTag defaultTag)
	{
		if (internal_which >= 0)
		{
			ulong handle = (ulong)(*(long*)storage);
			if (handle == 0UL) return;
			ReleaseNative((void*)handle);
		}
		else
		{
			DestroyVariantBop((boost.detail.variant.VariantBop*)storage);
		}
	}

	/// <summary>
	/// Forwarder for textptr; the Core result crosses to native code as one byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryConvertTextPtr(SelsaRen.EngineCore.textptr* arg, NativeInterop.NativeLogMessage* result)
	{
		return (TryConvertTextPtrCore(arg, result));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryConvertXmlData(SelsaRen.EngineCore.XmlData* arg, NativeInterop.NativeLogMessage* result)
	{
		return (TryConvertXmlDataCore(arg, result));
	}

	/// <summary>
	/// Builds default flag and tag values and passes null for the last two pointers, so the copy is
	/// decided entirely by CopyIntoDispatchBvd. The Bve, Bvf and Fh entry points below follow the
	/// same pattern.
	/// </summary>
	internal static unsafe void CopyIntoBvd(int internal_which, int logical_which, boost.detail.variant.copy_into* visitor, void* storage)
	{
		boost.VariantBvd.has_fallback_type_ fallbackFlag = default(boost.VariantBvd.has_fallback_type_);
		boost.mpl.DefaultTag defaultTag = default(boost.mpl.DefaultTag);
		CopyIntoDispatchBvd(internal_which, logical_which, visitor, storage, defaultTag, fallbackFlag, null, null);
	}

	internal static unsafe void CopyIntoBve(int internal_which, int logical_which, boost.detail.variant.copy_into* visitor, void* storage)
	{
		boost.VariantBve.has_fallback_type_ fallbackFlag = default(boost.VariantBve.has_fallback_type_);
		boost.mpl.DefaultTag defaultTag = default(boost.mpl.DefaultTag);
		CopyIntoDispatchBve(internal_which, logical_which, visitor, storage, defaultTag, fallbackFlag, null, null);
	}

	internal static unsafe void CopyIntoBvf(int internal_which, int logical_which, boost.detail.variant.copy_into* visitor, void* storage)
	{
		boost.VariantBvf.has_fallback_type_ fallbackFlag = default(boost.VariantBvf.has_fallback_type_);
		boost.mpl.DefaultTag defaultTag = default(boost.mpl.DefaultTag);
		CopyIntoDispatchBvf(internal_which, logical_which, visitor, storage, defaultTag, fallbackFlag, null, null);
	}

	internal static unsafe void CopyIntoFh(int internal_which, int logical_which, boost.detail.variant.copy_into* visitor, void* storage)
	{
		boost.VariantFh.has_fallback_type_ fallbackFlag = default(boost.VariantFh.has_fallback_type_);
		boost.mpl.DefaultTag defaultTag = default(boost.mpl.DefaultTag);
		CopyIntoDispatchFh(internal_which, logical_which, visitor, storage, defaultTag, fallbackFlag, null, null);
	}

	/// <summary>
	/// Forwards writer and input unchanged to the Core writer and returns its success flag as one
	/// byte. The other TryWrite* methods share this shape for their own value types.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryWriteDate(boost.detail.BinaryWriter* writer, SelsaRen.EngineCore.Date* input)
	{
		return (TryWriteDateCore(writer, input));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryWriteDateTime2(boost.detail.BinaryWriter* writer, SelsaRen.EngineCore.DateTime2* input)
	{
		return (TryWriteDateTime2Core(writer, input));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryWriteDateTimeOffset(boost.detail.BinaryWriter* writer, SelsaRen.EngineCore.DateTimeOffset* input)
	{
		return (TryWriteDateTimeOffsetCore(writer, input));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryWriteDecimal(boost.detail.BinaryWriter* writer, SelsaRen.EngineCore.Decimal* input)
	{
		return (TryWriteDecimalCore(writer, input));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryWriteSmallDateTime(boost.detail.BinaryWriter* writer, SelsaRen.EngineCore.SmallDateTime* input)
	{
		return (TryWriteSmallDateTimeCore(writer, input));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryWriteTime(boost.detail.BinaryWriter* writer, SelsaRen.EngineCore.Time* input)
	{
		return (TryWriteTimeCore(writer, input));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryWriteClrSqlType(boost.detail.BinaryWriter* writer, SelsaRen.EngineCore.ClrSqlType* input)
	{
		return (TryWriteClrSqlTypeCore(writer, input));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryWriteUniqueIdentifier(boost.detail.BinaryWriter* writer, SelsaRen.EngineCore.UniqueIdentifier* input)
	{
		return (TryWriteUniqueIdentifierCore(writer, input));
	}

	/// <summary>
	/// Stores the visitor's address as a 64-bit value in the first eight bytes of pointer, then
	/// returns the same pointer so the call can be chained. The three methods below do the same for
	/// their own types.
	/// </summary>
	internal static unsafe boost.detail.variant.VisitorPointerCjh* SetVisitorPointerCje(boost.detail.variant.VisitorPointerCjh* pointer, boost.detail.variant.VisitorCje* visitor)
	{
		*(long*)pointer = (long)visitor;
		return pointer;
	}

	internal static unsafe boost.detail.variant.VisitorPointerCji* SetVisitorPointerCjd(boost.detail.variant.VisitorPointerCji* pointer, boost.detail.variant.VisitorCjd* visitor)
	{
		*(long*)pointer = (long)visitor;
		return pointer;
	}

	internal static unsafe boost.detail.variant.VisitorPointerCjj* SetVisitorPointerCjc(boost.detail.variant.VisitorPointerCjj* pointer, boost.detail.variant.VisitorCjc* visitor)
	{
		*(long*)pointer = (long)visitor;
		return pointer;
	}

	internal static unsafe boost.detail.variant.VisitorPointerCjk* SetVisitorPointerCjb(boost.detail.variant.VisitorPointerCjk* pointer, boost.detail.variant.VisitorCjb* visitor)
	{
		*(long*)pointer = (long)visitor;
		return pointer;
	}

	/// <summary>
	/// Bool-returning counterpart of ThrowUnreachable, so visit dispatchers can use it where a
	/// value is expected. The false is returned only if AbortProcess comes back.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ThrowUnreachableBool()
	{
		AbortProcess();
		return false;
	}

	/// <summary>
	/// Reinterprets storage as XmlData without any check. The other As* methods do the same for
	/// their own types, so the caller must already know which alternative is held.
	/// </summary>
	internal static unsafe SelsaRen.EngineCore.XmlData* AsXmlData(void* storage)
	{
		return (SelsaRen.EngineCore.XmlData*)storage;
	}

	/// <summary>
	/// Typed entry to DestroyXmlData. The destroyer and int arguments are not consulted.
	/// </summary>
	internal static unsafe void DestroyXmlDataOperand(boost.detail.variant.destroyer* destroyer, SelsaRen.EngineCore.XmlData* operand, int unused)
	{
		DestroyXmlData(operand);
	}

	internal static unsafe boost.detail.variant.VariantByp* AsVariantByp(void* storage)
	{
		return (boost.detail.variant.VariantByp*)storage;
	}

	/// <summary>
	/// Typed entry to DestroyVariantByp.
	/// </summary>
	internal static unsafe void DestroyVariantBypOperand(boost.detail.variant.destroyer* destroyer, boost.detail.variant.VariantByp* operand, int unused)
	{
		DestroyVariantByp(operand);
	}

	internal static unsafe SelsaRen.EngineCore.textptr* AsTextPtr(void* storage)
	{
		return (SelsaRen.EngineCore.textptr*)storage;
	}

	/// <summary>
	/// Typed entry to DestroyTextPtr.
	/// </summary>
	internal static unsafe void DestroyTextPtrOperand(boost.detail.variant.destroyer* destroyer, SelsaRen.EngineCore.textptr* operand, int unused)
	{
		DestroyTextPtr(operand);
	}

	internal static unsafe boost.detail.variant.VariantBoq* AsVariantBoq(void* storage)
	{
		return (boost.detail.variant.VariantBoq*)storage;
	}

	/// <summary>
	/// Typed entry to DestroyVariantBoq.
	/// </summary>
	internal static unsafe void DestroyVariantBoqOperand(boost.detail.variant.destroyer* destroyer, boost.detail.variant.VariantBoq* operand, int unused)
	{
		DestroyVariantBoq(operand);
	}

	internal static unsafe NativeInterop.StdEf* AsStdEf(void* storage)
	{
		return (NativeInterop.StdEf*)storage;
	}

	/// <summary>
	/// Despite its name, this casts storage to NativeLogMessage.
	/// </summary>
	internal static unsafe NativeInterop.NativeLogMessage* AsStdEg(void* storage)
	{
		return (NativeInterop.NativeLogMessage*)storage;
	}

	internal static unsafe SelsaRen.Common.BinaryData* AsBinaryData(void* storage)
	{
		return (SelsaRen.Common.BinaryData*)storage;
	}

	/// <summary>
	/// Reads the first eight bytes of the BinaryData as a handle and releases it only when
	/// non-zero. There is no internal_which here, so the caller must already know that the block
	/// holds BinaryData and not a VariantBop.
	/// </summary>
	internal static unsafe void DestroyBinaryDataOperand(boost.detail.variant.destroyer* destroyer, SelsaRen.Common.BinaryData* operand, int unused)
	{
		ulong handle = (ulong)(*(long*)operand);
		if (handle != 0UL)
			ReleaseNative((void*)handle);
	}

	internal static unsafe boost.detail.variant.VariantBop* AsVariantBop(void* storage)
	{
		return (boost.detail.variant.VariantBop*)storage;
	}

	/// <summary>
	/// Typed entry to DestroyVariantBop.
	/// </summary>
	internal static unsafe void DestroyVariantBopOperand(boost.detail.variant.destroyer* destroyer, boost.detail.variant.VariantBop* operand, int unused)
	{
		DestroyVariantBop(operand);
	}
}
