using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SelsaRen.Defrag.Shared.Services
{
	/// <summary>
	/// Encrypts text with AES under a key derived from a passphrase; salt and IV travel in front of the data.
	/// </summary>
	public static class StringCipher
	{
		private const int SaltSize = 16;
		private const int Iterations = 10000;

		public static byte[] Encrypt(string plainText, string passPhrase)
		{
			var salt = new byte[SaltSize];
			using (var rng = RandomNumberGenerator.Create())
				rng.GetBytes(salt);

			using (var aes = CreateAes(passPhrase, salt))
			{
				aes.GenerateIV();
				using (var stream = new MemoryStream())
				{
					stream.Write(salt, 0, salt.Length);
					stream.Write(aes.IV, 0, aes.IV.Length);
					using (var crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
					{
						var data = Encoding.UTF8.GetBytes(plainText ?? string.Empty);
						crypto.Write(data, 0, data.Length);
					}
					return stream.ToArray();
				}
			}
		}

		public static string Decrypt(byte[] cipherData, string passPhrase)
		{
			var salt = new byte[SaltSize];
			Array.Copy(cipherData, 0, salt, 0, SaltSize);

			using (var aes = CreateAes(passPhrase, salt))
			{
				var iv = new byte[aes.BlockSize / 8];
				Array.Copy(cipherData, SaltSize, iv, 0, iv.Length);
				aes.IV = iv;
				var offset = SaltSize + iv.Length;
				using (var stream = new MemoryStream(cipherData, offset, cipherData.Length - offset))
				using (var crypto = new CryptoStream(stream, aes.CreateDecryptor(), CryptoStreamMode.Read))
				using (var reader = new StreamReader(crypto, Encoding.UTF8))
					return reader.ReadToEnd();
			}
		}

		private static Aes CreateAes(string passPhrase, byte[] salt)
		{
			var aes = Aes.Create();
			using (var keyDerivation = new Rfc2898DeriveBytes(passPhrase, salt, Iterations))
				aes.Key = keyDerivation.GetBytes(32);
			return aes;
		}
	}
}
