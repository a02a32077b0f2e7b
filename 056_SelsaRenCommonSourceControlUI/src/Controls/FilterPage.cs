/*
 * Hosts a single ObjectFilter as a wizard page for configuring mappings, passing the shared Model
 * to the filter and subscribing the filter to the model's OnObjectsLoaded event so loaded objects
 * reach it. When the user finishes the page, the filter's Map is copied back into the Model. Any
 * edit in the filter resets the model's recently mapped objects and flags that the mapping
 * confirmation needs refreshing.
 */
namespace SelsaRen.Common.SourceControl.UI.Controls
{
    using SelsaRen.Common.SourceControl.UI.Core;
    using SelsaRen.Common.SourceControl.UI.Controls;
    using SelsaRen.Common.SourceControl.UI.Forms;
    using SelsaRen.Common.SourceControl.UI.Properties;
    using System;
    using System.ComponentModel;

    internal class FilterPage : SCWizardPage
    {
        private IContainer components;
        private ObjectFilter objectFilter;

        public FilterPage(Model model) : base(model)
        {
            this.InitializeComponent();
            // The modified-state handler is wired only outside design mode, because it reaches
            // into the Model, while the Model assignment and loading setup below run in both
            // modes.
            if (!base.DesignMode)
            {
                this.objectFilter.ModifiedChanged += new EventHandler(this.ObjectFilterModifiedChanged);
            }
            this.objectFilter.Model = model;
            // Loading is enabled before the model subscription, so the filter is prepared before
            // OnObjectsLoaded can call it.
            this.objectFilter.EnableLoadingObjects();
            model.OnObjectsLoaded += new EventHandler<ItemEventArgs>(this.objectFilter.OnObjectsLoaded);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.objectFilter = new ObjectFilter();
            base.SuspendLayout();
            this.objectFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objectFilter.Location = new System.Drawing.Point(5, 5);
            this.objectFilter.Margin = new System.Windows.Forms.Padding(0);
            this.objectFilter.Name = "objectFilter";
            this.objectFilter.Size = new System.Drawing.Size(0x2e8, 0x22c);
            this.objectFilter.TabIndex = 0;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.objectFilter);
            base.Margin = new System.Windows.Forms.Padding(0);
            base.Name = "FilterPage";
            base.Padding = new System.Windows.Forms.Padding(5, 5, 3, 0);
            base.Size = new System.Drawing.Size(0x2f0, 0x231);
            base.ResumeLayout(false);
        }

        internal SelsaRen.Common.SourceControl.UI.Controls.ObjectFilter ObjectFilter =>
            this.objectFilter;


        public override string Caption =>
            GuiStrings.SCMappingPageConfigureMappings;

        public override PageType PageType =>
            PageType.Mapping;


        /// <summary>
        /// Never blocks navigation: it always returns true after storing the filter's current Map
        /// on the Model.
        /// </summary>
        public override bool ValidateAndSaveUserInput()
        {
            base.Model.Map = this.objectFilter.Map;
            return true;
        }

        public override int ImageIndex =>
            ImagesList.Images.IndexOfKey("Configure_Mappings_16x16");

        public override bool IsAdvanced =>
            false;

        public override string HelpTopic =>
            "Source_Control_Wizard_Third_Step.htm";

        /// <summary>
        /// An edit makes earlier mapping results stale, so they are cleared and a refresh is
        /// requested. The filter's modified flag is then reset so that the next edit raises
        /// ModifiedChanged again.
        /// </summary>
        private void ObjectFilterModifiedChanged(object sender, EventArgs e)
        {
            Model.ResetRecentlyMappedObjects();
            Model.NeedRefreshConfirmMapping = true;
            objectFilter.ResetModifiedInternal();
        }
    }
}
