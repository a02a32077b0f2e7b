/*
 * Exposes a type description string for types that provide one.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
  public interface ISpecialTypeDescription
  {
    string TypeDescription { get; }
  }
}
