/*
 * Names the report parameters. Most members carry a DescriptionAttribute whose text comes from
 * Constants. StartTime, ServerName, Success and Operation have no description.
 */
using SelsaRen.Comply.Reports.Resources;
using System.ComponentModel;

namespace SelsaRen.Comply.Reports.Common.Enums
{
    public enum ParameterType
    {
        StartTime,
        ServerName,
        /// <summary>
        /// An attribute argument must be a compile-time constant, so each Constants member used
        /// here is a const string.
        /// </summary>
        [Description(Constants.ApplicationNameColumn)]
        ApplicationName,
        [Description(Constants.ClientHostNameColumn)]
        ClientHostName,
        [Description(Constants.LoginNameColumn)]
        LoginName,
        [Description(Constants.DatabaseNameColumn)]
        DatabaseName,
        Success,
        [Description(Constants.ObjectSchemaNameColumn)]
        ObjectSchemaName,
        [Description(Constants.ObjectNameColumn)]
        ObjectName,
        [Description(Constants.TextDataColumn)]
        TextData,
        Operation,
        [Description(Constants.EventSourceColumn)]
        EventSource
    }
}
