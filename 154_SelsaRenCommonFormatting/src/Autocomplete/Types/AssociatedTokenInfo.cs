/*
 * Pairs an opening token's info with its matching closing token's info.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
    internal class AssociatedTokenInfo
    {
        internal TokenInfo ClosingTokenInfo { get; set; }
        internal TokenInfo OpeningTokenInfo { get; set; }
    }
}
