/*
 * Serializes a T with DataContractSerializer through an AES encryptor, and decrypts and
 * deserializes the reverse way. Both directions use one key and IV, derived once per closed
 * generic type from fixed constants.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;

namespace SelsaRen.Manage.Shared.Classes
{
	[DataContract]
	public abstract class EncryptedSerializer<T>
	{
		private const string PASSWORD = "PASSWORD_PLACEHOLDER";
		private const string SALT = "SALT_PLACEHOLDER";
		static byte[] Key;
		static byte[] IV;

		/// <summary>
		/// The derivation is a continuing byte stream, so the first 16 bytes form an AES-128 key
		/// and the next 16 the IV. Every call therefore shares both values.
		/// </summary>
		static EncryptedSerializer()
		{
			var saltBuffer = Encoding.Default.GetBytes(SALT);
			var deriveBytes = new Rfc2898DeriveBytes(PASSWORD, saltBuffer);

			Key = deriveBytes.GetBytes(16);
			IV = deriveBytes.GetBytes(16);
		}

		public static byte[] ToEncryptedByteArray(T obj)
		{
			var provider = new AesCryptoServiceProvider();

			using (var stream = new MemoryStream())
			{
				using (var outputStream = new CryptoStream(stream, provider.CreateEncryptor(Key, IV), CryptoStreamMode.Write))
				{
					var serializer = new DataContractSerializer(typeof(T));
					serializer.WriteObject(outputStream, obj);
				}
				// Runs after the CryptoStream is disposed, because disposal writes the final
				// padded block; reading earlier would give truncated ciphertext.
				return stream.ToArray();
			}
		}

		public static T FromEncryptedByteArray(byte[] data)
		{
			var provider = new AesCryptoServiceProvider();

			var toReturn = default(T);
			
			using (var stream = new MemoryStream(data))
			using (var input = new CryptoStream(stream, provider.CreateDecryptor(Key, IV), CryptoStreamMode.Read))
			{
				var serializer = new DataContractSerializer(typeof(T));
				toReturn = (T)serializer.ReadObject(input);
			}
			return toReturn;
		}
	}
}
