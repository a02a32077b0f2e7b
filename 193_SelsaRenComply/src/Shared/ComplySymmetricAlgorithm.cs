/*
 * Encrypts and decrypts with AES, using a key and IV derived from ComplyKey.CachedDecodedKey.
 * Because that decoded key is cached, every instance of the class gets the same key and IV. Byte
 * methods run the data through a CryptoStream, and the string methods wrap them with UTF-8
 * encoding and, for Encrypt and Decrypt on strings, Base64 text.
 */
using SelsaRen.Comply.Shared.Helpers;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SelsaRen.Comply.Shared
{
	/// <summary>
	/// This class holds the logic used for encrypting and decrypting all
	/// data that has to travel between the ComplyCentral and
	/// ComplyServer, and is not already protected by in-transit encryption,
	/// such as SSL.
	/// </summary>
	public sealed class ComplySymmetricAlgorithm
	{
		private byte[] m_iv;
		private byte[] m_key;
		private SymmetricAlgorithm m_symmetricAlgorithm;

		public ComplySymmetricAlgorithm()
		{
			{
				// The SHA-256 hash from GetHashAlgorithm is 32 bytes, which gives a 256-bit AES
				// key; its first 16 bytes fill AES's 16-byte IV.
				byte[] hashed = ComplyHash.GetHashAlgorithm().
					ComputeHash(ComplyKey.CachedDecodedKey);

				m_key = hashed;
				m_iv = hashed.Take(16).ToArray();
			}

			m_symmetricAlgorithm = new AesCryptoServiceProvider();
			m_symmetricAlgorithm.Key = m_key;
			m_symmetricAlgorithm.IV = m_iv;
		}

		public string Decrypt(string encryptedString)
		{
			// Input must be Base64 text as produced by Encrypt(string); any other text makes
			// FromBase64String throw.
			byte[] encryptedBytes = Convert.FromBase64String(encryptedString);
			byte[] unencryptedBytes = Decrypt(encryptedBytes);
			return Encoding.UTF8.GetString(unencryptedBytes);
		}

		public byte[] Decrypt(byte[] encryptedBytes)
		{
			byte[] bytes;

			using (ICryptoTransform cryptoTransform =
				m_symmetricAlgorithm.CreateDecryptor())
			{
				using (MemoryStream memStream =
					new MemoryStream())
				{
					using (CryptoStream cryptoStream =
						new CryptoStream(memStream,
										 cryptoTransform,
										 CryptoStreamMode.Write))
					{
						cryptoStream.Write(encryptedBytes,
							0,
							encryptedBytes.Length);
					}

					// Read only after the CryptoStream has been disposed, because disposing it
					// flushes the final block and strips the padding.
					bytes = memStream.ToArray();
				}
			}

			return bytes;
		}

		public string Encrypt(string unencryptedString)
		{
			byte[] unencryptedBytes = Encoding.UTF8.GetBytes(unencryptedString);
			byte[] encryptedBytes = Encrypt(unencryptedBytes);
			return Convert.ToBase64String(encryptedBytes);
		}

		/// <summary>
		/// Same as Encrypt(string), but returns the raw cipher bytes instead of Base64 text;
		/// DecryptUtf8 is its counterpart.
		/// </summary>
		public byte[] EncryptUtf8(string unencryptedString)
		{
			byte[] unencryptedBytes = Encoding.UTF8.GetBytes(unencryptedString);
			byte[] encryptedBytes = Encrypt(unencryptedBytes);
			return encryptedBytes;
		}

		public string DecryptUtf8(byte[] encryptedBytes)
		{
			byte[] decrypted = Decrypt(encryptedBytes);
			return Encoding.UTF8.GetString(decrypted.ToArray());
		}

		public byte[] Encrypt(byte[] unencryptedBytes)
		{
			byte[] encryptedBytes;
			using (ICryptoTransform cryptoTransform =
				m_symmetricAlgorithm.CreateEncryptor())
			{
				using (MemoryStream memStream =
					new MemoryStream())
				{
					using (CryptoStream cryptoStream =
						new CryptoStream(memStream,
										 cryptoTransform,
										 CryptoStreamMode.Write))
					{
						cryptoStream.Write(unencryptedBytes,
							0,
							unencryptedBytes.Length);
					}

					// Taken after the inner using closes so the padded final block has been
					// written; the output is always a multiple of the 16-byte AES block.
					encryptedBytes = memStream.ToArray();
				}
			}

			return encryptedBytes;
		}
	}
}
