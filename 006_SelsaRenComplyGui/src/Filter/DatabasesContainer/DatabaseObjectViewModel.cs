

/*
 * Base view model for a database entry, holding a database name and server id that are fixed at
 * construction. Its state hooks are empty virtual methods that derived view models can override.
 */
namespace SelsaRen.Comply.Gui.Filter.DatabasesContainer
{
    public class DatabaseObjectViewModel : BaseViewModel<DatabaseObjectViewModel>
    {
        public DatabaseObjectViewModel(string databaseName, InstanceId serverId)
        {
            DatabaseName = databaseName;
            ServerId = serverId;
        }

        public string DatabaseName { get; private set; }
        public InstanceId ServerId { get; private set; }

        /// <summary>
        /// On a plain instance, saving or rolling back state has no effect.
        /// </summary>
        public virtual void SaveState()
        { }

        public virtual void RollbackState()
        { }
    }
}
