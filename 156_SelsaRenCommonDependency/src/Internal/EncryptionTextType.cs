namespace SelsaRen.Common.Dependency.Internal {
	/// <summary>
	/// None is 0 and is the default. Later members take consecutive values.
	/// </summary>
	internal enum EncryptionTextType {
		None,
				/// <summary>
		/// This text should have type string
		/// </summary>
		Encryption,
		/// <summary>
		/// This text should have type string
		/// </summary>
		EncryptionNewLine,
		/// <summary>
		/// This text should have type string
		/// </summary>
		WithEncryption
	}
}
