namespace SelsaRen.Common.Compress.Checksums
{
	/// <summary>
	/// Denotes an algorithm for computing a checksum
	/// </summary>
	public interface IChecksum
	{
		#region Instance Properties
		/// <summary>
		/// Returns the checksum for any data input provided via update() calls.
		/// </summary>
		long Value {
			// Returns the checksum accumulated since the last Reset.
			get;
		}
		#endregion
		
		#region Instance Method Handling
		/// <summary>
		/// Reset the 
		/// checksum to its initial value.
		/// </summary>
		void Reset();
		
		/// <summary>
		/// Updates the checksum with the byte b.
		/// </summary>
		/// <param name="bval">the data value to add. The high byte of the int is ignored.</param>
		void Update(int bval);
		
		/// <summary>
		/// Adds the byte array to the data checksum.
		/// </summary>
		/// <param name="buffer">the buffer which contains the data</param>
		void Update(byte[]buffer);
		
		/// <summary>
		/// Adds the first <paramref name="len"/> bytes of the byte array to the checksum, totally ignoring <paramref name="off"/>.
		/// </summary>
		/// <param name="buf">buf the buffer which contains the data</param>
		/// <param name="off">off the offset in the buffer (unused)</param>
		/// <param name="len">length the length of the data</param>
		void Update(byte[] buf, int off, int len);
		#endregion
	}
}
