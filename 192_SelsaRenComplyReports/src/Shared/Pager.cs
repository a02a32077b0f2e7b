using System;

namespace SelsaRen.Comply.Reports.Shared
{
   /// <summary>
   /// Paging state for audit result queries, raising change notices for dependent computed
   /// properties whenever an input changes.
   /// </summary>
   public class Pager : NotifyPropertyChanged<Pager>
   {
      private long m_totalRows;
      private int m_rowsPerPage;
      private int m_currentPage;

      /// <summary>
      /// Get/Set total rows in query result set.
      /// <para>Note: Total number of rows should be set everytime you load rows</para>
      /// </summary>
      public long TotalRows
      {
         
         get { return m_totalRows; }
         set
         {
            m_totalRows = value;
            OnPropertyChanged(p => p.TotalRows);
            OnPropertyChanged(p => p.PageCount);
         }
      }

      /// <summary>
      /// Defines request rows to return
      /// </summary>
      public int RowsPerPage
      {
         get { return m_rowsPerPage; }
         set
         {
            m_rowsPerPage = value;
            OnPropertyChanged(p => p.RowsPerPage);
            OnPropertyChanged(p => p.PageCount);
            OnPropertyChanged(p => p.FromRow);
            OnPropertyChanged(p => p.ToRow);
         }
      }

      /// <summary>
      /// Get page count
      /// </summary>
      public int PageCount
      {
         // Float division rounded up, so 101 rows at 25 per page gives 5 pages. With RowsPerPage
         // zero the division yields infinity or NaN before the int cast.
         get { return (int)Math.Ceiling((float) TotalRows/(float) RowsPerPage); }
      }

      /// <summary>
      /// Get/Set current page - this is user selected value from the UI
      /// </summary>
      public int CurrentPage
      {
         get { return m_currentPage; }
         set
         {
            m_currentPage = value;
            OnPropertyChanged(p => p.CurrentPage);
            OnPropertyChanged(p => p.FromRow);
            OnPropertyChanged(p => p.ToRow);
         }
      }

      /// <summary>
      /// Calculation the starting row, based on current page and number of RowsPerPage
      /// </summary>
      public int FromRow
      {
         // Zero-based start offset with CurrentPage one-based; page 3 at 25 rows gives 50.
         get { return (CurrentPage - 1)*RowsPerPage; }
      }

      /// <summary>
      /// Calculates the ending roww, based on current page and number of RowsPerPage
      /// </summary>
      public int ToRow
      {
         // Exclusive end offset; page 3 at 25 rows gives 75, even past TotalRows.
         get { return (CurrentPage)*RowsPerPage; }
      }

      /// <summary>
      /// Use to load last logged activity page
      /// </summary>
      public void GoToLastPage()
      {
         // With no rows PageCount is 0, so page 1 is used to keep FromRow from going negative.
         CurrentPage = PageCount > 0 ? PageCount : 1;
         NavigationRequired = true;
      }

      public bool NavigationRequired { get; set; }
   }
}
