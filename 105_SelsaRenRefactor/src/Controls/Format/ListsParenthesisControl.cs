using System.Windows.Forms;
using SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis;

namespace SelsaRen.Refactor.Controls.Format
{
    public partial class ListsParenthesisControl: UserControl
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public ListsParenthesisControl()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because lcLists and pcParenthesis are only created
            // there and would still be null before it.
            SetupHierarchy();
        }

        #endregion 

        #region Methods

        /// <summary>
        /// Setup Hierarchy
        /// </summary>
        protected void SetupHierarchy()
        {
            // Makes the parenthesis checkbox a child of the FormatLists option, tying the
            // parenthesis settings to the list formatting switch.
            lcLists.FormatLists.AddChild(pcParenthesis.FormatParenthesisCB);
        }

        #endregion 

        #region Properties

        /// <summary>
        /// Gets or sets info tip header text.
        /// </summary>
        [System.ComponentModel.Description("Gets or sets info tip header text.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue("List")]
        public string HeaderText
        {
            // Only the lists header is forwarded; the parenthesis sub-panel has its header hidden.
            get { return lcLists.HeaderText; }
            set { lcLists.HeaderText = value; }
        }

        /// <summary>
        /// Get access to the ListsControl
        /// </summary>
        public ListsControl Lists
        {
            // Returns the live child control, so changes made by the host show directly in this
            // panel.
            get { return lcLists; }
        }

        /// <summary>
        /// Get access to the ParenthesisControl
        /// </summary>
        public ParenthesisContol Parenthesis
        {
            get { return pcParenthesis; }
        }

        #endregion
    }
}
