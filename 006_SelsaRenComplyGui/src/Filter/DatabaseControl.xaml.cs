/*
 * Sets up the database filter view: its operation-type sub-control gets the database operation
 * types as choices plus the model's selected types, and its objects sub-control gets the whole
 * model, before the base initialization runs.
 */
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Filter
{
    /// <summary>
    /// Interaction logic for DatabaseControl.xaml
    /// </summary>
    public partial class DatabaseControl : BaseDatabaseFilterControl
    {
        public DatabaseControl()
        {
            InitializeComponent();
        }

        protected override void ControlInitialize()
        {
            databaseOperationFilterControl.ControlInitialize(new HashSetEx<Comply.Shared.OperationType>(Comply.Shared.Event.Mappings.DatabaseOperationTypes), Model.OperationTypes);
            objectsControl.ControlInitialize(Model);

            base.ControlInitialize();
        }
    }
}
