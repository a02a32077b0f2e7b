using System.Text;


namespace SelsaRen.Comply.Shared
{
    public static class EncoderDecoder
    {
        public static readonly int s_key = 129;

        /// <summary>
        /// Performs encode or decode operations
        /// </summary>
        /// <param name="input">String to be encoded or decoded</param>
        /// <returns>Encoded or decoded string</returns>
        private static string EncodeDecode(string input)
        {
            StringBuilder strUtf8 = new StringBuilder(input);      // holds a stringbuilder for the input string
            StringBuilder strProcessed = new StringBuilder(input.Length);     // holds the processed encoded string

            // do the xor operation for every character of the input string
            for (int i = 0; i < input.Length; i++)
            {
                char ch = strUtf8[i];       // first get the current character in the ch variable
                ch = (char)(ch ^ s_key);    // do the xor operation with s_key
                strProcessed.Append(ch);    // store the xor in the processed string
            }
            return strProcessed.ToString(); // return the whole of the encoded string.
        }

        /// <summary>
        /// Converts the input string into bytes
        /// </summary>
        /// <param name="input">String to be converted</param>
        /// <returns>Converted bytes</returns>
        private static byte[] StringToBytes(string input)
        {
            byte[] byteUtf8 = Encoding.UTF8.GetBytes(input);
            return byteUtf8;
        }

        /// <summary>
        /// Converts bytes into string 
        /// </summary>
        /// <param name="input">Bytes to be converted</param>
        /// <returns>String out of byte array</returns>
        private static string BytesToString(byte[] input)
        {
            string strUtf8 = Encoding.UTF8.GetString(input);
            return strUtf8;
        }

        /// <summary>
        /// Encodes input string into HEX values
        /// </summary>
        /// <param name="input">String to be encoded</param>
        /// <returns>HEX values of the input</returns>
        public static string Encode(string input)
        {
            return HexConverter.ByteArrayToString(StringToBytes(EncodeDecode(input)));
        }

        /// <summary>
        /// Decodes string to proper string input
        /// </summary>
        /// <param name="input">HEX value to be decoded</param>
        /// <returns>String input out from the HEX value</returns>
        public static string Decode(string input)
        {
            return EncodeDecode(BytesToString(HexConverter.StringToByteArray(input)));
        }
    }
}
