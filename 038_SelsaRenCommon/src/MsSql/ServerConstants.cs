namespace SelsaRen.Common.MsSql.Internal.Constants
{
    internal static class ServerConstants
    {
        public const int BYTE_SIZE_IN_BITS = 8;
    }
}
