/*
 * Declares the delegate through which a script's text is handed to code that opens it.
 */
using System.Linq.Expressions;
using System.Windows.Forms;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.BusinessObjects;
using SelsaRen.SourceControl.Domain.CommonModels.BusinessObjects;
using SelsaRen.SourceControl.Domain.MigrationScripts;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Options.SC_GUI;
using SelsaRen.SourceControl.Domain.SourceControlServer;
using SelsaRen.SourceControl.Presentation.ActionCenter.ViewModel;
using SelsaRen.SourceControl.Presentation.ObjectStatusForm;
using SelsaRen.SourceControl.Presentation.Options.Views;
using SelsaRen.SourceControl.Presentation.Properties;
using GCheckInOut = SelsaRen.SourceControl.Domain.GCheckInOut;
using DataGridViewCheckBoxCell = System.Windows.Forms.DataGridViewCheckBoxCell;
using ObjectStatusDataSource = SelsaRen.SourceControl.Presentation.ObjectStatusForm.ObjectStatusDataSource;
using static SelsaRen.SourceControl.Presentation.EventHandlerHelper;
using Label = SelsaRen.SourceControl.Domain.BusinessObjects.Label;
using SelsaRen.Common.UI.Controls;
using SelsaRen.SourceControl.Domain.SearchObject;
using SelsaRen.SourceControl.Presentation.Misc.Classes;

namespace SelsaRen.SourceControl.Presentation.ObjectSyncForm
{
    /// <summary>
    /// Handlers receive only the script text, with no sender or event arguments. Any caller that
    /// raises it must supply the whole script as one string.
    /// </summary>
    public delegate void OpenScriptHandler(string script);
}
