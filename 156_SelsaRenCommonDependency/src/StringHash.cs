using System;

/// <summary>
/// This class has static members only. The private constructor means it is never created.
/// </summary>
sealed internal class StringHash {

	private StringHash() {
	}

	/// <summary>
	/// This method returns the hash code computed by FNV1-A algorithm
	/// </summary>
	internal static uint ComputeStringHash(String s) {
		// A null string hashes to 0. An empty string hashes to the offset basis 0x811C9DC5.
		uint hashCode = 0;

		if (s != null) {
			hashCode = 0x811C9DC5;
			uint p = 16777619;

			for (int i=0;i<s.Length;i++)
				hashCode = (s[i] ^ hashCode) * p;

		}
		return hashCode;

	}
}
