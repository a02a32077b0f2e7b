using SelsaRen.Comply.Gui.Manage;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;
using System;
using System.Threading.Tasks;

namespace SelsaRen.Comply.Gui.Filter
{
    /// <summary>
    /// Main viewmodel for filter page
    /// </summary>
    public class MainFilterViewModel : BaseViewModel<MainFilterViewModel, ManageContainerViewModel>
    {
        /// <summary>
        /// No response for configuration saving will be retrieved after this amount of time passed
        /// </summary>
        private const int SEND_TIMEOUT = 90000;

        /// <summary>
        /// Filter view model
        /// </summary>
        public ItemMainFilterViewModel ItemMainFilterModel
        {
            get;
            private set;
        }

        /// <summary>
        /// Root filter view model
        /// </summary>
        public RootFilterViewModel RootMainFilterModel
        {
            get;
            private set;
        }

        /// <summary>
        /// Manage standard view model that recognize filter page
        /// </summary>
        public ManageContainerViewModel ManageContainerModel
        {
            get
            {
                return ParentModel;
            }
        }

        /// <summary>
        /// Main filter viewmodel. Decide whether to show the special
        /// filter for root server or main filter
        /// </summary>
        /// <param name="manageModel"></param>
        public MainFilterViewModel(ManageContainerViewModel manageModel)
            :base(manageModel)
        {
            // Exactly one child model is created and the other stays null, so every method below
            // must branch on the same RootInstanceId test before touching either property.
            if (manageModel.ServerId is RootInstanceId)
            {
                RootMainFilterModel = new RootFilterViewModel(this);
                // The child's dirty flag is mirrored upward so the page reports unsaved changes;
                // the false argument is passed through unchanged to WhenChangedExecute.
                RootMainFilterModel.Property(prop => prop.IsDirty)
                    .WhenChangedExecute((a, b) =>
                    {
                        IsDirty = a.IsDirty;
                    }, false);
            }
            else
            {
                ItemMainFilterModel = new ItemMainFilterViewModel(this);
                ItemMainFilterModel.Property(prop => prop.IsDirty)
                    .WhenChangedExecute((a, b) =>
                    {
                        IsDirty = a.IsDirty;
                    }, false);
            }

            // Records the initial switch state as the baseline that RollbackState restores and
            // dirty tracking compares against.
            SaveState();
        }

        /// <summary>
        /// Save filter switch state for every filter 
        /// </summary>
        public void SaveState()
        {
            if (ManageContainerModel.ServerId is RootInstanceId)
            {
                RootMainFilterModel.SaveState();
            }
            else
            {
                ItemMainFilterModel.SaveState();
            }
        }

        /// <summary>
        /// Rollback filter switch for every filter
        /// </summary>
        public void RollbackState()
        {
            if (ManageContainerModel.ServerId is RootInstanceId)
            {
                RootMainFilterModel.RollbackState();
            }
            else
            {
                ItemMainFilterModel.RollbackState();
            }
        }

        /// <summary>
        /// Save filter configuration
        /// </summary>
        /// <returns>True if operation was successful otherwise false</returns>
        public async Task<Tuple<bool, string>> Save()
        {
            if (ManageContainerModel.ServerId is RootInstanceId)
            {
                RootMainFilterModel.Save();
            }
            else
            {
                ItemMainFilterModel.Save();
            }

            // Local Save only updates the in-memory configuration; nothing is durable until the
            // server accepts it, so the saved switch state is not committed before this reply.
            var result = await SendConfiguration();

            // On failure the baseline is left untouched, so a later RollbackState still returns to
            // the last configuration the server accepted.
            if (result.Item1)
            {
                SaveState();
            }

            return result;
        }

        /// <summary>
        /// Validate main filter view model
        /// </summary>
        /// <returns></returns>
        public bool Validate()
        {
            if (ManageContainerModel.ServerId is RootInstanceId)
            {
                return RootMainFilterModel.Validate();
            }
            else
            {
                return ItemMainFilterModel.Validate();
            }
        }

        /// <summary>
        /// Sends message to the server to save filter for particular instance
        /// It waits Request to be finished otherwise returns error after 
        /// the send timeout
        /// </summary>
        /// <returns></returns>
        public async Task<Tuple<bool, string>> SendConfiguration()
        {
            // SendMessage blocks until a reply arrives or SEND_TIMEOUT (90000 ms, 90 seconds)
            // passes, so it runs on a worker task to keep the UI thread free while awaiting.
            var message = await Task.Factory.StartNew(SendMessage);

            if (message.Success)
            {
                // Cleared here as well as by the child model, because a successful send means the
                // server now matches what the user sees.
                IsDirty = false;
                // Success can still carry a warning text; it may be null when the server has
                // nothing to report.
                return Tuple.Create(true, message.Message.WarningMessage);
            }

            LogHelper.Log("Failed to save configuration on server. Error: {0}", message.FailureReason);
            // Failure returns no message; the reason is only written to the log, so callers must
            // show their own error text.
            return Tuple.Create(false, (string)null);
        }

        /// <summary>
        /// Send message that will save filter configuration for selected instance 
        /// </summary>
        /// <returns></returns>
        private ReplyMessage<CommUpdateConfigurationMessage> SendMessage()
        {
            string userName =
                    string.Concat(Environment.UserDomainName, "\\", Environment.UserName);

            if (ManageContainerModel.ServerId is RootInstanceId)
            {
                // The root server sends only its own auditing configuration wrapped in fresh
                // UiData, while an instance sends the container's whole configuration data.
                var data = new UiData
                {
                    RootAuditingConfiguration = ManageContainerModel.MainFilterModel.RootMainFilterModel.AdvancedFilter.ConfigurationSource
                };

                return SendMessage(new CommUpdateConfigurationMessage(new Configuration { Data = data }) { InstanceId = ManageContainerModel.ServerId, Username = userName }, SEND_TIMEOUT);
            }

            CommUpdateConfigurationMessage message =
                new CommUpdateConfigurationMessage(ManageContainerModel.Configuration) { InstanceId = ManageContainerModel.ServerId, Username = userName };

            return SendMessage(message, SEND_TIMEOUT);
        }
    }
}
