/*
 * Lookup entities expose a read-only string Value, and the generic form adds a settable typed
 * LookupValue.
 */
namespace SelsaRen.Comply.Shared.Types
{
    public interface ILookupEntity
    {
        string Value { get; }
    }

    public interface ILookupEntityGeneric<TValue> : ILookupEntity
    {
        TValue LookupValue { get; set; }
    }
}
