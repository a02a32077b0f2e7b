/*
 * Hosts a database object search form as a child filling this control. The form is built when the
 * control first loads, not in the constructor. It gets the session lookup, node lookup and
 * navigation callbacks from SearchWindowSession, the query-window opener from Utils, and this
 * wrapper. Resizing then refreshes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Search.Ssms
{
    /// <summary>
    /// This is wraper class for standalone databse object search control
    /// </summary>
    public class ObjectSearchWraper : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        private UserControl m_searchControl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ObjectSearchWraper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ObjectSearchWraper";
            this.Load += new System.EventHandler(this.ObjectSearchWraper_Load);
            this.Resize += new System.EventHandler(this.ObjectSearchWraper_Resize);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Setting this only swaps the field: it neither adds the new control to Controls nor
        /// removes the one added in Load.
        /// </summary>
        public UserControl SearchControl
        {
            get { return m_searchControl; }
            set { m_searchControl = value; }
        }
        /// <summary>
        /// Default constructor
        /// </summary>
        public ObjectSearchWraper()
        {
            InitializeComponent();
        }

        private void ObjectSearchWraper_Load(object sender, EventArgs e)
        {
            // Load replaces any value set through SearchControl beforehand.
            m_searchControl = new DatabaseObjectSearchForm(SearchWindowSession.GetSearchSessions, SearchWindowSession.GetSearchNode, SearchWindowSession.NavigateToNode, Utils.OpenQueryWindow, this);
            m_searchControl.Dock = DockStyle.Fill;
            this.Controls.Add(m_searchControl);
        }

        private void ObjectSearchWraper_Resize(object sender, EventArgs e)
        {
            // Resize can fire before Load, while the field is still null.
            if (m_searchControl != null)
            {
                m_searchControl.Refresh();
            }
        }
    }

}
