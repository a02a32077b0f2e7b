using System;
using System.IO;
using System.Security.Cryptography;

namespace SelsaRen.Comply.Shared
{
	/// <summary>
	/// This class holds the logic used for calculating salted hashes in
	/// Comply.
	/// </summary>
	public sealed class ComplyHash
	{
		public const int SIZE_OF_HASH = 32; // 256 bits
		private const int STEP = 739;

		private byte[] m_salt = null;
		private HashAlgorithm m_hashAlgorithm;

		public ComplyHash(byte[] salt)
		{
			if (salt == null ||
				salt.Length == 0)
				throw new ArgumentException("salt is either null or empty");

			m_salt = salt;
			m_hashAlgorithm = ComplyHash.GetHashAlgorithm();
		}

		public static HashAlgorithm GetHashAlgorithm()
		{
			try
			{
				// This can throw if Fips is enaled: "This implementation is not part of the Windows Platform FIPS validated cryptographic algorithms."
				return new SHA256CryptoServiceProvider();
			}
			catch
			{
				return new SHA256Managed();
			}
		}

		public byte[] CalculateHash(Byte[] data)
		{
			Byte[] dataAndSalt = new byte[data.Length + m_salt.Length];

			System.Buffer.BlockCopy(data, 0, dataAndSalt, 0, data.Length);
			System.Buffer.BlockCopy(m_salt, 0, dataAndSalt, data.Length, m_salt.Length);

			lock (m_hashAlgorithm)
			{
				return m_hashAlgorithm.ComputeHash(dataAndSalt);
			}
		}

		internal byte[] CalculateHash(MemoryStream stream, StreamWriter writer)
		{
			writer.Write(m_salt);
			writer.Flush();

			stream.Position = 0;

			lock (m_hashAlgorithm)
			{
				return m_hashAlgorithm.ComputeHash(stream);
			}
		}
	}
}
