/*
 * Lets HintCollection delegate checking, unchecking and inserting of hints to pluggable
 * processors.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor;

public interface IHintProcessor
{
    bool CheckHint(IHint hint);
    ProcessHintResult ProcessHint(IHint hint, char typedCharacter);
    bool UnCheckHint(IHint hint);
}

public enum ProcessHintResult
{
    NotProcessed,
    Processed,
    ProcessedAndSuppressKey
}
