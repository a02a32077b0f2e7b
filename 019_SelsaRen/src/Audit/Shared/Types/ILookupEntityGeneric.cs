using System.Linq;

namespace SelsaRen.Audit.Shared.Types
{
  /// <summary>
  /// Lookup column interface providing the ability to add description to 
  /// a lookup column.
  /// </summary>
  public interface ILookupEntityGeneric<TValue>
  {
    /// <summary>
    /// The setter takes the typed value, while Value exposes a read-only string form of it.
    /// </summary>
    TValue LookupValue { get; set; }
    string Value { get; }
  }
}
