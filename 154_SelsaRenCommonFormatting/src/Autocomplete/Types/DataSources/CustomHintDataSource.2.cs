/*
 * A hint source whose hint list is filled from outside; Update only forwards the given change to
 * Updated subscribers.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class CustomHintDataSource : HintDataSource
    {
        public virtual void Update(HintCollectionUpdateEventArgs arguments)
        {
            OnUpdated(arguments);
        }
    }
}
