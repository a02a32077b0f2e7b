using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Audit.UI.Shared.Reports
{
    /// <summary>
    /// Moves through the pages of a long list (alert history, report preview): first, previous, a page number the
    /// user may type, next and last. The owner keeps the page index; the pager reports which move was asked for.
    /// </summary>
    public class PagerControl : UserControl
    {
        public enum PageChangeType
        {
            FirstPage,
            PreviousPage,
            NextPage,
            LastPage,
            ManuallyEntered
        }

        private readonly Button m_first = new Button { Text = "|<", Width = 30 };
        private readonly Button m_previous = new Button { Text = "<", Width = 30 };
        private readonly TextBox m_page = new TextBox { Width = 40, TextAlign = HorizontalAlignment.Center };
        private readonly Label m_total = new Label { AutoSize = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Button m_next = new Button { Text = ">", Width = 30 };
        private readonly Button m_last = new Button { Text = ">|", Width = 30 };
        private int m_currentPage;
        private int m_totalPages;

        public event Action<PageChangeType> PageChange;

        /// <summary>The page number the user typed (1-based), read when a ManuallyEntered change is reported.</summary>
        public int PageIndexManuallyEntered { get; private set; }

        public PagerControl()
        {
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoSize = true };
            flow.Controls.AddRange(new Control[] { m_first, m_previous, m_page, m_total, m_next, m_last });
            Controls.Add(flow);

            m_first.Click += (s, e) => OnPageChange(PageChangeType.FirstPage);
            m_previous.Click += (s, e) => OnPageChange(PageChangeType.PreviousPage);
            m_next.Click += (s, e) => OnPageChange(PageChangeType.NextPage);
            m_last.Click += (s, e) => OnPageChange(PageChangeType.LastPage);
            m_page.KeyDown += Page_KeyDown;
            SetPagesInfo(0, 0);
        }

        /// <summary>Shows the current page of the total; the moves that lead nowhere are disabled.</summary>
        public void SetPagesInfo(int currentPage, int totalPages)
        {
            m_currentPage = currentPage;
            m_totalPages = totalPages;
            m_page.Text = currentPage.ToString();
            m_total.Text = "of " + totalPages;
            m_first.Enabled = m_previous.Enabled = currentPage > 1;
            m_next.Enabled = m_last.Enabled = currentPage < totalPages;
            m_page.Enabled = totalPages > 1;
        }

        private void Page_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;

            e.SuppressKeyPress = true;
            int page;
            if (int.TryParse(m_page.Text, out page) && page >= 1 && page <= m_totalPages)
            {
                PageIndexManuallyEntered = page;
                OnPageChange(PageChangeType.ManuallyEntered);
            }
            else
            {
                m_page.Text = m_currentPage.ToString();
            }
        }

        private void OnPageChange(PageChangeType change)
        {
            PageChange?.Invoke(change);
        }
    }
}
