/*
 * Encrypts and decrypts strings with TripleDES, exchanging them as Base64 text with UTF-8 inside.
 * The key comes from a seed string: by default the machine name, which binds the data to a machine
 * with that name, or a fixed seed in the machine-independent variants. Encrypt and Decrypt derive
 * the key and IV in the same way, so only the same seed reverses a result.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;


namespace SelsaRen.DataDiff.Engine
{
    public class Crypto
  {
    private Crypto()
    {
    }

    public static string Decrypt(string data)
    {
      return Crypto.Decrypt(data, Environment.MachineName);
    }

    public static string Decrypt(string data, string keySeed)
    {
      if (string.IsNullOrEmpty(data))
        return string.Empty;
      MemoryStream memoryStream = new MemoryStream();
      TripleDES tripleDes = TripleDES.Create();
      // An empty seed, including the one passed by the machine-independent methods, is replaced by
      // the fixed seed before deriving the key.
      if (string.IsNullOrEmpty(keySeed))
        keySeed = "KEY_SEED_PLACEHOLDER";
      byte[] rgbIV = new byte[8]
      {
        (byte) 101,
        (byte) 112,
        (byte) 86,
        (byte) 120,
        (byte) 131,
        (byte) 84,
        (byte) 85,
        (byte) 129
      };
      byte[] numArray = new byte[16];
      // Takes the low byte of each seed char except the last, and leaves the remaining positions
      // zero: seed "ABC" gives the bytes of 'A' and 'B' followed by fourteen zeros. Seeds that
      // differ only in their last char or beyond their 16th char therefore give the same key.
      for (int index = 0; index < 16; ++index)
        numArray[index] = index >= keySeed.Length - 1 ? (byte) 0 : (byte) keySeed[index];
      tripleDes.Key = numArray;
      tripleDes.IV = rgbIV;
      byte[] pl_in = Convert.FromBase64String(data);
      using (CryptoStream cryptoStream = new CryptoStream((Stream) memoryStream, tripleDes.CreateDecryptor(), CryptoStreamMode.Write))
      {
        cryptoStream.Write(pl_in, 0, pl_in.Length);
        // Closing writes the final padded block into the memory stream; ToArray, which still works
        // on a closed MemoryStream, must come after this.
        cryptoStream.Close();
      }
      byte[] buffer = memoryStream.ToArray();
      return Encoding.UTF8.GetString(buffer);
    }

    public static string DecryptMachineIndepended(string data)
    {
      return Crypto.Decrypt(data, string.Empty);
    }

    public static string Encrypt(string data)
    {
      return Crypto.Encrypt(data, Environment.MachineName);
    }

    public static string Encrypt(string data, string keySeed)
    {
      if (string.IsNullOrEmpty(data))
        return string.Empty;
      MemoryStream memoryStream = new MemoryStream();
      TripleDES tripleDes = TripleDES.Create();
      if (string.IsNullOrEmpty(keySeed))
        keySeed = "KEY_SEED_PLACEHOLDER";
      byte[] rgbIV = new byte[8]
      {
        (byte) 101,
        (byte) 112,
        (byte) 86,
        (byte) 120,
        (byte) 131,
        (byte) 84,
        (byte) 85,
        (byte) 129
      };
      byte[] numArray = new byte[16];
      for (int index = 0; index < 16; ++index)
        numArray[index] = index >= keySeed.Length - 1 ? (byte) 0 : (byte) keySeed[index];
      tripleDes.Key = numArray;
      tripleDes.IV = rgbIV;
      byte[] bytes = Encoding.UTF8.GetBytes(data);
      using (CryptoStream cryptoStream = new CryptoStream((Stream) memoryStream, tripleDes.CreateEncryptor(), CryptoStreamMode.Write))
      {
        cryptoStream.Write(bytes, 0, bytes.Length);
        cryptoStream.Close();
      }
      return Convert.ToBase64String(memoryStream.ToArray());
    }

    public static string EncryptMachineIndepended(string data)
    {
      return Crypto.Encrypt(data, string.Empty);
    }
  }
}
