/*
 * Declares checking, unchecking and processing of a hint, where processing also receives the typed
 * character.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
  using SelsaRen.Common.Formatting.SyntaxHighlighting;

  internal interface IHintProcessor
  {
    bool CheckHint(IHint hint);
    ProcessHintResult ProcessHint(IHint hint, char typedCharacter);
    bool UnCheckHint(IHint hint);
  }
}
