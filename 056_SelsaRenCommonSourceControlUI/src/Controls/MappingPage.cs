/*
 * Wizard page that hosts a single MapFolders control docked to fill it. LoadOptions seeds the
 * control's root folder from the model's source control folder, and ValidateAndSaveUserInput
 * copies the control's map back into the model. Any change reported by the control resets the
 * model's recently mapped objects and flags the confirm mapping step for refresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl.UI.Controls;
using SelsaRen.Common.SourceControl.UI.Properties;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
  internal class MappingPage : SCWizardPage
  {
    private System.ComponentModel.IContainer components;
    private SelsaRen.Common.SourceControl.UI.Controls.MapFolders mapFolders;

    public MappingPage(Forms.Model model)
      : base(model)
    {
      this.InitializeComponent();
      // Skipped in design mode so the handler, which writes to the model, is not attached there.
      if (!this.DesignMode)
      {
        this.mapFolders.ModifiedChanged += new EventHandler(this.mapFolders_ModifiedChanged);
      }
    }
    internal MapFolders MapFolders
    {
      get { return mapFolders; }
    }
    public override string Caption
    {
      get { return GuiStrings.SCMappingPageConfigureMappings; }
    }

    public override string Header
    {
      get { return GuiStrings.SCMappingPageHeader; }
    }

    public override string Description
    {
      get { return GuiStrings.SCMappingPageDescription; }
    }

    public override PageType PageType
    {
      get { return PageType.Mapping; }
    }

    public override bool ValidateAndSaveUserInput()
    {
      // No validation happens here, so the page never blocks the wizard from moving on.
      Model.Map = mapFolders.Map;
      return true;
    }

    public override Int32 ImageIndex
    {
      // IndexOfKey gives -1 if the image list has no entry with this key.
      get { return ImagesList.Images.IndexOfKey("Configure_Mappings_16x16"); }
    }

    public override bool IsAdvanced
    {
      get { return false; }
    }

    public override string HelpTopic
    {
      get { return "Source_Control_Wizard_Third_Step.htm"; }
    }

    public override bool LoadOptions()
    {
      mapFolders.RootScriptFolder = Model.ConnectionInfo.SourceControlFolder;
      return true;
    }

    private void mapFolders_ModifiedChanged(object sender, EventArgs e)
    {
      Model.ResetRecentlyMappedObjects();
      Model.NeedRefreshConfirmMapping = true;
      // Clears the control's modified state once the model has been updated for this change.
      this.mapFolders.ResetModifiedInternal();
    }

    protected override void Dispose(bool disposing)
    {
      // components is never assigned in InitializeComponent, so it can be null here.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.mapFolders = new SelsaRen.Common.SourceControl.UI.Controls.MapFolders();
      this.SuspendLayout();
      // 
      // mapFolders
      // 
      this.mapFolders.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mapFolders.Location = new System.Drawing.Point(5, 15);
      this.mapFolders.Margin = new System.Windows.Forms.Padding(0);
      this.mapFolders.Name = "mapFolders";
      this.mapFolders.Size = new System.Drawing.Size(744, 546);
      this.mapFolders.TabIndex = 0;
      // 
      // MappingPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mapFolders);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "MappingPage";
      this.Padding = new System.Windows.Forms.Padding(5, 15, 3, 0);
      this.Size = new System.Drawing.Size(752, 561);
      this.ResumeLayout(false);
    }
  }
}
