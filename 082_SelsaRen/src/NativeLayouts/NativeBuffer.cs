/*
 * Declares a value type meant to be used through pointers, with one 8-byte field.
 */
namespace NativeLayouts
{
	#region NativeBuffer

	/// <summary>
	/// Size = 24 makes each instance 24 bytes, although m_data fills only the first 8, so stepping
	/// a NativeBuffer* moves 24 bytes.
	/// </summary>
	[System.Runtime.CompilerServices.NativeCppClassAttribute]
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
	internal struct NativeBuffer
	{
	    #region Public Methods

	    [System.Runtime.CompilerServices.SpecialName]
	    public static unsafe void ClearBlock(NativeBuffer* buffer)
	    {
	    }

	    #endregion  //Public Methods

	    #region Private Fields

	    private long m_data;

	    #endregion
	}

	#endregion

}
