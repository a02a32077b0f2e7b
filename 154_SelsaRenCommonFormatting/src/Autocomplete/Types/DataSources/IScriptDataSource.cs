/*
 * Declares a script data source that reports disposal and can be rebound to a scripting object or
 * metadata hint source.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
  using SelsaRen.Common.Scripting;

  internal interface IScriptDataSource
  {
    bool IsDisposed { get; }

    void ChangeMetadata(IScripting scripting);
    void ChangeMetadata(IMetadataHintDataSource metadataHintDataSource);
  }
}
