/*
 * Holds one column name that an object refers to and sorts it into a kind: ordinary name, "*",
 * IDENTITYCOL or ROWGUIDCOL. The kind is fixed once in the constructor from the name and the
 * database's server version. Equals and ToString both depend on that kind, and
 * ColumnDependencyList relies on Equals to drop repeated columns.
 */
using SelsaRen.Common.Dependency.Properties;
using System;

namespace SelsaRen.Common.Dependency
{
  public class ColumnDependency : IEquatable<ColumnDependency>
  {
    private readonly DatabaseInfo dbInfo;
    private ColumnDependencyType type;
    private readonly string name = string.Empty;

    /// <summary>
    /// The kind is set here and never again, so the name and server version seen at construction
    /// decide equality for the object's whole life.
    /// </summary>
    internal ColumnDependency(string name, DatabaseInfo dbInfo)
    {
      this.dbInfo = dbInfo;
      this.name = name;
      DetermineColumnType();
    }

    public string Name
    {
      get
      {
        return name;
      }
    }

    public ColumnDependencyType Type
    {
      get
      {
        return type;
      }
    }

    /// <summary>
    /// Two non-Named columns of the same kind are equal whatever their spelling, so "IDENTITYCOL"
    /// and "$IDENTITY" match on a non-Sql2000 server. Named columns are compared with the
    /// database's identifier comparer. A null argument throws instead of returning false.
    /// </summary>
    public bool Equals(ColumnDependency other)
    {
      if (other == null)
      {
        throw new ArgumentNullException("other");
      }
      if (Type != other.type)
      {
        return false;
      }
      if (type != ColumnDependencyType.Named)
      {
        return true;
      }
      return dbInfo.IdComparator.CompareString(Name, other.Name);
    }

    public override string ToString()
    {
      switch (Type)
      {
        case ColumnDependencyType.Named:
          return Name;
        case ColumnDependencyType.IdentityCol:
          return "IDENTITYCOL";
        case ColumnDependencyType.RowGuidCol:
          return "ROWGUIDCOL";
        default:
          if (Type == ColumnDependencyType.Star)
          {
            return "*";
          }
          return string.Format(Resources.NOTCONVERTCOLUMN, Type);
      }
    }

    /// <summary>
    /// Matching ignores case through ToUpperInvariant. Any other name returns early and leaves type
    /// at the enum's default value. "$IDENTITY" and "$ROWGUID" get a special kind only when the
    /// server is not Sql2000; on Sql2000 they also stay at the default.
    /// </summary>
    private void DetermineColumnType()
    {
      string upper = name.ToUpperInvariant();
      if (!(upper == "*"))
      {
        if (!(upper == "IDENTITYCOL"))
        {
          if (!(upper == "ROWGUIDCOL"))
          {
            if (!(upper == "$IDENTITY"))
            {
              if (!(upper == "$ROWGUID"))
              {
                return;
              }
              else
              {
                if (dbInfo.ServerVersion != ServerVersions.Sql2000)
                {
                  type = ColumnDependencyType.RowGuidCol;
                  return;
                }
                return;
              }
            }
            else
            {
              if (dbInfo.ServerVersion != ServerVersions.Sql2000)
              {
                type = ColumnDependencyType.IdentityCol;
                return;
              }
              return;
            }
          }
          type = ColumnDependencyType.RowGuidCol;
          return;
        }
        type = ColumnDependencyType.IdentityCol;
        return;
      }
      else
      {
        type = ColumnDependencyType.Star;
        return;
      }
    }
  }
}
