/*
 * A wizard page that lets the user choose how to reach source control: through a native driver
 * picked from a combo box, or through a working folder. The constructor fills the combo with the
 * drivers that are not of the working-folder type. In normal mode it also connects the model to
 * the database; in diff mode it hides the working-folder option. LoadOptions restores the choice
 * from Model.ConnectionInfo, and the accordion handler clears one option when the other is picked.
 * ValidateAndSaveUserInput writes the chosen driver and a connection info back to the Model. The
 * TFS policy-checking controls appear only for a TFS driver under one product name.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.Forms;
using SelsaRen.Common.SourceControl.UI.Properties;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraLayout.Utils;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using DevExpress.XtraEditors.Controls;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    internal class SelectDriverPage : SCWizardPage
    {        
        /// <summary>
        /// IsDiff is assigned before InitializeComponent and before the combo is filled because
        /// selecting the first combo item below raises SelectedIndexChanged, and
        /// UpdateTfsPolicyChecking reads IsDiff.
        /// </summary>
        public SelectDriverPage(Model model, bool isDiff = false) : base(model)
        {
            IsDiff = isDiff;

            InitializeComponent();

            SetIcons();

            // Designer hosting stops here, so the driver collection and the database are not
            // touched at design time.
            if (DesignMode)
                return;

            //Init the combo with Native SC settings
            cmbNative.Properties.Items.Clear();
            // Sorting is off while items are added and switched on once the list is complete.
            cmbNative.Properties.Sorted = false;

            //Add only compatible drivers to the list
            foreach (SourceControlDriver driver in SourceControlDriverCollection.GetDrivers())
            {
                if (driver.Descriptor.SourceControlType != SCNativeType.WorkingFolder)
                {
                    // The item value is the driver object itself, which is why cmbNative.EditValue
                    // can later be cast back to SourceControlDriver.
                    cmbNative.Properties.Items.Add(driver.Descriptor.UniqueName, driver, 0);
                }
            }

            if (cmbNative.Properties.Items.Count > 0)
            {
                cmbNative.Properties.Sorted = true;
                // Setting the index runs CmbNativeSelectedIndexChanged, so the TFS controls get
                // their first visibility here, and the Git clean-up there can run if Model.Driver
                // is already a Git driver.
                cmbNative.SelectedIndex = 0;
            }

            if (!IsDiff)
            {
                Model.ConnectToDatabase();
            }
            else
            {
                // In diff mode only the native option is offered.
                layoutControlItemAccordionControlWorkingFolder.Visibility = LayoutVisibility.Never;
            }

            accordionControlNative.StyleController = null;
            accordionControlWorkingFolder.StyleController = null;
            // The bold tag is markup in the element text, and the two newlines leave a blank line
            // between the title and the description.
            accBtnNative.Text = string.Format("<b>Native</b>{0}{0}{1}", Environment.NewLine, GuiStrings.NATIVE_CONN_DESCRIPTION);
            accBtnWorkingFolder.Text = string.Format("<b>Working folder</b>{0}{0}{1}", Environment.NewLine, GuiStrings.WORKING_FOLDER_DESC);

            // Native is the default choice until LoadOptions or the user changes it.
            accordionControlNative.SelectedElement = accBtnNative;

            if (isDiff)
            {
                // In diff mode the native block is shrunk to the element height, with a minimum 5
                // pixels taller, since the working-folder block below is hidden.
                layoutControlItemAccordionControlNative.Height = accBtnNative.Height;
                layoutControlItemAccordionControlNative.MinSize = new System.Drawing.Size(layoutControlItemAccordionControlNative.MinSize.Width, accBtnNative.Height + 5);
                accordionControlNative.MinimumSize = new System.Drawing.Size(accordionControlNative.Width, accBtnNative.Height);
            }
            
            // Caps the combo width at 150 pixels scaled for DPI, replacing the designer's 200; a
            // maximum height of 0 leaves the height unlimited.
            cmbNative.MaximumSize = new System.Drawing.Size(HighDpi.GetSizeDpiScaled(150), 0);
        }

        #region Overrides
        public override string Caption
        {
            get
            {
                return GuiStrings.SCSourceControlSelection;
            }
        }

        public override string Header
        {
            get
            {
                return GuiStrings.SCSourceControlSelection;
            }
        }

        public override string Description
        {
            get
            {
                return GuiStrings.SCSelectTypeLongHeader;
            }
        }

        public override PageType PageType
        {
            get
            {
                return PageType.SelectDriver;
            }
        }

        public override int ImageIndex
        {
            get
            {
                // IndexOfKey returns -1 when the image list has no such key.
                return ImagesList.Images.IndexOfKey("Source_Control_Selection_16x16");
            }
        }

        public override bool IsAdvanced
        {
            get { return false; }
        }

        public override string HelpTopic
        {
            get
            {
                // The help topic follows the text of the driver currently shown in the combo.
                return GetHelpTopic(true, cmbNative.Text);
            }
        }

        public override int HelpTopicIndex
        {
            get
            {
                return GetHelpTopicIndex(true, cmbNative.Text);
            }
        }

        /// <summary>
        /// Unique name of the chosen driver, set by ValidateAndSaveUserInput and used as the key
        /// prefix when filtering recent connections.
        /// </summary>
        public string Type { get; set; }

        public bool TfsPolicyChecking { get; set; }

        public bool IsDiff { get; set; }

        #endregion

        /// <summary>
        /// Returns false after logging and showing the error if anything throws; both catch
        /// branches behave the same.
        /// </summary>
        public override bool ValidateAndSaveUserInput()
        {
            try
            {
                // The working-folder accordion decides the branch; any other state counts as
                // native.
                if (accordionControlWorkingFolder.SelectedElement == accBtnWorkingFolder)
                {
                    Model.Driver = SourceControlDriverCollection.GetWorkingFolderDriver();
                    Type = SourceControlDriverCollection.GetWorkingFolderDriver().Descriptor.UniqueName;
                }                
                else
                {
                    // EditValue is null if no combo item is selected, leaving Model.Driver null.
                    Model.Driver = cmbNative.EditValue as SourceControlDriver;
                    Type = cmbNative.Text;
                }

                TfsPolicyChecking = cbTfsPolicyChecking.Checked;

                ScConnectionInfo connInfo = null;
                // Keeps recent connections whose key starts with Type, in the order of
                // Model.RecentConnections, and stores that list on the model.
                List<ScConnectionInfo> connInfoList = Model.RecentConnections.Where((item) => item.Key.StartsWith(Type)).
                    Select(keyValuePair => keyValuePair.Value).ToList();
                Model.ConnectionInfoList = connInfoList;
                // The first match is taken as the last-used connection, so the order of
                // RecentConnections decides which one is reused.
                ScConnectionInfo lastUsed = connInfoList.FirstOrDefault();
                if (lastUsed != null)
                {
                    // A stored connection is reused only when it is native, or in diff mode
                    // whatever its kind.
                    if (lastUsed.IsNative || IsDiff)
                    {
                        connInfo = lastUsed;
                        // The reused object is the same instance held in ConnectionInfoList, so
                        // the new policy flag is visible there too.
                        connInfo.TfsPolicyChecked = TfsPolicyChecking;
                    }
                }
                // No usable stored connection: start a fresh native one for the chosen type.
                if (connInfo == null)
                {
                    connInfo = new ScConnectionInfo
                    {
                        IsNative = true,
                        SourceControlType = Type,
                        TfsPolicyChecked = TfsPolicyChecking
                    };
                }
                // Init receives the connection plus the model's Azure and Amazon flags.
                Model.ConnectionInfo.Init(connInfo, Model.IsAzure(), Model.IsAmazon());
            }
            catch (SourceControlErrorException ex)
            {
                Logger.Exception(ex);
                ShowException(ex);
                return false;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                ShowException(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public override bool LoadOptions()
        {
            ImageComboBoxItem cbItem = null;
            cbTfsPolicyChecking.Checked = Model.ConnectionInfo.TfsPolicyChecked;

            // A stored type equal to the working-folder driver's unique name selects the
            // working-folder option and skips the combo.
            if (Model.ConnectionInfo.SourceControlType == SourceControlDriverCollection.GetWorkingFolderDriver().Descriptor.UniqueName)
            {
                SetWorkingFolderSelected();
            }
            else
            {
                foreach (ImageComboBoxItem item in cmbNative.Properties.Items)
                {
                    // Case-insensitive match of each item value's string form against the stored
                    // type; the first match wins.
                    if (String.Equals(item.Value.ToString(), Model.ConnectionInfo.SourceControlType, StringComparison.InvariantCultureIgnoreCase))
                    {
                        cbItem = item;
                        break;
                    }
                }

                // With an empty combo nothing is selected and the TFS controls are left as they
                // were.
                if (cmbNative.Properties.Items.Count > 0)
                {
                    if (cbItem != null)
                    {
                        cmbNative.SelectedItem = cbItem;
                    }
                    else
                    {
                        // An unknown stored type falls back to the first driver in sorted order.
                        cmbNative.SelectedIndex = 0;
                    }

                    // Called directly so the TFS controls match the selection even when the index
                    // did not change and no SelectedIndexChanged fires.
                    UpdateTfsPolicyChecking();
                }
            }   
            
            return true;
        }

        /// <summary>
        /// Disables the combo but not the policy checkbox; the accordion handler disables that
        /// separately.
        /// </summary>
        private void SetWorkingFolderSelected()
        {
            accordionControlWorkingFolder.SelectedElement = accBtnWorkingFolder;
            accordionControlNative.SelectedElement = null;
            cmbNative.Enabled = false;
        }

        /// <summary>
        /// Drives the same handler the accordion uses, with a null sender, so selection and enabled
        /// states stay consistent.
        /// </summary>
        public void SelectNative()
        {
            AccordionControlSelectedElementChanged(null, new SelectedElementChangedEventArgs(accBtnNative));
        }

        public void SelectWorkingFolder()
        {
            AccordionControlSelectedElementChanged(null, new SelectedElementChangedEventArgs(accBtnWorkingFolder));
        }

        /// <summary>
        /// Shared by both accordions; it tells the elements apart by their Name, which must match
        /// the names set in InitializeComponent.
        /// </summary>
        private void AccordionControlSelectedElementChanged(object sender, SelectedElementChangedEventArgs e)
        {
            AccordionControlElement selectedElement = e.Element;
            // A cleared selection is ignored.
            if (selectedElement == null)
            {
                return;
            }

            string name = selectedElement.Name;
            if (name == "accBtnNative")
            {
                accordionControlNative.SelectedElement = accBtnNative;
                accordionControlWorkingFolder.SelectedElement = null;
                cmbNative.Enabled = true;
                cbTfsPolicyChecking.Enabled = true;
            }
            else if (name == "accBtnWorkingFolder")
            {
                SetWorkingFolderSelected();
                // Policy checking does not apply to a working folder.
                cbTfsPolicyChecking.Enabled = false;
            }
        }

        private void CmbNativeSelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTfsPolicyChecking();

            // Tests Model.Driver, the driver saved by ValidateAndSaveUserInput, not the item just
            // picked in the combo.
            if (Model?.Driver?.Descriptor?.SourceControlType == SCNativeType.GIT)
            {
                // remove both state in Implementor data folder and UI data folder
                // before change to work with Git repos
                Model.Driver.Implementor.Logout();
                if (Directory.Exists(Model.LocalDataFolder))
                {
                    var di = new DirectoryInfo(Model.LocalDataFolder);
                    // The root's attributes are reset first; the recursive call resets the root
                    // and its contents again before deleting.
                    di.Attributes = FileAttributes.Normal;
                    DeleteDirectoryWithReadOnlyFiles(di);
                }
            }
        }

        /// <summary>
        /// Deletes depth-first: children are removed before their directory, each reset to Normal
        /// so read-only entries can be deleted.
        /// </summary>
        private void DeleteDirectoryWithReadOnlyFiles(FileSystemInfo fileSystemInfo)
        {
            try
            {
                if (fileSystemInfo is DirectoryInfo directoryInfo)
                {
                    foreach (FileSystemInfo childInfo in directoryInfo.GetFileSystemInfos())
                    {
                        DeleteDirectoryWithReadOnlyFiles(childInfo);
                    }
                }
                fileSystemInfo.Attributes = FileAttributes.Normal;
                fileSystemInfo.Delete();
            }
            catch
            {
                try
                {
                    fileSystemInfo.Attributes = FileAttributes.Normal;
                    fileSystemInfo.Delete();
                }
                catch
                {
                    ShowMessage("DeleteDirectoryWithReadOnlyFiles: Problem deleting file '" + fileSystemInfo.FullName + "'.");
                }
            }
        }

        /// <summary>
        /// The policy checkbox and its info icon are visible only when the selected driver is TFS
        /// and the product name equals that exact string.
        /// </summary>
        private void UpdateTfsPolicyChecking()
        {
            SourceControlDriver selectedDriver = cmbNative.EditValue as SourceControlDriver;
            bool isTfs = selectedDriver != null && selectedDriver.Descriptor.SourceControlType == SCNativeType.TFS;
            // In diff mode only the two policy items are toggled; the spacers around them stay as
            // designed.
            if (IsDiff)
            {
                if (isTfs && ProductInfoInternal.ProductName == "SelsaRen Source Control")
                {
                    layoutControlItemCbTfsPolicyChecking.Visibility = LayoutVisibility.Always;
                    layoutControlItemPbPolicyChecking.Visibility = LayoutVisibility.Always;
                }
                else
                {
                    layoutControlItemCbTfsPolicyChecking.Visibility = LayoutVisibility.Never;
                    layoutControlItemPbPolicyChecking.Visibility = LayoutVisibility.Never;
                }
            }
            else
            {
                if (isTfs && ProductInfoInternal.ProductName == "SelsaRen Source Control")
                {
                    layoutControlItemCbTfsPolicyChecking.Visibility = LayoutVisibility.Always;
                    layoutControlItemPbPolicyChecking.Visibility = LayoutVisibility.Always;
                    emptySpaceItem2.Visibility = LayoutVisibility.Always;
                    emptySpaceItem10.Visibility = LayoutVisibility.Always;
                }
                else
                {
                    layoutControlItemCbTfsPolicyChecking.Visibility = LayoutVisibility.Never;
                    layoutControlItemPbPolicyChecking.Visibility = LayoutVisibility.Never;
                    emptySpaceItem2.Visibility = LayoutVisibility.Never;
                    emptySpaceItem10.Visibility = LayoutVisibility.Never;
                    // With the policy row hidden, the working-folder block gets a top padding of 8
                    // in place of the designer's 7.
                    layoutControlItemAccordionControlWorkingFolder.Padding = new Padding(2, 0, 8, 2);
                }
            }
        }

        private void PbPolicyCheckingMouseHover(object sender, EventArgs e)
        {
            // Only a WinForms control sender can carry the tooltip; anything else is ignored.
            System.Windows.Forms.Control control = sender as System.Windows.Forms.Control;
            if (control == null)
            {
                return;
            }

            // Wraps the policy help text via StringHelper.WordWrap with 35 and an empty string as
            // its other arguments, then attaches it to the hovered control.
            string wrappedString = StringHelper.WordWrap(GuiStrings.TFS_POLICY_CHECKING, 35, string.Empty);
            toolTipPolicyChecking.SetToolTip(control, wrappedString);
            // The tooltip stays up for 10000 ms, that is 10 seconds.
            toolTipPolicyChecking.AutoPopDelay = 10000;
        }

        private void SetIcons()
        {
            // Large images go on the two accordion choices, a small one on the policy info icon.
            accBtnNative.Image = Icons.Puppet.Large();
            pbPolicyChecking.Image = Icons.Info.Small();
            accBtnWorkingFolder.Image =  Icons.FolderText.Large();
        }

        #region Component Designer generated code

        /// <summary>
        /// Owns the tooltip controller, so disposing it in Dispose releases the tooltip too.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        internal AccordionControlCustom accordionControlNative;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElementNative;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAccordionControlNative;
        private AccordionControlCustom accordionControlWorkingFolder;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElementWorkingFolder;
        /// <summary>
        /// Public so code outside the page can reach the driver combo.
        /// </summary>
        public DevExpress.XtraEditors.ImageComboBoxEdit cmbNative;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCmbNative;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAccordionControlWorkingFolder;
        internal DevExpress.XtraBars.Navigation.AccordionControlElement accBtnNative;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accBtnWorkingFolder;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraEditors.CheckEdit cbTfsPolicyChecking;
        private DevExpress.XtraEditors.PictureEdit pbPolicyChecking;
        private DevExpress.Utils.ToolTipController toolTipPolicyChecking;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCbTfsPolicyChecking;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemPbPolicyChecking;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;

        /// <summary>
        /// Disposes the component container only on an explicit dispose, then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires both accordions to AccordionControlSelectedElementChanged,
        /// the combo to CmbNativeSelectedIndexChanged and the info icon's hover to the tooltip
        /// handler. The policy checkbox and icon start with Visible set to false.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.accordionControlWorkingFolder = new AccordionControlCustom();
            this.accordionControlElementWorkingFolder = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accBtnWorkingFolder = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.cmbNative = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.accordionControlNative = new AccordionControlCustom();
            this.accordionControlElementNative = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accBtnNative = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.cbTfsPolicyChecking = new DevExpress.XtraEditors.CheckEdit();
            this.pbPolicyChecking = new DevExpress.XtraEditors.PictureEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemAccordionControlNative = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemCmbNative = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemAccordionControlWorkingFolder = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemCbTfsPolicyChecking = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemPbPolicyChecking = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.toolTipPolicyChecking = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accordionControlWorkingFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbNative.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accordionControlNative)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTfsPolicyChecking.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPolicyChecking.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAccordionControlNative)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCmbNative)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAccordionControlWorkingFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCbTfsPolicyChecking)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPbPolicyChecking)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.accordionControlWorkingFolder);
            this.layoutControl1.Controls.Add(this.cmbNative);
            this.layoutControl1.Controls.Add(this.accordionControlNative);
            this.layoutControl1.Controls.Add(this.cbTfsPolicyChecking);
            this.layoutControl1.Controls.Add(this.pbPolicyChecking);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(761, 347, 685, 480);
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(489, 396);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // accordionControlWorkingFolder
            // 
            this.accordionControlWorkingFolder.AllowItemSelection = true;
            this.accordionControlWorkingFolder.AnimationType = DevExpress.XtraBars.Navigation.AnimationType.Simple;
            this.accordionControlWorkingFolder.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accordionControlElementWorkingFolder});
            this.accordionControlWorkingFolder.Location = new System.Drawing.Point(6, 116);
            this.accordionControlWorkingFolder.MinimumSize = new System.Drawing.Size(0, 60);
            this.accordionControlWorkingFolder.Name = "accordionControlWorkingFolder";
            this.accordionControlWorkingFolder.Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.accordionControlWorkingFolder.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Hidden;
            this.accordionControlWorkingFolder.ShowGroupExpandButtons = false;
            this.accordionControlWorkingFolder.Size = new System.Drawing.Size(483, 60);
            this.accordionControlWorkingFolder.StyleController = this.layoutControl1;
            this.accordionControlWorkingFolder.TabIndex = 7;
            this.accordionControlWorkingFolder.Text = "accordionControlWorkingFolder";
            this.accordionControlWorkingFolder.SelectedElementChanged += new DevExpress.XtraBars.Navigation.SelectedElementChangedEventHandler(this.AccordionControlSelectedElementChanged);
            // 
            // accordionControlElementWorkingFolder
            // 
            this.accordionControlElementWorkingFolder.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accBtnWorkingFolder});
            this.accordionControlElementWorkingFolder.Expanded = true;
            this.accordionControlElementWorkingFolder.HeaderVisible = false;
            this.accordionControlElementWorkingFolder.Name = "accordionControlElementWorkingFolder";
            this.accordionControlElementWorkingFolder.Text = "Element2";
            // 
            // accBtnWorkingFolder
            // 
            this.accBtnWorkingFolder.Height = 60;
            this.accBtnWorkingFolder.Name = "accBtnWorkingFolder";
            this.accBtnWorkingFolder.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accBtnWorkingFolder.Text = "Working Folder";
            // 
            // cmbNative
            // 
            this.cmbNative.Location = new System.Drawing.Point(149, 54);
            this.cmbNative.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.cmbNative.MaximumSize = new System.Drawing.Size(200, 0);
            this.cmbNative.MinimumSize = new System.Drawing.Size(150, 22);
            this.cmbNative.Name = "cmbNative";
            this.cmbNative.Properties.AutoHeight = false;
            this.cmbNative.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbNative.Size = new System.Drawing.Size(150, 22);
            this.cmbNative.StyleController = this.layoutControl1;
            this.cmbNative.TabIndex = 6;
            this.cmbNative.SelectedIndexChanged += new System.EventHandler(this.CmbNativeSelectedIndexChanged);
            // 
            // accordionControlNative
            // 
            this.accordionControlNative.AllowItemSelection = true;
            this.accordionControlNative.AnimationType = DevExpress.XtraBars.Navigation.AnimationType.Simple;
            this.accordionControlNative.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accordionControlElementNative});
            this.accordionControlNative.Location = new System.Drawing.Point(6, 2);
            this.accordionControlNative.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.accordionControlNative.MinimumSize = new System.Drawing.Size(0, 50);
            this.accordionControlNative.Name = "accordionControlNative";
            this.accordionControlNative.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Hidden;
            this.accordionControlNative.ShowGroupExpandButtons = false;
            this.accordionControlNative.Size = new System.Drawing.Size(483, 50);
            this.accordionControlNative.StyleController = this.layoutControl1;
            this.accordionControlNative.TabIndex = 4;
            this.accordionControlNative.Text = "accordionControlNative";
            this.accordionControlNative.SelectedElementChanged += new DevExpress.XtraBars.Navigation.SelectedElementChangedEventHandler(this.AccordionControlSelectedElementChanged);
            // 
            // accordionControlElementNative
            // 
            this.accordionControlElementNative.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accBtnNative});
            this.accordionControlElementNative.Expanded = true;
            this.accordionControlElementNative.HeaderVisible = false;
            this.accordionControlElementNative.Name = "accordionControlElementNative";
            this.accordionControlElementNative.Text = "Element1";
            // 
            // accBtnNative
            // 
            this.accBtnNative.Height = 60;
            this.accBtnNative.Name = "accBtnNative";
            this.accBtnNative.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accBtnNative.Text = "Native";
            // 
            // cbTfsPolicyChecking
            // 
            this.cbTfsPolicyChecking.AutoSizeInLayoutControl = true;
            this.cbTfsPolicyChecking.Location = new System.Drawing.Point(123, 87);
            this.cbTfsPolicyChecking.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.cbTfsPolicyChecking.Name = "cbTfsPolicyChecking";
            this.cbTfsPolicyChecking.Properties.AutoWidth = true;
            this.cbTfsPolicyChecking.Properties.Caption = "Check-in policies active";
            this.cbTfsPolicyChecking.Size = new System.Drawing.Size(132, 19);
            this.cbTfsPolicyChecking.StyleController = this.layoutControl1;
            this.cbTfsPolicyChecking.TabIndex = 10;
            this.cbTfsPolicyChecking.Visible = false;
            // 
            // pbPolicyChecking
            // 
            this.pbPolicyChecking.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbPolicyChecking.Location = new System.Drawing.Point(255, 87);
            this.pbPolicyChecking.Margin = new System.Windows.Forms.Padding(0, 5, 3, 3);
            this.pbPolicyChecking.Name = "pbPolicyChecking";
            this.pbPolicyChecking.Properties.AllowFocused = false;
            this.pbPolicyChecking.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbPolicyChecking.Properties.Appearance.Options.UseBackColor = true;
            this.pbPolicyChecking.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbPolicyChecking.Properties.ShowMenu = false;
            this.pbPolicyChecking.Size = new System.Drawing.Size(20, 20);
            this.pbPolicyChecking.StyleController = this.layoutControl1;
            this.pbPolicyChecking.TabIndex = 11;
            this.pbPolicyChecking.Visible = false;
            this.pbPolicyChecking.MouseHover += new System.EventHandler(this.PbPolicyCheckingMouseHover);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemAccordionControlNative,
            this.layoutControlItemCmbNative,
            this.layoutControlItemAccordionControlWorkingFolder,
            this.emptySpaceItem3,
            this.layoutControlItemCbTfsPolicyChecking,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.layoutControlItemPbPolicyChecking,
            this.emptySpaceItem6,
            this.emptySpaceItem4,
            this.emptySpaceItem10});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 2, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(489, 396);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItemAccordionControlNative
            // 
            this.layoutControlItemAccordionControlNative.Control = this.accordionControlNative;
            this.layoutControlItemAccordionControlNative.Location = new System.Drawing.Point(4, 0);
            this.layoutControlItemAccordionControlNative.MinSize = new System.Drawing.Size(50, 50);
            this.layoutControlItemAccordionControlNative.Name = "layoutControlItemAccordionControlNative";
            this.layoutControlItemAccordionControlNative.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 0, 0, 0);
            this.layoutControlItemAccordionControlNative.Size = new System.Drawing.Size(485, 50);
            this.layoutControlItemAccordionControlNative.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemAccordionControlNative.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemAccordionControlNative.TextVisible = false;
            // 
            // layoutControlItemCmbNative
            // 
            this.layoutControlItemCmbNative.Control = this.cmbNative;
            this.layoutControlItemCmbNative.Location = new System.Drawing.Point(24, 50);
            this.layoutControlItemCmbNative.Name = "layoutControlItemCmbNative";
            this.layoutControlItemCmbNative.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItemCmbNative.Size = new System.Drawing.Size(277, 28);
            this.layoutControlItemCmbNative.Text = "Source control system: ";
            this.layoutControlItemCmbNative.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItemCmbNative.TextSize = new System.Drawing.Size(113, 13);
            this.layoutControlItemCmbNative.TextToControlDistance = 10;
            // 
            // layoutControlItemAccordionControlWorkingFolder
            // 
            this.layoutControlItemAccordionControlWorkingFolder.Control = this.accordionControlWorkingFolder;
            this.layoutControlItemAccordionControlWorkingFolder.Location = new System.Drawing.Point(4, 107);
            this.layoutControlItemAccordionControlWorkingFolder.MinSize = new System.Drawing.Size(50, 60);
            this.layoutControlItemAccordionControlWorkingFolder.Name = "layoutControlItemAccordionControlWorkingFolder";
            this.layoutControlItemAccordionControlWorkingFolder.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 0, 7, 2);
            this.layoutControlItemAccordionControlWorkingFolder.Size = new System.Drawing.Size(485, 61);
            this.layoutControlItemAccordionControlWorkingFolder.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemAccordionControlWorkingFolder.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemAccordionControlWorkingFolder.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 168);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(489, 226);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemCbTfsPolicyChecking
            // 
            this.layoutControlItemCbTfsPolicyChecking.Control = this.cbTfsPolicyChecking;
            this.layoutControlItemCbTfsPolicyChecking.Location = new System.Drawing.Point(122, 78);
            this.layoutControlItemCbTfsPolicyChecking.Name = "layoutControlItemCbTfsPolicyChecking";
            this.layoutControlItemCbTfsPolicyChecking.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 7, 2);
            this.layoutControlItemCbTfsPolicyChecking.Size = new System.Drawing.Size(133, 29);
            this.layoutControlItemCbTfsPolicyChecking.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemCbTfsPolicyChecking.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(301, 50);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(0, 26);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(1, 26);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(188, 28);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(277, 78);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(212, 29);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemPbPolicyChecking
            // 
            this.layoutControlItemPbPolicyChecking.Control = this.pbPolicyChecking;
            this.layoutControlItemPbPolicyChecking.ImageOptions.ImageToTextDistance = 15;
            this.layoutControlItemPbPolicyChecking.Location = new System.Drawing.Point(255, 78);
            this.layoutControlItemPbPolicyChecking.Name = "layoutControlItemPbPolicyChecking";
            this.layoutControlItemPbPolicyChecking.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 7, 2);
            this.layoutControlItemPbPolicyChecking.Size = new System.Drawing.Size(22, 29);
            this.layoutControlItemPbPolicyChecking.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemPbPolicyChecking.TextVisible = false;
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(4, 50);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(20, 28);
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem4.MaxSize = new System.Drawing.Size(4, 0);
            this.emptySpaceItem4.MinSize = new System.Drawing.Size(4, 10);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(4, 168);
            this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem10
            // 
            this.emptySpaceItem10.AllowHotTrack = false;
            this.emptySpaceItem10.Location = new System.Drawing.Point(4, 78);
            this.emptySpaceItem10.Name = "emptySpaceItem10";
            this.emptySpaceItem10.Size = new System.Drawing.Size(118, 29);
            this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            // 
            // SelectDriverPage
            // 
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl1);
            this.Name = "SelectDriverPage";
            this.Size = new System.Drawing.Size(489, 396);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.accordionControlWorkingFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbNative.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accordionControlNative)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTfsPolicyChecking.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPolicyChecking.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAccordionControlNative)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCmbNative)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAccordionControlWorkingFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCbTfsPolicyChecking)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPbPolicyChecking)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
