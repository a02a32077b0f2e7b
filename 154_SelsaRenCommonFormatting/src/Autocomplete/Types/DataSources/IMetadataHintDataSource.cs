/*
 * A hint data source that also exposes a metadata helper.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
  using SelsaRen.Common.Formatting.Refactoring.Helpers;

  internal interface IMetadataHintDataSource : IHintDataSource
  {
    MetadataHelper Metadata { get; }
  }
}
