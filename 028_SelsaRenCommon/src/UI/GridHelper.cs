using Janus.Windows.GridEX;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Selects and checks the rows of a grid.
    /// </summary>
    public class GridHelper
    {
        private readonly GridEX m_grid;

        /// <param name="grid">The grid whose rows are selected and checked</param>
        /// <param name="checkRows">Passed as true by its caller; what it switches is not known from the callers, so it is kept unused</param>
        public GridHelper(GridEX grid, bool checkRows)
        {
            m_grid = grid;
        }

        public void SelectAll()
        {
            m_grid.SelectAll();
        }

        public void CheckAll(bool isChecked)
        {
            foreach (GridEXRow row in m_grid.GetRows())
                row.IsChecked = isChecked;
        }

        public void CheckSelected(bool isChecked)
        {
            foreach (GridEXRow row in m_grid.GetRows())
            {
                if (row.Selected)
                    row.IsChecked = isChecked;
            }
        }
    }
}
