/*
 * Declares a hint source that can switch database description, returning a wait handle, lists its
 * hints, and raises Updated.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
  using SelsaRen.Common.Scripting;
  using System;
  using System.Collections.Generic;
  using System.Threading;

  internal interface IHintDataSource
  {
    WaitHandle ChangeDbDescription(DbDescription dbDescription);
    IEnumerable<IHint> GetHints();

    event EventHandler<HintCollectionUpdateEventArgs> Updated;
  }
}
