/*
 * Converts strings to and from a hex text form. Encode XORs each character with s_key, takes the
 * UTF-8 bytes and formats them as hex via HexConverter; Decode reverses those steps. XOR with the
 * same key undoes itself, so one routine serves both directions.
 */
using System.Text;

namespace SelsaRen.Audit.Shared
{
    public static class EncoderDecoder
    {
        public static readonly int s_key = 129;

        public static string Decode(string input)
        {
            return EncodeDecode(BytesToString(HexConverter.StringToByteArray(input)));
        }

        public static string Encode(string input)
        {
            return HexConverter.ByteArrayToString(StringToBytes(EncodeDecode(input)));
        }

        private static string BytesToString(byte[] input)
        {
            return Encoding.UTF8.GetString(input);
        }

        /// <summary>
        /// Each character is XORed with the key: 'A' (65) XOR 129 gives 192, and 192 XOR 129 gives
        /// back 65; results above 127 take several UTF-8 bytes.
        /// </summary>
        private static string EncodeDecode(string input)
        {
            StringBuilder guts = new StringBuilder(input);
            StringBuilder outguts = new StringBuilder(input.Length);
            char temp;

            for (int i = 0; i < input.Length; i++)
            {
                temp = guts[i];
                temp = (char)(temp ^ s_key);
                outguts.Append(temp);
            }

            return outguts.ToString();
        }

        private static byte[] StringToBytes(string input)
        {
            return Encoding.UTF8.GetBytes(input);
        }
    }
}
