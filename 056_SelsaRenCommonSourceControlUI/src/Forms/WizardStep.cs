using SelsaRen.Common.SourceControl.UI.Controls;
using DevExpress.XtraBars.Navigation;

namespace SelsaRen.Common.SourceControl.UI.Forms
{
    /// <summary>
    /// A class that holds the controls for the steps along with the wizard page and to prevent discrepancy between names
    /// </summary>
    internal class WizardStep
    {
        /// <summary>
        /// A field to hold the control containing UI and the logic
        /// </summary>
        private readonly SCWizardPage m_page;

        /// <summary>
        /// Field to hold the navigation pages 
        /// </summary>
        private readonly NavigationPage m_tabPage;

        /// <summary>
        /// A field to hold the navigation elements in the accordion control
        /// </summary>
        private readonly AccordionControlElement m_node;

        /// <summary>
        /// A constructor that assigns the controls containing the logic to the created step
        /// </summary>
        /// <param name="scp"><see cref="SCWizardPage"/></param>
        /// <param name="np"><see cref="NavigationPage"/></param>
        /// <param name="n"><see cref="AccordionControlElement"/></param>
        public WizardStep(SCWizardPage scp, NavigationPage np, AccordionControlElement n)
        {
            // The three parts are stored together so a step found by any one of them gives the
            // matching other two, without looking them up by name. Arguments are not checked, so a
            // null is stored as given and later returned by the property.
            m_page = scp;
            // Every field is readonly and set only here, so a step never switches to another
            // navigation page or accordion node once built.
            m_tabPage = np;
            // Storing the accordion node here ties it to this step's navigation page, keeping the
            // side menu and the shown page paired.
            m_node = n;
        }

        /// <summary>
        /// A property to get the wizard user control containing step logic
        /// </summary>
        public SCWizardPage Page => m_page;

        /// <summary>
        /// A property to get the tab page for junction where navigation between steps is done
        /// </summary>
        public NavigationPage TabPage => m_tabPage;

        /// <summary>
        /// A property to get the accordion node for navigation between steps
        /// </summary>
        public AccordionControlElement Element => m_node;
    }
}
