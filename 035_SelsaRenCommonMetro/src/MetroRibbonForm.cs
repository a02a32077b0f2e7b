using System.Windows.Forms;

namespace SelsaRen.Common.Metro
{
    /// <summary>
    /// A Metro form that hosts a ribbon above its content, with a help provider for its
    /// controls.
    /// </summary>
    public class MetroRibbonForm : MetroForm
    {
        private readonly HelpProvider m_helpProvider = new HelpProvider();

        public HelpProvider HelpProvider
        {
            get { return m_helpProvider; }
        }

        /// <summary>
        /// Whether the form's icon is shown.
        /// </summary>
        public bool ShowImage
        {
            get { return ShowIcon; }
            set { ShowIcon = value; }
        }
    }
}
