/*
 * Hosts the database text search form inside a user control and fills it edge to edge. The
 * constructor builds the form through Init, handing it the search session callbacks, the query
 * window opener and this control. Resize refreshes the form. Cleanup disposes it and empties the
 * control, so Init can build a new one.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Search.ToolWindow;

namespace SelsaRen.Search.Msvs
{
    public class TextSearchWraper : UserControl, IApexToolWindow
    {
        private DatabaseTextSearchForm m_searchControl;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Gets/Sets the search control
        /// </summary>
        public DatabaseTextSearchForm SearchControl
        {
            get
            {
                return m_searchControl;
            }
            set
            {
                m_searchControl = value;
            }
        }

        #region Constructors and Destructors

        public TextSearchWraper()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Disposes every child control still hosted, then the designer container, then the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            m_searchControl = null;
            while (Controls.Count > 0)
            {
                (Controls[0] as DatabaseTextSearchForm).Dispose();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Event handlers
        
        private void TextSearchWraper_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Skipped while no form is hosted, as after Cleanup.
        /// </summary>
        private void TextSearchWraper_Resize(object sender, EventArgs e)
        {
            if (m_searchControl != null)
                m_searchControl.Refresh();
        }

        #endregion

        #region Public operations

        /// <summary>
        /// Expects a hosted form; call Init afterwards to host a fresh one.
        /// </summary>
        public void Cleanup()
        {
            m_searchControl.Dispose();
            m_searchControl = null;
            Controls.Clear();
        }

        public void Init()
        {
            m_searchControl = new DatabaseTextSearchForm(SearchWindowSession.GetSearchSessions, SearchWindowSession.GetSearchNode, SearchWindowSession.NavigateToNode, Utils.OpenQueryWindow, this);

            m_searchControl.Dock = DockStyle.Fill;

            Controls.Add(m_searchControl);
        }
        #endregion

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "TextSearchWraper";
            Resize += new EventHandler(TextSearchWraper_Resize);
            ResumeLayout(false);
        }
    }
}
