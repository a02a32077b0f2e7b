/*
 * Separates default hints from hints that come from the script.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
  public enum HintStyle
  {
    Default,
    HintFromScript,
  }
}
