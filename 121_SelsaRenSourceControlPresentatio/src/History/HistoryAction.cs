/*
 * Lists the kinds of change a history entry can record. Each value carries a Description attribute
 * with its display text.
 */
using SelsaRen.SourceControl.Domain.MigrationScripts.Models;
using SelsaRen.SourceControl.Presentation.ActionCenter.View;
using SelsaRen.SourceControl.Presentation.AddIn;
using SelsaRen.SourceControl.Presentation.Misc.Components;
using SelsaRen.SourceControl.Presentation.Properties;
using DevExpress.XtraGrid.Columns;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.Remoting;
using SelsaRen.Common.UI.Forms;
using HistoryModel = SelsaRen.SourceControl.Presentation.History.ViewModels.ChangeSetsViewModel;
using Properties = SelsaRen.SourceControl.Presentation.Properties;

namespace SelsaRen.SourceControl.Presentation.History
{
    [Flags]
    public enum HistoryAction
    {
        /// <summary>
        /// Added, Deleted and Modified have the explicit values 0, 1 and 2.
        /// </summary>
        [Description("Added")]
        Added = 0,
        [Description("Deleted")]
        Deleted = 1,
        [Description("Modified")]
        Modified = 2
    }

}
