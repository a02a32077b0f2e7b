/*
 * Base page for a source control setup wizard. Its virtual members return defaults that derived
 * pages override: empty strings, image index -1, page type ConfirmMapping, and true from loading
 * and validation. The model-taking constructor stores the shared Model, fills the image list that
 * all pages share, and subscribes to the Model's SelectedDriverChanged event, which it forwards to
 * the OnSelectedDriverChanged hook. When the handle is destroyed and not merely recreated, the
 * page disposes the Model. Static helpers map a source control system name to a help file and
 * index.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl.UI.Forms;
using SelsaRen.Common.SourceControl.UI.Properties;
using SelsaRen.Common.SourceControl;
using BaseControl = SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login.BaseControl;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    internal class SCWizardPage : BaseControl
    {
        /// <summary>
        /// Set only by the protected constructor, so it is null when the parameterless constructor
        /// is used; OnHandleDestroyed checks for that null.
        /// </summary>
        protected readonly Model Model;
        /// <summary>
        /// Leaves Model null and subscribes to no event, so OnSelectedDriverChanged never fires for
        /// such a page.
        /// </summary>
        private SCWizardPage()
        {
            InitializeComponent();
        }

        protected SCWizardPage(Model model)
        {
            Model = model;
            InitializeComponent();

            //Get Image list
            s_imageList = FillImages();

            // Runs after the image list is filled; the handler only calls OnSelectedDriverChanged,
            // so derived pages react by overriding that method.
            Model.SelectedDriverChanged += ModelSelectedDriverChanged;
        }

        #region Methods

        /// <summary>
        /// Default returns true, which means this page has no options to load.
        /// </summary>
        public virtual bool LoadOptions()
        {
            return true;
        }

        #endregion Methods

        #region  Properties
        
        /// <summary>
        /// Returns the control's Name, which InitializeComponent sets to "SCWizardPage" unless
        /// something later renames the page.
        /// </summary>
        public string Key
        {
            get
            {
                return Name;
            }
        }
        
        private bool m_updateVisualStyle;

        public bool UpdateVisualStyle
        {
            get
            {
                return m_updateVisualStyle;
            }
            set
            {
                m_updateVisualStyle = value;
            }
        }

        public virtual string Caption
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual string Header
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual PageType PageType
        {
            get
            {
                return PageType.ConfirmMapping;
            }
        }

        /// <summary>
        /// Default returns true, which means this page has no input to check and nothing to save.
        /// </summary>
        public virtual bool ValidateAndSaveUserInput()
        {
            return true;
        }

        /// <summary>
        /// -1 lies outside the valid indexes 0 to 4 of the shared image list.
        /// </summary>
        public virtual int ImageIndex
        {
            get
            {
                return -1;
            }
        }

        public virtual bool IsAdvanced
        {
            get
            {
                return false;
            }
        }

        public virtual string HelpTopic
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual int HelpTopicIndex
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Every page returns the same static instance.
        /// </summary>
        internal ImageList ImagesList
        {
            get
            {
                return s_imageList;
            }
        }
        
        #endregion Properties

        protected virtual void OnSelectedDriverChanged()
        {
        }

        #region Events

        /// <summary>
        /// The shared Model is disposed when this page's handle goes away, but not while the
        /// handle is only being recreated and the page and the other pages still use the Model.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (Model != null && !RecreatingHandle)
            {
                Model.Dispose();
            }
            // The first collection queues unreachable finalizable objects, the wait runs their
            // finalizers, and the second collection reclaims what those finalizers released; this
            // runs on every handle destruction, including recreation.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            base.OnHandleDestroyed(e);
        }

        #endregion Events

        #region Static methods

        /// <summary>
        /// The comparison is case-sensitive, and Subversion is tested first, so a name containing
        /// both "Subversion" and "Team Foundation" gets the Subversion topic. A null scSystem
        /// throws.
        /// </summary>
        internal static string GetHelpTopic(bool nativeDriver, string scSystem)
        {
            if (scSystem.Contains("Subversion"))
            {
                return "Configure_Native_Subversion.htm";
            }

            if (scSystem.Contains("Team Foundation"))
            {
                return "Configure_Native_Team_Foundation_Server.htm";
            }

            //go to SC config if it's none of these
            return "Source_Control_Configuration.htm";
        }

        /// <summary>
        /// Uses the same match order as GetHelpTopic: 1 for Subversion, 3 for Team Foundation, 4
        /// for anything else.
        /// </summary>
        internal static int GetHelpTopicIndex(bool nativeDriver, string scSystem)
        {
            if (scSystem.Contains("Subversion"))
            {
                return 1;
            }

            if (scSystem.Contains("Team Foundation"))
            {
                return 3;
            }

            return 4;
        }

        #endregion Static methods

        #region Event handlers

        private void ModelSelectedDriverChanged(object sender, EventArgs e)
        {
            OnSelectedDriverChanged();
        }

        #endregion Event handlers

        #region Methods
        /// <summary>
        /// Adds images only while the list is empty, so constructing many pages does not duplicate
        /// them; the insertion order gives indexes 0 to 4. It returns the same instance, so the
        /// assignment in the constructor leaves the field unchanged.
        /// </summary>
        private ImageList FillImages()
        {
            if (s_imageList.Images.Count == 0)
            {
                s_imageList.Images.Add("Source_Control_Selection_16x16", Resources.Source_Control_Selection_16x16);
                s_imageList.Images.Add("Source_Control_Login_16x16", Resources.Source_Control_Login_16x16);
                s_imageList.Images.Add("Configure_Mappings_16x16", Resources.Configure_Mappings_16x16);
                s_imageList.Images.Add("Confirm_Mappings_16x16", Resources.Confirm_Mappings_16x16);
                s_imageList.Images.Add("EDIT_QUERY_MGR", Resources.EDIT_QUERY_MGR);
            }

            return s_imageList;
        }

        /// <summary>
        /// Disposes the designer container when one exists, then lets the base class release the
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Name = "SCWizardPage";
            Size = new Size(347, 243);
            ResumeLayout(false);
        }
        #endregion Methods

        #region Fields

        private IContainer components;

        /// <summary>
        /// Static, so one list is created for the type and shared by every page.
        /// </summary>
        private static ImageList s_imageList = new ImageList();
        #endregion Fields

    }
}
