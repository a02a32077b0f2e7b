/*
 * Turns text into a reversible hex form and back. Encode XORs every character with s_key, UTF-8
 * encodes the result and hands the bytes to HexConverter, while Decode runs the same steps in
 * reverse order.
 */
namespace SelsaRen.Comply.Shared
{
    public static class EncoderDecoder
    {
        public static readonly int s_key = 129;

        /// <summary>
        /// XOR with the same key is its own inverse, so one routine serves both directions; for
        /// example 'A' (65) becomes char 194, and XOR-ing 194 again gives 65.
        /// </summary>
        private static string EncodeDecode(string input)
        {
            System.Text.StringBuilder inStr = new System.Text.StringBuilder(input);
            System.Text.StringBuilder outStr = new System.Text.StringBuilder(input.Length);
            char c;
            for (int i = 0; i < input.Length; i++)
            {
                c = inStr[i];
                c = (char)(c ^ EncoderDecoder.s_key);
                outStr.Append(c);
            }
            return outStr.ToString();
        }

        private static byte[] StringToBytes(string input)
        {
            return System.Text.Encoding.UTF8.GetBytes(input);
        }

        private static string BytesToString(byte[] input)
        {
            return System.Text.Encoding.UTF8.GetString(input);
        }

        public static string Encode(string input)
        {
            return HexConverter.ByteArrayToString(StringToBytes(EncodeDecode(input)));
        }

        public static string Decode(string input)
        {
            return EncodeDecode(BytesToString(HexConverter.StringToByteArray(input)));
        }

    }
}
