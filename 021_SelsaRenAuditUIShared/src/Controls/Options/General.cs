using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Audit.UI.Shared.Classes;

namespace SelsaRen.Audit.UI.Shared.Controls.Options
{
    /// <summary>
    /// General page of Options dialog
    /// </summary>
    public partial class General : XtraUserControl
    {
        #region Fields

        //Field represents the model for this view
        private GeneralViewModel m_generalViewModel;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public General()
        {
            // Must run first, because it creates themeChooser and updateOptions.
            InitializeComponent();
            m_generalViewModel = new GeneralViewModel(ApplicationOptions.Instance);
            // Both controls edit the same options object, so Save writes both pages' choices
            // together.
            themeChooser.ThemeOptions = m_generalViewModel.Options;
            updateOptions.UpdaterOptions = m_generalViewModel.Options;
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Save changes made on 'General' page of Options
        /// </summary>
        public void Save()
        {
            m_generalViewModel.Save();
        }

        /// <summary>
        /// Sets default settings on SelsaRen Audit options
        /// </summary>
        public void SetDefaults()
        {
            m_generalViewModel.Options.SetDefaults();
            // Assigned again after SetDefaults so the controls show the reset values.
            themeChooser.ThemeOptions = m_generalViewModel.Options;
            updateOptions.UpdaterOptions = m_generalViewModel.Options;
        }
        
        #endregion
    }
}
