/*
 * Chooses whether the log view covers a whole database or a single object.
 */
using System;
using SelsaRen.Activation.Permissions;
using SelsaRen.Common.SourceControl.UI.Controls.ViewLog;
using SelsaRen.SourceControl.Presentation.AddIn;
using SelsaRen.SourceControl.Presentation.AddIn.Dedicated;
using System.Windows.Forms;
using SelsaRen.Common.UI.Controls;
using SelsaRen.SourceControl.Domain.Enums;
using SelsaRen.SourceControl.Domain.Syncing;
using SelsaRen.SourceControl.Presentation.Actions;
using SelsaRen.SourceControl.Presentation.ObjectStatusForm;
using DevExpress.XtraEditors;
using SearchObject = SelsaRen.SourceControl.Domain.SearchObject.SearchObject;

namespace SelsaRen.SourceControl.Presentation.ViewLogs
{
    /// <summary>
    /// Database is 0 and Object is 1. A field of this type that has not been assigned therefore
    /// reads as Database.
    /// </summary>
    public enum ViewLogsType
    {
        Database,
        Object
    }
}
