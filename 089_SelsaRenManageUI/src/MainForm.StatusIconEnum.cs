/*
 * Declares, as part of the MainForm partial class, a private enum of five status values for server
 * and agent icons; being private and nested, it can be used only from code inside MainForm.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.Discovery;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes.CrashManager;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Enforce.Engine;
using SelsaRen.Enforce.Shared;
using SelsaRen.Manage.CRD;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Protocol;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Classes.Installers;
using SelsaRen.Manage.UI.Controls;
using SelsaRen.Manage.UI.Forms;
using SelsaRen.Manage.UI.Properties;
using SelsaRen.Updater;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Trace;
using Microsoft.Win32;
using System;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Xml.Serialization;
using SelsaRen.Common.Logging;
using Microsoft.SqlServer.Management.ExecutionEngine;
using SelsaRen.Manage.Correlation.Shared;
using SelsaRen.Manage.UI.Classes.Correlation;
using SelsaRen.Manage.UI.Extensions;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraCharts;
using DevExpress.XtraDialogs;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using SevenZipSharp;
using SevenZipSharp.Interface;
using SelsaRen.Common.Connection;
using AuditEngine = SelsaRen.Audit.Engine;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Classes;
using SelsaRen.Audit.Shared.Interfaces;
using SelsaRen.Common;
using SelsaRen.Common.Excel;
using SelsaRen.Manage.AuditActions;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Backup;
using SelsaRen.Backup.Enums;
using SelsaRen.Backup.Libraries;
using SelsaRen.Backup.Shared.Enums;
using SelsaRen.Manage.UI.TaskSchedulerHelpers;
using SelsaRen.Manage.UI.Properties;
using SelsaRen.Common.UI.Classes.CrashManager;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Misc;
using SelsaRen.Communications;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Extensions;
using SelsaRen.Manage.UI.Classes.Installers;
using SelsaRen.Manage.UI.Controls;
using SelsaRen.Manage.UI.Extensions;
using SelsaRen.Manage.UI.Forms;
using SelsaRen.Manage.UI.Helpers;
using SelsaRen.Manage.Unlogged;
using Newtonsoft.Json;
using Type = System.Type;
namespace SelsaRen.Manage.UI
{
    public partial class MainForm : RibbonForm
    {
        /// <summary>
        /// No explicit values are given, so the members take 0 to 4 in declaration order; any code
        /// that stores, casts or indexes by these numbers depends on that order, and inserting a
        /// member shifts every value after it.
        /// </summary>
        private enum StatusIconEnum
        {
            /// <summary>
            /// ServerOK is 0 and so also the enum's default value, which means an unassigned field
            /// or array slot of this type reads as ServerOK rather than as an unknown state.
            /// </summary>
            ServerOK,
            ServerError,
            /// <summary>
            /// Agent states come as an OK/Error pair, like the server states, at values 2 and 3.
            /// </summary>
            AgentOK,
            AgentError,
            /// <summary>
            /// ServerUnknown, at 4, sits after the agent values rather than beside the other server
            /// states, and there is no matching unknown value for the agent.
            /// </summary>
            ServerUnknown
        }
    }
}
