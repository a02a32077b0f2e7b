/*
 * Holds one column as used by a query plan operation, with estimated and actual row counts and
 * data sizes. Equals and GetHashCode compare every property except NodeID: strings by ordinal
 * ignoring case, numbers exactly. Equal columns from different nodes therefore merge in sets and
 * dictionaries. GroupHash uses only Database, Table, Index and Operation, so it gives one value
 * for all columns read by the same operation on the same index.
 */
using System;

namespace SelsaRen.QueryExecutionPlan.DataModel
{
  public class QueryColumn : BindingAndDisposable
  {
    public double ActualDataSize { get; set; }

    public double ActualRows { get; set; }

    public string Column { get; set; }

    public string Database { get; set; }

    public double EstimateDataSize { get; set; }

    public double EstimateRows { get; set; }

    public string Filters { get; set; }

    /// <summary>
    /// Each null part adds 0, and the running value is multiplied by 397 and then XORed with the
    /// next part, wrapping on overflow. With all four parts null the result is 0. Equal GroupHash
    /// values do not prove that the parts are equal.
    /// </summary>
    public int GroupHash
    {
      get
      {
        unchecked
        {
          var hashCode = Database != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Database) : 0;
          hashCode = (hashCode * 397) ^ (Table != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Table) : 0);
          hashCode = (hashCode * 397) ^ (Index != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Index) : 0);
          hashCode = (hashCode * 397) ^ (Operation != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Operation) : 0);

          return hashCode;
        }
      }
    }

    public string Index { get; set; }

    public int NodeID { get; set; }

    public string Operation { get; set; }

    public bool Output { get; set; }

    public string SortOrder { get; set; }

    public string SortType { get; set; }

    public string Table { get; set; }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
        return false;

      if (ReferenceEquals(this, obj))
        return true;

      // Requiring the exact same runtime type keeps equality symmetric between this class and any
      // subclass.
      if (obj.GetType() != this.GetType())
        return false;

      return this.Equals((QueryColumn)obj);
    }

    /// <summary>
    /// Uses the same fields and the same case-insensitive comparer as Equals, so equal instances
    /// hash alike. Every input can be set, so an instance should not change while it is a key in a
    /// hash-based collection.
    /// </summary>
    public override int GetHashCode()
    {
      unchecked
      {
        var hashCode = Database != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Database) : 0;
        hashCode = (hashCode * 397) ^ (Table != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Table) : 0);
        hashCode = (hashCode * 397) ^ (Column != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Column) : 0);
        hashCode = (hashCode * 397) ^ (Index != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Index) : 0);
        hashCode = (hashCode * 397) ^ (Operation != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Operation) : 0);
        hashCode = (hashCode * 397) ^ Output.GetHashCode();
        hashCode = (hashCode * 397) ^ (Filters != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Filters) : 0);
        hashCode = (hashCode * 397) ^ (SortOrder != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(SortOrder) : 0);
        hashCode = (hashCode * 397) ^ (SortType != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(SortType) : 0);
        hashCode = (hashCode * 397) ^ ActualRows.GetHashCode();
        hashCode = (hashCode * 397) ^ EstimateRows.GetHashCode();
        hashCode = (hashCode * 397) ^ ActualDataSize.GetHashCode();
        hashCode = (hashCode * 397) ^ EstimateDataSize.GetHashCode();
        return hashCode;
      }
    }

    /// <summary>
    /// Doubles are compared with ==, so a NaN count never equals itself. The object override checks
    /// for null before calling, so other is non-null here.
    /// </summary>
    protected bool Equals(QueryColumn other)
    {
      return string.Equals(Database, other.Database, StringComparison.OrdinalIgnoreCase) 
        && string.Equals(Table, other.Table, StringComparison.OrdinalIgnoreCase) 
        && string.Equals(Column, other.Column, StringComparison.OrdinalIgnoreCase) 
        && string.Equals(Index, other.Index, StringComparison.OrdinalIgnoreCase) 
        && string.Equals(Operation, other.Operation, StringComparison.OrdinalIgnoreCase) 
        && Output == other.Output 
        && string.Equals(Filters, other.Filters, StringComparison.OrdinalIgnoreCase) 
        && string.Equals(SortOrder, other.SortOrder, StringComparison.OrdinalIgnoreCase) 
        && string.Equals(SortType, other.SortType, StringComparison.OrdinalIgnoreCase) 
        && ActualRows == other.ActualRows 
        && EstimateRows == other.EstimateRows 
        && ActualDataSize == other.ActualDataSize 
        && EstimateDataSize == other.EstimateDataSize;
    }
  }
}
