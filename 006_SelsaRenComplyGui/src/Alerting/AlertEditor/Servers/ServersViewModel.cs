/*
 * Lists the servers an alert can target and keeps the alert's server set in step with the user's
 * choices. BuildPotentialServers gathers candidate ids from the main model, narrows them by alert
 * type, and wraps each matching server in an item view model. An item is pre-marked if the alert
 * already lists it. Each item's IsSelected change adds or removes its id on the alert,
 * revalidates, and tells the alert model that AffectedServers changed. The step is valid only
 * while the alert has at least one server.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Gui.Manage;
using SelsaRen.Comply.Gui.Resources;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Servers
{
    public class ServersViewModel : AlertEditorBaseViewModel
    {
        #region --------------------------Fields and Props------------------

        private ObservableCollection<AlertServerViewModel> m_potentialServers = new ObservableCollection<AlertServerViewModel>();

        #endregion ----------------------End Fields------------------------

        #region -------------------------Constructors-----------------------

        public ServersViewModel(Models.AlertViewModel model)
        {
            Model = model;
        }

        #endregion ----------------------End Constructors------------------

        #region -------------------------Properties-------------------------
        
        public override bool IsValid
        {
            get { return ValidateServers();}
        }
        
        public Models.AlertViewModel Model { get; set; }

        public ObservableCollection<AlertServerViewModel> PotentialServers
        {
            get { return m_potentialServers; }
            set
            {
                m_potentialServers = value;
                OnPropertyChanged("PotentialServers");
            }
        }
        
        #endregion ----------------------End Properties--------------------

        #region -------------------------Public methods---------------------

        public void BuildPotentialServers(MainViewModel mainModel)
        {
            // With no main model the current list is left as it is.
            if(mainModel == null)
            {
                return;
            }
            
            // The same collection instance is refilled, so existing bindings see the new items
            // without a property-changed notice.
            PotentialServers.Clear();
            List<InstanceId> serversIds = new List<InstanceId>();

            foreach(var server in mainModel.AuditingServers)
            {
                // A security-breach alert takes a BA-audited server; one that is not BA-audited
                // still reaches the last branch and is taken if it is audited. Database-integrity
                // alerts take every auditing server, and other types take audited ones.
                if(Model.Type == AlertType.SecurityBreach && server.IsBeingBAAudited)
                {
                    serversIds.Add(server.ServerId);
                }
                else if(Model.Type == AlertType.DatabaseIntegrity)
                {
                    serversIds.Add(server.ServerId);
                }
                else if (server.IsBeingAudited )
                {
                    serversIds.Add(server.ServerId);
                }
            }

            // CrdServer is added whatever the alert type; the compatibility filter that follows
            // may still drop it.
            serversIds.Add(mainModel.CrdServer.ServerId);
            var validServers = Alert.FilterCompatibleServers(Model.Type, serversIds);

           // Items are built from AllServers, not only the auditing ones, but only for ids that
           // passed the filter, and are sorted by access name before being added.
           mainModel.AllServers.Where(s => validServers.Contains(s.ServerId))
                .Select(
                    p =>
                    {
                        var alertServerViewModel = new AlertServerViewModel(p.ServerId, p.Configuration);
                        // The handler is attached here so later selection changes write through to
                        // Model.Alert.Servers.
                        alertServerViewModel.PropertyChanged += ServerOnPropertyChanged;
                        if(Model.Alert.Servers.Contains(alertServerViewModel.InstanceId))
                        {
                            alertServerViewModel.IsSelected = true;
                        }

                        return alertServerViewModel;
                        
                    })
                .OrderBy(o => o.InstanceId.Name.AccessName).ToList()
                .ForEach(PotentialServers.Add);
                
        }
        #endregion ----------------------End Public Methods----------------

        #region -------------------------Private Methods--------------------

        private void ServerOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            var server = sender as AlertServerViewModel;
            if(server == null)
            {
                return;
            }
            // Only IsSelected changes matter; other property changes on an item are ignored.
            if(propertyChangedEventArgs.PropertyName == @_<AlertServerViewModel>.GetName(p => p.IsSelected))
            {
                if(server.IsSelected)
                {
                    Model.Alert.Servers.Add(server.InstanceId);
                }
                else
                {
                    Model.Alert.Servers.Remove(server.InstanceId);
                }

                // Revalidating here refreshes the "select at least one server" error at once, not
                // only when IsValid is next read.
                ValidateServers();
                Model.OnPropertyChanged(@_<AlertViewModel>.GetName(p => p.AffectedServers));
            }
        }

        private bool ValidateServers()
        {
            string errorString = AlertingGuiStrings.AlertingWizard_Servers_Please_select_at_least_one_server;
            // The error is keyed under PotentialServers so it shows against the server list;
            // selecting any server clears it.
            if(!Model.Alert.Servers.Any())
            {
                AddError(@_<ServersViewModel>.GetName(p => p.PotentialServers), errorString);
                return false;
            }
            RemoveError(@_<ServersViewModel>.GetName(p => p.PotentialServers), errorString);
            return true;
        }
        #endregion ----------------------End Private Methods--------------
    }
}
