/*
 * Base user control that, once loaded, walks its whole child control tree to lock layout
 * customization and switch layouts to DPI scaling, turns on column menus in grid views, then calls
 * an overridable language hook. Derived controls raise OptionsChanged through RaiseOptionsChanged,
 * which the flag field can silence.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Manage.UI.Classes;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;

namespace SelsaRen.Manage.UI.Controls
{
    /// <summary>
    /// Represents the base UI user control
    /// </summary>
    public class axBaseControl : XtraUserControl
    {
        #region member variables

        /// <summary>
        /// Clearing this makes RaiseOptionsChanged do nothing, suppressing OptionsChanged until it
        /// is set back to true.
        /// </summary>
        protected bool m_allowRaiseOptionsChanged = true;

        /// <summary>
        /// Occurs when one of the options is changed
        /// </summary>
        public event OptionsChangedEvent OptionsChanged;

        #endregion

        #region structure

        public axBaseControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so it replaces the 6x13 font-based dimensions set
            // there with 96x96.
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        }

        #endregion

        #region overriden

        protected virtual void ApplyUILanguage()
        { }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // The search is recursive, so layouts nested inside panels or other containers are
            // also found.
            foreach (LayoutControl lc in GetAllLayoutControls<LayoutControl>(this))
            {
                if (lc != null)
                {
                    lc.AllowCustomization = false;
                    lc.AutoScaleMode = AutoScaleMode.Dpi;
                }
            }

            foreach (GridControl gc in GetAllLayoutControls<GridControl>(this))
            {
                if (gc != null)
                {
                    foreach (BaseView bv in gc.Views)
                    {
                        // Views of any other kind are left unchanged.
                        if (bv is GridView)
                            (bv as GridView).OptionsMenu.EnableColumnMenu = true;
                        else if (bv is BandedGridView)
                            (bv as BandedGridView).OptionsMenu.EnableColumnMenu = true;
                    }
                }
            }


            // Called last, after base loading and the settings above, so overrides see the
            // adjusted controls.
            ApplyUILanguage();

        }

        /// <summary>Raises the <see cref="OptionsChanged" />  user control event.</summary>
        protected virtual void RaiseOptionsChanged()
        {
            if (m_allowRaiseOptionsChanged)
                OptionsChanged?.Invoke(); 
        }

        #endregion

        #region private methods

        /// <summary>
        /// Get all the layout controls from user control
        /// </summary>
        private IEnumerable<T> GetAllLayoutControls<T>(Control ctrl) where T : Control
        {
            // Depth-first: each matching child is yielded before its descendants, and matches
            // nested inside a match are returned too.
            foreach (Control c in ctrl.Controls)
            {
                if (c is T)
                    yield return c as T;

                foreach (T innerC in GetAllLayoutControls<T>(c))
                    yield return innerC;
            }
        }

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // axInventoryManageUserControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "axInventoryManageUserControl";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
