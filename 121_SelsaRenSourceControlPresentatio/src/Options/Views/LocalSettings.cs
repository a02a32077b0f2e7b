/*
 * Hosts one object-filter editor per linked database below a server and database selector, for
 * either global or local settings depending on the view model it is built with. Choosing a
 * database looks up its editor and model in two dictionaries keyed by the same LinkDatabaseInfo,
 * creating both on the first visit, and shows that editor alone in the panel. Changing server only
 * empties the panel, so the cached editors survive. Save and ShowSaveDialog then act on every
 * cached editor or model, not only the visible one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Options.Models;
using SelsaRen.SourceControl.Presentation.Options.Utils;
using SelsaRen.SourceControl.Presentation.Options.ViewModels;
using SelsaRen.SourceControl.Presentation.Options.Views.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using ObjectFilter = SelsaRen.SourceControl.Presentation.Options.Views.Filtering.ObjectFilter;

namespace SelsaRen.SourceControl.Presentation.Options.Views
{
    public class LocalSettings : XtraUserControl, IManualUpdateOptions, IValidateOnTabOpen
    {
        /// <summary>
        /// Editor cache per database, filled lazily by DatabaseChanged; its keys are also set in
        /// m_models.
        /// </summary>
        private readonly Dictionary<LinkDatabaseInfo, ObjectFilter> m_controls = 
            new Dictionary<LinkDatabaseInfo, ObjectFilter>();
        /// <summary>
        /// View models per database; each editor created in DatabaseChanged shares its model with
        /// this map.
        /// </summary>
        private readonly Dictionary<LinkDatabaseInfo, FilterViewModel> m_models = 
            new Dictionary<LinkDatabaseInfo, FilterViewModel>();
        /// <summary>
        /// Fixed at construction; chooses the model type for new databases and which link check
        /// ValidateOnTabOpen applies.
        /// </summary>
        private readonly bool m_IsGlobal;

        private IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup Root;
        private ServerAndDatabaseControl serverAndDatabaseControl1;
        private LayoutControlItem layoutControlItem1;
        private PanelControl panelControl1;
        private LayoutControlItem layoutControlItem3;

        public LocalSettings(FilterViewModel model)
        {
            m_IsGlobal = model is GlobalFilterViewModel;
            InitializeComponent();
            Dock = DockStyle.Fill;
            // Only a database already selected during initialization gets the caller's model; it
            // is replaced by a fresh model if DatabaseChanged later creates that database's
            // editor.
            if (serverAndDatabaseControl1.LinkDatabaseInfo != null)
            {
                m_models[serverAndDatabaseControl1.LinkDatabaseInfo] = model;
            }
            serverAndDatabaseControl1.DatabaseChanged += ServerAndDatabaseControl1_DatabaseChanged;
            serverAndDatabaseControl1.ServerChanged += ServerAndDatabaseControl1_ServerChanged;
            serverAndDatabaseControl1.ShowOnlyShared = model is GlobalFilterViewModel;
        }

        /// <summary>
        /// Lists only modified databases in the prompt, yet passes the answer to every model so
        /// each can save or discard consistently.
        /// </summary>
        public DialogResult ShowSaveDialog()
        {
            List<string> databases = 
                m_models
                    .Values.Where(d => d.HasModification())
                    .Select(d => d.CurrentSession.DatabaseName)
                    .ToList();
            DialogResult dialogResult = FilterViewModel.ShowSaveSettingsDialog(databases);
            m_models.Values.ForEach(m => m.SaveSettings(dialogResult));
            return dialogResult;
        }

        /// <summary>
        /// Controls.Clear detaches without disposing, so editors stay cached in m_controls for
        /// reuse.
        /// </summary>
        private void ServerAndDatabaseControl1_ServerChanged(object sender, EventArgs e)
        {
            panelControl1.Controls.Clear();
        }

        /// <summary>
        /// Example: with global true, new databases get GlobalFilterViewModel; otherwise
        /// ObjectFilterViewModel.
        /// </summary>
        private FilterViewModel GetDataModel(bool global)
        {
            if (global)
            {
                return new GlobalFilterViewModel();
            }
            return new ObjectFilterViewModel();
        }

        public void ClearModels()
        {
            // Editors in m_controls are dropped with their models, so reselecting a database
            // builds a new editor and model; the panel is emptied so no stale editor stays
            // visible.
            m_models.Clear();
            panelControl1.Controls.Clear();
            m_controls.Values.ForEach(c => c.Dispose());
            m_controls.Clear();
        }

        private void ServerAndDatabaseControl1_DatabaseChanged(object sender, EventArgs e)
        {
            // The dictionaries reject a null key, so this handler relies on a database being
            // selected when it fires.
            LinkDatabaseInfo databaseInfo = serverAndDatabaseControl1.LinkDatabaseInfo;
            // A missing key leaves objectFilter null, which is what triggers creating a new
            // editor.
            m_controls.TryGetValue(databaseInfo, out ObjectFilter objectFilter);
            if (objectFilter == null)
            {
                var fvm = GetDataModel(m_IsGlobal);
                // Stored before the editor is built so the editor and m_models hold the same model
                // instance.
                m_models[databaseInfo] = fvm;
                ObjectFilter newFilter = new ObjectFilter(databaseInfo.DatabaseInfo.CurrentSession, fvm);
                m_controls.Add(databaseInfo, newFilter);
                RefreshPanel(newFilter);
                return;
            }
            RefreshPanel(objectFilter);
        }

        /// <summary>
        /// Clearing first keeps at most one editor in the panel.
        /// </summary>
        private void RefreshPanel(Control objectFilter)
        {
            panelControl1.Controls.Clear();
            panelControl1.Controls.Add(objectFilter);
        }

        public void Save()
        {
            // Saves every editor visited this session, including ones not currently shown.
            m_controls.ForEach(x => x.Value.Save());
        }

        public bool ValidateOnTabOpen()
        {
            // Global settings need a shared link, local settings any link; on failure the user is
            // told which tab is unavailable and false is returned.
            if (m_IsGlobal)
            {
                bool result = CurrentSessionHelper.Instance.IsSharedLinked;
                if (!result)
                {
                    MetroMessage.Info(
                        ParentForm,
                        string.Format(Properties.GUIStrings.UNAVAILABLE_SHARED_TAB, "Global settings")
                    );
                }

                return result;
            }
            else
            {
                bool result = CurrentSessionHelper.Instance.IsAnyLinked;
                if (!result)
                {
                    MetroMessage.Info(
                        ParentForm,
                        string.Format(Properties.GUIStrings.UNAVAILABLE_TAB, "Local settings")
                    );
                }
                return result;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The selector's layout item is held at exactly 65 pixels high by equal min and max
        /// heights with custom constraints, leaving the rest to the editor panel.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl1 = new LayoutControl();
            panelControl1 = new PanelControl();
            Root = new LayoutControlGroup();
            layoutControlItem3 = new LayoutControlItem();
            serverAndDatabaseControl1 = new ServerAndDatabaseControl();
            layoutControlItem1 = new LayoutControlItem();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)panelControl1).BeginInit();
            ((ISupportInitialize)Root).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(panelControl1);
            layoutControl1.Controls.Add(serverAndDatabaseControl1);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(419, 0, 650, 400);
            layoutControl1.Root = Root;
            layoutControl1.Size = new Size(372, 370);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // panelControl1
            // 
            panelControl1.BorderStyle = BorderStyles.NoBorder;
            panelControl1.Location = new Point(5, 65);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(367, 306);
            panelControl1.TabIndex = 6;
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1, layoutControlItem3 });
            Root.Name = "Root";
            Root.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 3);
            Root.Size = new Size(372, 370);
            Root.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = panelControl1;
            layoutControlItem3.Location = new Point(0, 65);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(-5, 0, 0, -4);
            layoutControlItem3.Size = new Size(362, 302);
            layoutControlItem3.TextSize = new Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // serverAndDatabaseControl1
            // 
            serverAndDatabaseControl1.Location = new Point(12, 2);
            serverAndDatabaseControl1.Margin = new System.Windows.Forms.Padding(0);
            serverAndDatabaseControl1.Name = "serverAndDatabaseControl1";
            serverAndDatabaseControl1.ShowOnlyShared = false;
            serverAndDatabaseControl1.ShowOnlyTFS = false;
            serverAndDatabaseControl1.Size = new Size(358, 61);
            serverAndDatabaseControl1.TabIndex = 4;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = serverAndDatabaseControl1;
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.MaxSize = new Size(0, 65);
            layoutControlItem1.MinSize = new Size(5, 65);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(362, 65);
            layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // LocalSettings
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(layoutControl1);
            Name = "LocalSettings";
            Size = new Size(372, 370);
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)panelControl1).EndInit();
            ((ISupportInitialize)Root).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ResumeLayout(false);
        }
    }
}
