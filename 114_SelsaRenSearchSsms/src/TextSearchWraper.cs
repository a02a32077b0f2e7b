/*
 * Hosts a DatabaseTextSearchForm as a tool window control that fills the whole area. The
 * constructor first runs InitializeComponent, which wires the Load and Resize handlers, and then
 * Init, which creates the form with the search session callbacks and adds it as a child. Resize
 * refreshes the child. Dispose drops the reference and disposes every child control before the
 * base class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Search.ToolWindow;
using SelsaRen.Common.ExceptionReporter;

using SelsaRen.Search.Ssms.Properties;


namespace SelsaRen.Search.Ssms
{
    /// <summary>
    /// Wraper class fot SSMS tool window
    /// </summary>
    public class TextSearchWraper : UserControl, IApexToolWindow
    {
        /// <summary>
        /// Created by Init and shared by Resize, Cleanup and the SearchControl property.
        /// </summary>
        DatabaseTextSearchForm m_searchControl;

        private System.ComponentModel.IContainer components = null;

        #region Properties
        /// <summary>
        /// Search Form used in Tool Window
        /// </summary>
        public DatabaseTextSearchForm SearchControl
        {
            get { return m_searchControl; }
            set { m_searchControl = value; }
        }
        #endregion Properties

        /// <summary>
        /// Constructor
        /// </summary>
        public TextSearchWraper()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextSearchWraper_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Resize event, used to refresh the search control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextSearchWraper_Resize(object sender, EventArgs e)
        {
            //Update child control
            if (m_searchControl != null)
                m_searchControl.Refresh();
        }

        /// <summary>
        /// Cleans up the search control
        /// </summary>
        public void Cleanup()
        {
            // Disposes the form but keeps the field pointing to it.
            m_searchControl.Dispose();
        }

        #region IApexToolWindow Members

        /// <summary>
        /// Init 
        /// </summary>
        public void Init()
        {
            // The form receives the session list, node lookup and navigation callbacks from
            // SearchWindowSession, the query window opener and this wrapper.
            m_searchControl = new DatabaseTextSearchForm(SearchWindowSession.GetSearchSessions, SearchWindowSession.GetSearchNode, SearchWindowSession.NavigateToNode, Utils.OpenQueryWindow, this);
            m_searchControl.Dock = System.Windows.Forms.DockStyle.Fill;
            // Being a child control lets Dispose find and dispose the form through Controls.
            this.Controls.Add(m_searchControl);
        }

        /// <summary>
        /// Dispose resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            m_searchControl = null;

            // The loop ends because a disposed control leaves its parent's Controls collection, so
            // Count falls by one each time.
            while (Controls.Count > 0)
                (Controls[0] as DatabaseTextSearchForm).Dispose();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TextSearchWraper";
            this.Load += new System.EventHandler(this.TextSearchWraper_Load);
            this.Resize += new System.EventHandler(this.TextSearchWraper_Resize);
            this.ResumeLayout(false);
        }
    }
}
