/*
 * Column list that drops null and repeated columns, using ColumnDependency.Equals, and can notify
 * a handler before each real insertion.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Dependency
{
  public class ColumnDependencyList : List<ColumnDependency>
  {
    /// <summary>
    /// Runs only for columns that are actually stored, before they are stored; skipped nulls and
    /// repeats never reach it.
    /// </summary>
    internal OnAddColumnHandler OnAddColumn {get; set;}


    /// <summary>
    /// The handler runs before base.Add, so it sees a column that is not yet in the list.
    /// </summary>
    public void Add(ColumnDependency col)
    {
      if (col != null && Find(col) == null)
      {
        if (OnAddColumn != null)
        {
          OnAddColumn(col);
        }
        base.Add(col);
      }
    }

    public void AddRange(IEnumerable<ColumnDependency> columns)
    {
      if (columns == null)
      {
        throw new ArgumentNullException("columns");
      }
      foreach (ColumnDependency column in columns)
      {
        Add(column);
      }
    }

    /// <summary>
    /// Linear scan, so each Add costs O(n) and AddRange of m columns costs O(n·m). Returns the
    /// stored element, not the argument.
    /// </summary>
    public ColumnDependency Find(ColumnDependency col)
    {
      if (col != null)
      {
        foreach (ColumnDependency t in this)
        {
          if (t.Equals(col))
          {
            return t;
          }
        }
      }
      return null;
    }
    internal delegate void OnAddColumnHandler(ColumnDependency column);
  }
}
