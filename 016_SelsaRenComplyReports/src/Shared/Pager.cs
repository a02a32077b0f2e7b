using SelsaRen.Comply.Reports.Shared;
using System;

namespace SelsaRen.Comply.Reports.Shared
{
	//Class for the paging of the grid
	public class Pager : NotifyPropertyChanged<Pager>
	{
		#region Fields
		private long m_totalRows;
		private int m_rowsPerPage;
		private int m_currentPage; 
		#endregion

		#region Properties
		/// <summary>
		/// Total rows
		/// </summary>
		public long TotalRows
		{
			get
			{
				return m_totalRows;
			}
			set
			{
				// PageCount depends on this value, so its change is raised too.
				m_totalRows = value;
				OnPropertyChanged(p => p.TotalRows);
				OnPropertyChanged(p => p.PageCount);
			}
		}

        /// <summary>
        /// Rows per page
        /// </summary>
        public int RowsPerPage
		{
			get
			{
				return m_rowsPerPage;
			}
			set
			{
				// Paging window and page count all derive from this, so each dependent change is
				// raised.
				m_rowsPerPage = value;
				OnPropertyChanged(p => p.RowsPerPage);
				OnPropertyChanged(p => p.PageCount);
				OnPropertyChanged(p => p.FromRow);
				OnPropertyChanged(p => p.ToRow);
			}
		}

        /// <summary>
        /// Current page number
        /// </summary>
        public int CurrentPage
		{
			get
			{
				return m_currentPage;
			}
			set
			{
				m_currentPage = value;
				OnPropertyChanged(p => p.CurrentPage);
				OnPropertyChanged(p => p.FromRow);
				OnPropertyChanged(p => p.ToRow);
			}
		}

		/// <summary>
		/// Page count - calculates the total number of pages based on rows per page, and the total rows
		/// </summary>
		public int PageCount
		{
			get
			{
				// Float division then ceiling: 45 rows at 20 per page gives 3 pages, and 0 total
				// rows gives 0 pages. A zero RowsPerPage gives infinity or NaN before the int
				// cast.
				return (int)Math.Ceiling((float)TotalRows / (float)RowsPerPage);
			}
		}



		/// <summary>
		/// From row - gets the number of the first row on the current page
		/// </summary>
		public int FromRow
		{
			get
			{
				// Zero-based offset of the page's first row: page 3 at 20 per page gives 40.
				// CurrentPage is treated as one-based.
				return (CurrentPage - 1) * RowsPerPage;
			}
		}



		/// <summary>
		/// To row - gets the number of the last row on the current page
		/// </summary>
		public int ToRow
		{
			get
			{
				// Exclusive end of the page window, page 3 at 20 per page gives 60, and it is not
				// clamped to TotalRows.
				return CurrentPage * RowsPerPage;
			}
		} 
		#endregion

		/// <summary> 
		/// Gets the last page number 
		/// </summary> 
		/// <returns>Last page number</returns> 
		public int GetLastPageNumber()
		{
            // With no rows the last page is still 1, never 0.
            if (this.PageCount <= 0)
            {
                return 1;
            }
			return this.PageCount;
		}

		/// <summary> 
		/// Goes to the last page
		/// </summary> 
		public void GoToLastPage()
		{
			this.CurrentPage = this.PageCount > 0 ? this.PageCount : 1;
			// Set after CurrentPage so the flag is raised once the page has already moved.
			this.NavigationRequired = true;
		}

		/// <summary>
		/// Navigation required
		/// </summary>
		public bool NavigationRequired { get; set; }
	}
}
