/*
 * Defines HashSetChangedReason, which pairs a before and an after stage for each set operation,
 * and an interface for raising a property-change notification by property name.
 */
namespace SelsaRen.Comply
{
    public enum HashSetChangedReason
    {
        Adding,
        Added,
        Removing,
        Removed,
        Clearing,
        Cleared,
        AddingRange,
        AddedRange,
        RemovingRange,
        RemovedRange
    }

    public interface INotifyPropertyChangedAggregated
    {
        void OnPropertyChanged(string propertyName);
    }
}
