/*
 * Lets callers push updates directly: Update raises whatever event arguments it is given. The
 * locking variant returns a snapshot of Hints copied under a lock on the list.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    class CustomHintDataSource : HintDataSource
    {
        #region Methods

        public virtual void Update(HintCollectionUpdateEventArgs arguments)
        {
            OnUpdated(arguments);
        }

        #endregion
    }

    class CustomHintDataSourceWithLock : CustomHintDataSource
    {
        #region Methods

        public override IEnumerable<IHint> GetHints()
        {
            List<IHint> hints;

            // Code that also locks on Hints, as DeclarationHintDataSource does, cannot change the
            // list mid-copy.
            lock (Hints)
            {
                hints = new List<IHint>(Hints);
            }

            return hints;
        }

        #endregion
    }
}
