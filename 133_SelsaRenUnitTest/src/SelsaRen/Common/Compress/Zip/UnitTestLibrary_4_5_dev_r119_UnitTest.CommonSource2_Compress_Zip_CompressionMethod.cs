namespace SelsaRen.Common.Compress.Zip
{
	/// <summary>
	/// The possible values of a <seealso cref="ZipEntry.CompressionMethod"/>, as described in
	/// the zip specification.
	/// </summary>
	public enum CompressionMethod
	{
		/// <summary>
		/// Means the entry is not compressed at all.
		/// </summary>
		Stored = 0,
		/// <summary>
		/// Indicates the entry is deflated.
		/// </summary>
		Deflated = 8,
		/// <summary>
		/// Indicates the entry is stored with Deflate64.
		/// </summary>
		Deflate64 = 9,
		/// <summary>
		/// Indicates the entry is compressed using BZip2.
		/// </summary>
		BZip2 = 11,
		/// <summary>
		/// Indicates the entry is AES encrypted, it's also a sentinel
		/// value, do not compare with compressionmethod, use the real
		/// method inside the AESExtraData block.
		/// </summary>
		WinZipAES = 99,
	}
}
