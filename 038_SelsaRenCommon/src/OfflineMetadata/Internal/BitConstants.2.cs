/*
 * Named single-bit masks: BITn equals 2 to the power n, so BIT0 is 1, BIT3 is 8 and BIT10 is 1024.
 * Masks combine with OR, so BIT0 | BIT2 is 5.
 */
namespace SelsaRen.Common.OfflineMetadata.Internal
{
    /// <summary>
    /// Bit constants.
    /// This class is used for better bit constants readability .
    /// </summary>
    static class BitConstants
    {
        #region Constants

        internal const int BIT0 = 1;

        internal const int BIT1 = 2;

        internal const int BIT2 = 4;

        internal const int BIT3 = 8;

        internal const int BIT4 = 16;

        internal const int BIT5 = 32;

        internal const int BIT6 = 64;

        internal const int BIT7 = 128;

        internal const int BIT8 = 256;

        internal const int BIT9 = 512;

        internal const int BIT10 = 1024;

        internal const int BIT11 = 2048;

        internal const int BIT12 = 4096;

        internal const int BIT13 = 8192;

        internal const int BIT14 = 16384;

        internal const int BIT15 = 32768;

        internal const int BIT16 = 65536;

        internal const int BIT17 = 131072;

        internal const int BIT18 = 262144;

        internal const int BIT19 = 524288;

        internal const int BIT20 = 1048576;

        internal const int BIT21 = 2097152;

        internal const int BIT22 = 4194304;

        internal const int BIT23 = 8388608;

        internal const int BIT24 = 16777216;

        internal const int BIT25 = 33554432;

        internal const int BIT26 = 67108864;

        internal const int BIT27 = 134217728;

        internal const int BIT28 = 268435456;

        internal const int BIT29 = 536870912;

        internal const int BIT30 = 1073741824;

        /// <summary>
        /// From here the constants are long, since 2147483648 is one more than int.MaxValue and
        /// cannot fit in an int. Mixing them with int masks widens the result to long.
        /// </summary>
        internal const long BIT31 = 2147483648;

        /// <summary>
        /// Bit 32 lies beyond any 32-bit value, so it only has meaning in long arithmetic.
        /// </summary>
        internal const long BIT32 = 4294967296;

        #endregion
    }
}
