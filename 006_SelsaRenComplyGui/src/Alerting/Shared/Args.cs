/*
 * Defines event argument types for the alerting code. They carry the outcome of sending alert
 * updates with any error messages, log collection progress with the servers still remaining,
 * updated configurations with system settings, a removed server's instance id, and the editor view
 * model for an alert being edited. Each type only stores its constructor arguments in public
 * settable properties.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Comply.Gui.Alerting.AlertEditor;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Settings;

namespace SelsaRen.Comply.Gui.Alerting.Shared
{
    #region Eventargs

    public class AlertsUpdateStatusEventArgs : EventArgs
    {
        #region Constructor

        public AlertsUpdateStatusEventArgs(bool success, IEnumerable<string> errorMessages)
        {
            Success = success;
            // The single ErrorMessage property holds the whole sequence passed as errorMessages.
            ErrorMessage = errorMessages;
        }

        #endregion

        #region Properties

        public IEnumerable<string> ErrorMessage { get; set; }
        public bool Success { get; set; }

        #endregion
    }

    public class LogsCollectionProgressEventArgs : EventArgs
    {
        #region Constructor

        public LogsCollectionProgressEventArgs(bool isFinished, IEnumerable<InstanceId> remainingServers)
        {
            // The two values are stored as given, and neither is derived from the other.
            IsFinished = isFinished;
            RemainingServers = remainingServers;
        }

        #endregion

        #region Properties

        public bool IsFinished { get; set; }
        public IEnumerable<InstanceId> RemainingServers { get; set; }

        #endregion
    }

    public class ConfigurationsUpdatedEventArgs : EventArgs
    {
        public ConfigurationsUpdatedEventArgs(IEnumerable<ConfigurationInfo> configurations, SystemSettings systemSettings)
        {
            Configurations = configurations;
            SystemSettings = systemSettings;
        }

        public IEnumerable<ConfigurationInfo> Configurations { get; set; }
        public SystemSettings SystemSettings { get; set; }
    }

    public class ServerRemovedEventArgs : EventArgs
    {
        public ServerRemovedEventArgs(InstanceId instanceRemoved)
        {
            InstanceRemoved = instanceRemoved;
        }

        public InstanceId InstanceRemoved { get; set; }
    }

    public class AlertEditingEventArgs : EventArgs
    {
        public AlertEditingEventArgs(AlertEditorViewModel editorViewModel)
        {
            EditorViewModel = editorViewModel;
        }

        public AlertEditorViewModel EditorViewModel { get; set; }
    }

    #endregion
}
