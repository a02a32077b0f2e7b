/*
 * Carries one change to a hint collection: the kind of change, the hints involved and the
 * collection id. When FreeListAfterProcess is set, disposal returns the hint list to the source
 * collection's pooled list provider.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Types;

public enum HintCollectionUpdateType
{
    Added = 0,
    Deleted = 1,
    Modified = 2,
    FilteredChilds = 3,
    ResetFilteredChilds = 4,
    /// <summary>
    /// Refilter, RenameRefilter and FilteredChildHintsRefilter make the collection reload the whole
    /// source; see IsRefilterAction.
    /// </summary>
    Refilter = 5,
    RenameRefilter = 6,
    FilteredChildHintsRefilter = 7
}

public sealed class HintCollectionUpdateEventArgs : IDisposable
{
    private bool m_disposed;

    public List<IHint> Hints { get; }

    public HintCollectionUpdateType UpdateType { get; }

    public HintCollectionUpdateEventArgs(HintCollectionUpdateType updateType, List<IHint> hints)
    {
        UpdateType = updateType;
        // A null list becomes an empty one, so Hints is never null.
        Hints = hints ?? new List<IHint>();
    }

    /// <summary>
    /// Accepts any IList and copies it only when it is not already a List, then takes the id of the
    /// required source collection.
    /// </summary>
    public HintCollectionUpdateEventArgs(HintCollectionUpdateType updateType, IList<IHint> hints, HintCollection sourceHintColection) : this(updateType, hints as List<IHint> ?? (hints == null ? null : new List<IHint>(hints)))
    {
        if (sourceHintColection == null)
        {
            throw new ArgumentNullException(nameof(sourceHintColection));
        }

        HintCollectionId = sourceHintColection.Id;
    }

     /// <summary>
     /// The finalizer runs the same Dispose, so a pooled list is still returned if the args are
     /// never disposed.
     /// </summary>
     ~HintCollectionUpdateEventArgs() => Dispose();

    public HintCollection SourceHintColection { get; set; }

    public long HintCollectionId { get; set; }

    public bool FreeListAfterProcess { get; set; }

    /// <summary>
    /// The list is freed at most once, because the flag is set after the first call.
    /// </summary>
    public void Dispose()
    {
        if (!m_disposed)
        {
            if(FreeListAfterProcess)
            {
                if(SourceHintColection != null)
                {
                    SourceHintColection.Autocomplete.HintListProvider.FreeList(Hints);
                }
            }

            GC.SuppressFinalize(this);
        }

        m_disposed = true;
    }

    public bool IsRefilterAction() => UpdateType == HintCollectionUpdateType.Refilter || UpdateType == HintCollectionUpdateType.RenameRefilter || UpdateType == HintCollectionUpdateType.FilteredChildHintsRefilter;
}
