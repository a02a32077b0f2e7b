/*
 * Computes a Base64 checksum of a file's contents. It uses MD5 and falls back to SHA1 only when
 * creating the MD5 provider throws, so GetMD5Checksum can return a SHA1 value.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace SelsaRen.Common.UpdaterService
{
	public static class FileHash
	{
		public static string GetMD5Checksum( string filePath )
		{
			return GetHashChecksum( filePath );
		}

		public static string GetHashChecksum( string filePath )
		{
			if( filePath == null )
				throw new ArgumentNullException( "The 'strPath' parameter cannot be null." );

			// A null path throws ArgumentNullException and a missing file throws
			// ArgumentException.
			if( File.Exists( filePath ) )
			{
				// FileShare.Read lets other readers keep the file open while it is hashed.
				using( FileStream fileStream = new FileStream( filePath, FileMode.Open, FileAccess.Read, FileShare.Read ) )
				{
					HashAlgorithm hashAlgorithm = null;

					try
					{
						hashAlgorithm = new MD5CryptoServiceProvider();
					}
					catch
					{
						try
						{
							hashAlgorithm = new SHA1CryptoServiceProvider();
						}
						catch
						{
							throw new ArgumentException( "Failed to initialize SHA1CryptoServiceProvider." );
						}
					}

					// calc hash
					byte[] hash = hashAlgorithm.ComputeHash( fileStream );
					// The 16-byte MD5 hash encodes to 24 Base64 characters, and the 20-byte SHA1
					// hash to 28.
					string encodedMD5Hash = Convert.ToBase64String( hash );
					return encodedMD5Hash;
				}
			}
			else
			{
				throw new ArgumentException( "The file " + filePath + " does not exist." );
			}
		}
	}
}
