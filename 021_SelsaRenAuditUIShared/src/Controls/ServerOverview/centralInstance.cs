using DevExpress.XtraEditors;

namespace SelsaRen.Audit.UI.Shared.Controls.ServerOverview
{
    /// <summary>
    /// Generates central and global elements in the central instance element of the server overview page
    /// </summary>
    public partial class centralInstance : XtraUserControl
    {
        /// <summary>
        /// Main model of the server overview page
        /// </summary>
        ServerOverviewViewModel m_model = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public centralInstance()
        {
            InitializeComponent();

            // The memo item starts hidden so only the text editor's item takes the last-operation
            // row until LoadUI decides which one to show.
            lciMemoLastOperationText.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        /// <summary>
        /// Initializes UI elements
        /// </summary>
        public void LoadUI()
        {
            //first layout item is bigger and it is used for purpose of better formatting of the last operation exception text
            global.LoadUI();
            central.LoadUI();

            // SetModel must run before LoadUI, otherwise m_model is still null here and this line
            // throws.
            seLastOperationText.Text = m_model.LastOperationText;
            // Both items are reset on every call, so a later call with non-empty text hides the
            // placeholder shown by an earlier empty one.
            lciMemoLastOperationText.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            lciLastOperationText.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

            //if the last operation exception text is empty, than it is missleading to show the text editor with empty text
            if (string.IsNullOrEmpty(seLastOperationText.Text))
            {
                // An empty or null text swaps the editor item for the memo item, which carries a
                // fixed placeholder note instead of a blank editor.
                lciLastOperationText.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                lciMemoLastOperationText.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                meLastOperationText.Text = "Not available for the specific last operation";
            }
        }

        /// <summary>
        /// Sets the main model
        /// </summary>
        /// <param name="model"></param>
        public void SetModel(ServerOverviewViewModel model)
        {
            // The model is kept here and passed on to the global and central panels, so all three
            // read the same instance.
            m_model = model;

            global.SetModel(model);
            central.SetModel(model);
        }
    }
}
