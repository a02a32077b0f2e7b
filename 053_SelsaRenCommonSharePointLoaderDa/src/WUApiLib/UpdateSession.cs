using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WUApiLib
{
    /// <summary>
    /// Windows Update session (ProgID Microsoft.Update.Session); only CreateUpdateSearcher is
    /// called. The gap keeps the five property slots before it in the vtable.
    /// </summary>
    [Guid("816858A4-260D-4260-933A-2585F1ABC76B")]
    [ComImport]
    [TypeIdentifier]
    public interface IUpdateSession
    {
      void _VtblGap1_5();

      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(1610743812)]
      [return: MarshalAs(UnmanagedType.Interface)]
      IUpdateSearcher CreateUpdateSearcher();
    }

    /// <summary>
    /// The session as the COM object created from its ProgID is cast to.
    /// </summary>
    [Guid("816858A4-260D-4260-933A-2585F1ABC76B")]
    [ComImport]
    [TypeIdentifier]
    public interface UpdateSession : IUpdateSession
    {
    }
}
