using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace SelsaRen.Comply.Shared
{
	/// <summary>
	/// This class holds the logic used for decoding the 64 byte Comply key,
	/// which can then be used to generate a 16 byte IV and an 32 byte
	/// symmetric key in a subsequent step.
	/// </summary>
	public sealed class ComplyKey
	{
		private const byte BYTE_GROUP_LENGTH = 16;
		private const byte CHAR_MODULO = 191;
		private const byte COUNT_START = 12;

		private HashAlgorithm m_hashAlgorithm;

		public ComplyKey()
		{
			m_hashAlgorithm = ComplyHash.GetHashAlgorithm();
		}

		/// <summary>
		/// This property defines a value generated from the decoded key, which can 
		/// in additional steps be transformed in something which can be used for 
		/// encryption and decryption.
		/// 
		/// You have to turn this into an IV and the encryption key yourself.
		/// </summary>
		private static byte[] m_cachedDecodedKey;
		public static byte[] CachedDecodedKey
		{
			get
			{
				if (m_cachedDecodedKey == null)
				{
					m_cachedDecodedKey = new ComplyKey().
						DecodeKey(ComplyComputedKeys.GetComputedKey());
				}

				return m_cachedDecodedKey;
			}
		}

		public byte[] DecodeKey(byte[] encryptedBytes)
		{
			List<List<byte>> rawBytes = new List<List<byte>>();

			int blockCount = encryptedBytes.Length / BYTE_GROUP_LENGTH;

			for (int line = 0; line < blockCount; line++)
			{
				rawBytes.Add(new List<byte>());
			}

			for (int row = 0; row < BYTE_GROUP_LENGTH; row++)
			{
				for (int line = 0; line < blockCount; line++)
				{
					rawBytes[line].Add(encryptedBytes[row * blockCount + line]);
				}
			}

			var collector = new Dictionary<byte, byte>();
			foreach (List<byte> raw in rawBytes)
			{
				byte[] computedKey = m_hashAlgorithm.ComputeHash(raw.ToArray());

				int sum = computedKey.Take(computedKey.Length - 1).Sum(b => (int)b);
				byte reducedModKey = (byte)(sum % CHAR_MODULO);
				collector[computedKey.Last()] = reducedModKey;
			}

			return (from item in collector
					orderby item.Key
					select (byte)item.Value).ToArray();
		}
	}
}
