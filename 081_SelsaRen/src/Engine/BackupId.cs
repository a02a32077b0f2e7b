/*
 * Identifies a backup by the SHA-256 digest of its server, database and user names, position, and
 * first and last LSNs, joined with dots and encoded as UTF-16. Equality compares the digest bytes,
 * the hash code takes the first four bytes, and ToString prints the digest as hex.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SelsaRen.Engine
{
  [Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public struct BackupId : IEquatable<BackupId>
  {
    /// <summary>
    /// Stays null in a default instance. Two default instances compare equal, and the copy
    /// constructor needs a source with a non-null hash.
    /// </summary>
    private       byte[]        m_hash;
    private const string        DOT = ".";

    public BackupId(BackupId rhs)
    {
      m_hash = new byte[rhs.m_hash.Length];
      for (int i = 0; i < rhs.m_hash.Length; i++)
      {
        m_hash[i] = rhs.m_hash[i];
      }
    }

    /// <summary>
    /// A null backup hashes the empty string, so every id built from null is equal.
    /// </summary>
    public BackupId(IBackup backup)
    {
      StringBuilder sb = new StringBuilder();

      if (backup != null)
      {
        sb.Append(backup.ServerName);
        sb.Append(DOT);
        sb.Append(backup.DatabaseName);
        sb.Append(DOT);
        sb.Append(backup.UserName);
        sb.Append(DOT);
        sb.Append(backup.Position);
        sb.Append(DOT);
        // Lsn values are appended through Lsn.ToString, for example 0000001A:00000002:0003.
        sb.Append(backup.FirstLsn);
        sb.Append(DOT);
        sb.Append(backup.LastLsn);
      }

      try
      {
        using (HashAlgorithm hashAlgorithm = new SHA256Managed())
        {
          byte[] stringBytes = Encoding.Unicode.GetBytes(sb.ToString());
          m_hash = hashAlgorithm.ComputeHash(stringBytes);
        }          
      }
      catch (Exception)
      {
        // If the managed SHA-256 implementation throws, the same bytes go through the
        // CryptoServiceProvider implementation instead; both produce the same digest, so ids stay
        // comparable.
        using (HashAlgorithm hashAlgorithm = new SHA256CryptoServiceProvider())
        {
          byte[] stringBytes = Encoding.Unicode.GetBytes(sb.ToString());
          m_hash = hashAlgorithm.ComputeHash(stringBytes);
        }
      }
    }

    public static bool operator !=(BackupId lhs, BackupId rhs)
    {
      return (!(lhs.Equals(rhs)));
    }

    public static bool operator ==(BackupId lhs, BackupId rhs)
    {
      return (lhs.Equals(rhs));
    }

    public override bool Equals(object other)
    {
      return ((other is BackupId) && Equals((BackupId) other));
    }

    public bool Equals(BackupId otherId)
    {
      return (ArrayEquals(m_hash, otherId.m_hash));
    }

    /// <summary>
    /// Uses the first four hash bytes. A default instance has no hash and gets 0.
    /// </summary>
    public override int GetHashCode()
    {
      if (m_hash == null)
      {
        return 0;
      }
      return BitConverter.ToInt32(m_hash, 0);
    }

    public override string ToString()
    {
      // A 32-byte digest yields 0x followed by 64 lowercase hex digits.
      return Utility.ConvertBytesToHexString(m_hash);
    }

    private static bool ArrayEquals(byte[] a1, byte[] a2)
    {
      if (Object.ReferenceEquals(a1, a2))
      {
        return true;
      }
      if (a1 == null || a2 == null)
      {
        return false;
      }
      if (a1.Length != a2.Length)
      {
        return false;
      }
      for (int i = 0; i < a1.Length; i++)
      {
        if (a1[i] != a2[i])
        {
          return false;
        }
      }
      
      return true;
    }
  }
}
