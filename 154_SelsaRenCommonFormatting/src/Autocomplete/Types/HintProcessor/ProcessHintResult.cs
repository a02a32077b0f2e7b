/*
 * Result of processing a hint: handled, handled with the key suppressed, or not handled.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
  internal enum ProcessHintResult
  {
    Processed,
    ProcessedAndSuppressKey,
    NotProcessed
  }
}
