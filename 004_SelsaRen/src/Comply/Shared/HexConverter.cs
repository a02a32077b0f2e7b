using System.Text;


namespace SelsaRen.Comply.Shared
{
    /// <summary>
    /// Provides methods for converting to and from hex
    /// </summary>
    public class HexConverter
    {
        /// <summary>
        /// Converts System.Byte[] into a hex string 
        /// </summary>
        /// <param name="ba">System.Byte[] to be converted</param>
        /// <returns>Hex string</returns>
        public static string ByteArrayToString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
            {
                hex.AppendFormat("{0:x2}", b);
            }
            return hex.ToString();
        }

        /// <summary>
        /// Converts hex string into System.Byte[] byte array
        /// </summary>
        /// <param name="hex">Hex string to be converted</param>
        /// <returns>System.Byte[] array</returns>
        public static byte[] StringToByteArray(string hex)
        {
            int l = hex.Length;
            byte[] arr = new byte[l / 2];
            for (int i = 0; i < l; i += 2)
            {
                arr[i / 2] = System.Convert.ToByte(hex.Substring(i, 2), 16);
            }
            return arr;
        }
    }
}
