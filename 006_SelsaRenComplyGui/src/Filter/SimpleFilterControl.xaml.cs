/*
 * Connects the simple filter's child filter controls to the shared filter model. ControlInitialize
 * hands each child control its own part of Model: server operation types, databases, application
 * and login.
 */
using System.Windows.Controls;
using SelsaRen.Comply.Gui.Filter.DatabasesContainer;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;


namespace SelsaRen.Comply.Gui.Filter
{
    /// <summary>
    /// Interaction logic for SimpleFilterControl.xaml
    /// </summary>
    public partial class SimpleFilter
    {
        public SimpleFilter()
        {
            InitializeComponent();
        }

        protected override void ControlInitialize()
        {
            //delegates to be passed to method
            DatabaseControlViewModel f1(DatabaseObjectViewModel am) => new DatabaseControlViewModel(am.DatabaseName, am.ServerId);
            // The cast throws InvalidCastException for any DatabaseObjectViewModel that is not a
            // DatabaseControlViewModel, such as one f1 creates.
            DatabaseControlTabItem f2(DatabaseObjectViewModel am) => new DatabaseControlTabItem((DatabaseControlViewModel)am);

            // The available choices come from Mappings.ServerOperationTypes, while the selection
            // is bound to Model.OperationTypes.
            serverOperationFilterControl.ControlInitialize(
                new HashSetEx<OperationType>(Mappings.ServerOperationTypes, null, false),
                Model.OperationTypes,
                isSimpleFilterForServerOperations: true);
            databasesFilterControl.ControlInitialize(
                Model.DatabasesFilter, f2, f1);
            applicationFilterControl.ControlInitialize(Model.ApplicationFilter);
            loginFilterControl.ControlInitialize(Model.LoginFilter);
        }
    }
}
