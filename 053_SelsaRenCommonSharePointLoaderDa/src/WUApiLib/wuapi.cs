/*
 * Declares Windows Update Agent COM interfaces for reading update history.
 * IUpdateSearcher.GetTotalHistoryCount gives the number of entries, QueryHistory returns a
 * collection for a start index and a count, and each entry exposes its Title as a BSTR.
 * TypeIdentifier marks these as embedded interop types, which are matched to the COM types by
 * their Guid.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WUApiLib
{
    [Guid("BE56A644-AF0E-4E0E-A311-C1D8E695CBFF")]
    [ComImport]
    [TypeIdentifier]
    public interface IUpdateHistoryEntry
    {
      [DispId(1610743814)]
      string Title
      {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743814)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
      }
    }

    [Guid("A7F04F3C-A290-435B-AADF-A116C3357A5C")]
    [ComImport]
    [TypeIdentifier]
    public interface IUpdateHistoryEntryCollection : IEnumerable
    {
      /// <summary>
      /// DispId 0 makes this indexer the default member of the COM collection, and it returns the
      /// entry at the given index.
      /// </summary>
      [DispId(0)]
      IUpdateHistoryEntry this[[In] int index]
      {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
      }
    }

    [Guid("8F45ABF1-F9AE-4B95-A933-F0F66E5056EA")]
    [ComImport]
    [TypeIdentifier]
    public interface IUpdateSearcher
    {

      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(1610743819)]
      [return: MarshalAs(UnmanagedType.Interface)]
      IUpdateHistoryEntryCollection QueryHistory([In] int startIndex, [In] int Count);

      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(1610743822)]
      int GetTotalHistoryCount();
    }
}
