/*
 * Declares managed views of COM interfaces for creating actions, describing daily and monthly
 * triggers, reading and running registered tasks, and setting registration fields. No member has a
 * managed body; each is marked for the runtime to forward to the COM object, which is reached
 * through the interface Guid. Strings cross as BSTR and object references as interface pointers.
 * Each member carries the dispatch identifier the COM side assigns to it. TypeIdentifier lets
 * these declarations count as the same type as any other declaration with the same Guid.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Reflection;

namespace TaskScheduler
{
    /// <summary>
    /// Create returns a new action as an IAction. The Guid must stay as it is, because the runtime
    /// uses it to obtain this interface from the COM object.
    /// </summary>
    [ComImport, DefaultMember("Item"), Guid("02820E19-7B98-4ED2-B2E8-FDCCCEFF619B"), CompilerGenerated, TypeIdentifier]
    public interface IActionCollection : IEnumerable
    {
        /// <summary>
        /// Type crosses as the enum's integer value, and the result arrives as an interface pointer
        /// wrapped in a runtime callable wrapper.
        /// </summary>
        [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(3)]
        IAction Create([In] _TASK_ACTION_TYPE Type);

		/// <summary>
		/// Takes no arguments and returns nothing to managed code; a failing HRESULT from the COM
		/// side surfaces as a COMException.
		/// </summary>
		[MethodImpl(MethodCodeType = MethodCodeType.Runtime)]
		[DispId(5)]
		void Clear();
    }

    /// <summary>
    /// Extends ITrigger with DaysInterval. It repeats Id, Repetition, StartBoundary and EndBoundary
    /// under the same DispIds that the two monthly triggers below use, so all three expose those
    /// four members under matching identifiers.
    /// </summary>
    [ComImport, CompilerGenerated, Guid("126C5CD8-B288-41D5-8DBF-E491446ADC5C"), TypeIdentifier]
    public interface IDailyTrigger : ITrigger
    {
        /// <summary>
        /// The getter turns the returned BSTR into a managed string, and the setter passes the
        /// managed string in as a BSTR.
        /// </summary>
        [DispId(2)]
        string Id { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(2)] [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }

        /// <summary>
        /// Repetition crosses as an interface pointer in both directions, and the getter returns a
        /// runtime callable wrapper over the COM object.
        /// </summary>
        [DispId(3)]
        IRepetitionPattern Repetition { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(3)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(3)] [param: In, MarshalAs(UnmanagedType.Interface)]
            set; }

        /// <summary>
        /// StartBoundary and EndBoundary are plain strings here; any format rule is enforced by the
        /// COM object, not by this declaration.
        /// </summary>
        [DispId(5)]
        string StartBoundary { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(5)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(5)] [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }

        [DispId(6)]
        string EndBoundary { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(6)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(6)] [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }

        /// <summary>
        /// DaysInterval is a 16-bit short, so a value above 32767 cannot be expressed from managed
        /// code.
        /// </summary>
        [DispId(25)]
        short DaysInterval { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(25)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(25)] [param: In]
            set; }
    }

    /// <summary>
    /// Adds Path and Arguments to IAction. Casting an IAction from IActionCollection.Create to this
    /// interface makes the runtime query the COM object for this Guid, and the cast throws
    /// InvalidCastException if the object does not support it.
    /// </summary>
    [ComImport, CompilerGenerated, Guid("4C3D624D-FD6B-49A3-B9B7-09CB3CD3F047"), TypeIdentifier]
    public interface IExecAction : IAction
    {
        [DispId(10)]
        string Path { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(10)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(10)] [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }


        /// <summary>
        /// Arguments is a single string rather than an array, so several arguments travel together
        /// in one value.
        /// </summary>
        [DispId(11)]
        string Arguments { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(11)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(11)] [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }
    }

    /// <summary>
    /// Its schedule fields are DaysOfWeek, WeeksOfMonth and MonthsOfYear, each a 16-bit short, plus
    /// the RunOnLastWeekOfMonth flag.
    /// </summary>
    [ComImport, Guid("77D025A3-90FA-43AA-B52E-CDA5499B946A"), CompilerGenerated, TypeIdentifier]
    public interface IMonthlyDOWTrigger : ITrigger
    {
        [DispId(2)]
        string Id { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(2)] [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }

        [DispId(3)]
        IRepetitionPattern Repetition { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(3)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(3)] [param: In, MarshalAs(UnmanagedType.Interface)]
            set; }


        [DispId(5)]

        string StartBoundary { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(5)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(5)] [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }


        [DispId(6)]
        string EndBoundary { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(6)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(6)] [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }

        /// <summary>
        /// DaysOfWeek, WeeksOfMonth and MonthsOfYear take DispIds 25 to 27, a range IMonthlyTrigger
        /// uses for other members, so a DispId has meaning only within its own interface.
        /// </summary>
        [DispId(25)]
        short DaysOfWeek { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(25)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(25)] [param: In]
            set; }

        [DispId(26)]
        short WeeksOfMonth { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(26)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(26)] [param: In]
            set; }


        [DispId(27)]

        short MonthsOfYear { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(27)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(27)] [param: In]
            set; }


        /// <summary>
        /// For COM interface members the runtime marshals bool as VARIANT_BOOL by default.
        /// </summary>
        [DispId(28)]
        bool RunOnLastWeekOfMonth { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(28)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(28)] [param: In]
            set; }
    }

    /// <summary>
    /// DaysOfMonth is a 32-bit int while MonthsOfYear is a 16-bit short. Each width must match the
    /// COM signature, or the wrong number of bytes would be read or written.
    /// </summary>
    [ComImport, Guid("97C45EF1-6B02-4A1A-9C0E-1EBFBA1500AC"), TypeIdentifier, CompilerGenerated]
    public interface IMonthlyTrigger : ITrigger
    {
        [DispId(2)]
        string Id { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(2)] [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }

        [DispId(3)]
        IRepetitionPattern Repetition { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(3)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(3)] [param: In, MarshalAs(UnmanagedType.Interface)]
            set; }

        [DispId(5)]
        string StartBoundary { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(5)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(5)] [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }

        [DispId(6)]
        string EndBoundary { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(6)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(6)] [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }

        [DispId(25)]
        int DaysOfMonth { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(25)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(25)] [param: In]
            set; }

        [DispId(26)]
        short MonthsOfYear { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(26)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(26)] [param: In]
            set; }
    }

    /// <summary>
    /// Exposes read-only properties plus the settable Enabled and the Run method. Path uses DispId
    /// 0, the standard identifier for an object's value property, and DefaultMember names it as the
    /// default member for late-bound access.
    /// </summary>
    [ComImport, Guid("9C86F320-DEE3-4DD1-B972-A303F26B061E"), DefaultMember("Path"), CompilerGenerated, TypeIdentifier]
    public interface IRegisteredTask
    {
        [DispId(1)]
        string Name { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)]
            get; }

        [DispId(0)]
        string Path { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(0)]
            get; }

        /// <summary>
        /// State arrives as the numeric value of _TASK_STATE; a number with no matching enum name
        /// still converts without error.
        /// </summary>
        [DispId(2)]
        _TASK_STATE State { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(2)]
            get; }

        [DispId(3)]
        bool Enabled { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(3)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(3)]
            set; }

        [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(5)]
        IRunningTask Run([MarshalAs(UnmanagedType.Struct), In] object @params);

        /// <summary>
        /// COM DATE values convert to DateTime with Kind set to Unspecified, so no time zone is
        /// attached.
        /// </summary>
        [DispId(8)]

        DateTime LastRunTime { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(8)]
            get; }

        /// <summary>
        /// LastTaskResult is returned as a raw int; the interface maps it to no enum.
        /// </summary>
        [DispId(9)]
        int LastTaskResult { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(9)]
            get; }

        [DispId(12)]

        DateTime NextRunTime { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(12)]
            get; }
    }

    /// <summary>
    /// Enumeration goes through the COM object's IEnumVARIANT; DispId -4 on GetEnumerator is the
    /// standard identifier for an object's enumerator.
    /// </summary>
    [ComImport, DefaultMember("Item"), Guid("86627EB4-42A7-41E4-A4D9-AC33A72F2D52"), CompilerGenerated, TypeIdentifier]
    public interface IRegisteredTaskCollection : IEnumerable
    {
        /// <summary>
        /// The custom marshaler wraps the returned COM enumerator as a managed IEnumerator. The new
        /// modifier hides IEnumerable.GetEnumerator, so a foreach over this interface type calls
        /// this member, and each item comes back typed as object.
        /// </summary>
        [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DispId(-4)]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Three descriptive fields, each a read-write string passed as BSTR.
    /// </summary>
    [ComImport, Guid("416D8B73-CB41-4EA1-805C-9BE9A5AC4A74"), CompilerGenerated, TypeIdentifier]
    public interface IRegistrationInfo
    {
        [DispId(1)]
        string Description { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(1)] [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }

        [DispId(2)]
        string Author { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(2)] [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }


        /// <summary>
        /// Date is declared as a string rather than a DateTime, so the marshaler does not parse its
        /// text as a DATE.
        /// </summary>
        [DispId(5)]
        string Date { [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(5)]
            get; [MethodImpl(MethodCodeType = MethodCodeType.Runtime)] [DispId(5)] [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }
    }
}
