namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
  /// <summary>
  /// Kind of change reported when a hint collection is updated.
  /// </summary>
  public enum HintCollectionUpdateType
  {
    Added,
    Deleted,
    Modified,
    FilteredChilds, //The child is created or recreated
    ResetFilteredChilds
  }
}
