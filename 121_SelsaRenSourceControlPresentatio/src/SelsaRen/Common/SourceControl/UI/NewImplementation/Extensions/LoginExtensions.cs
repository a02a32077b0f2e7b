// The gen-B login views' and pages' small extensions (the project path with and without its root sign, a model
// per protocol filled from the recent connections, the branch list, the fluent binding context, combo items).
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils.MVVM;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions
{
    public static class ProjectExtensions
    {
        public const string RootSign = "/";

        /// <summary>
        /// The project path as the editor shows it: led by the root sign.
        /// </summary>
        public static string ConvertToRootLead(this string project)
        {
            return RootSign + (project ?? string.Empty).StripRootSign();
        }

        /// <summary>
        /// The editor's project path as the model keeps it: without the root sign.
        /// </summary>
        public static string ConvertToNoRoot(this object project)
        {
            return (project as string).StripRootSign();
        }

        /// <summary>
        /// Keeps the project editor's text led by the root sign while the user edits it.
        /// </summary>
        public static void InitProjectValueManager(this ButtonEdit edit)
        {
            edit.TextChanged += (s, e) =>
            {
                if (!edit.Text.StartsWith(RootSign))
                {
                    edit.Text = edit.Text.ConvertToRootLead();
                    edit.SelectionStart = edit.Text.Length;
                }
            };
        }

        public static string StripRootSign(this string project)
        {
            return project?.TrimStart('/', '\\');
        }
    }

    public static class ConnectionInfoExtensions
    {
        /// <summary>
        /// A copy of the model for one protocol's page: the model itself where it already has that protocol, else the
        /// most recent connection of its type and that protocol, else the model's type with empty settings.
        /// </summary>
        public static SourceControlConnectionInfo FillSpecific(this SourceControlConnectionInfo model, SourceControlConnectionProtocol protocol)
        {
            var recent = model.Protocol == protocol ? model
                : RecentConnections.Instance.Connections.FirstOrDefault(c => c.SourceControlType == model.SourceControlType && c.Protocol == protocol)
                ?? new SourceControlConnectionInfo { SourceControlType = model.SourceControlType, LocalRootPath = model.LocalRootPath };
            var specific = recent.Clone();
            specific.Protocol = protocol;
            return specific;
        }

        /// <summary>
        /// Fills the model's empty settings from the most recent connection of its type and protocol.
        /// </summary>
        public static void FillRecent(this SourceControlConnectionInfo model)
        {
            var recent = RecentConnections.Instance.Connections.FirstOrDefault(c => c.SourceControlType == model.SourceControlType && c.Protocol == model.Protocol);
            if (recent == null)
            {
                return;
            }
            model.RepositoryPath = model.RepositoryPath ?? recent.RepositoryPath;
            model.RelativeProjectPath = model.RelativeProjectPath ?? recent.RelativeProjectPath;
            model.Username = model.Username ?? recent.Username;
            model.Host = model.Host ?? recent.Host;
            model.Depot = model.Depot ?? recent.Depot;
            model.Workspace = model.Workspace ?? recent.Workspace;
        }
    }

    public static class BranchesExtensions
    {
        /// <summary>
        /// Lists the repository's branches (through the link's driver) in the combo, keeping the chosen one.
        /// </summary>
        public static void UpdateBranchesList(this ComboBoxEdit comboBox, SourceControlConnectionInfo model)
        {
            var branch = model.ActiveBranch;
            comboBox.Properties.Items.Clear();
            comboBox.Properties.Items.AddRange(SourceControlDriver.Driver(model).GetAllBranches().ToArray());
            comboBox.EditValue = branch;
        }
    }

    public static class MvvmExtensions
    {
        public static MVVMContextFluentAPI<TViewModel> FluentApi<TViewModel>(this TViewModel viewModel, IContainer components) where TViewModel : class
        {
            var context = new MVVMContext(components);
            context.SetViewModel(typeof(TViewModel), viewModel);
            return context.OfType<TViewModel>();
        }

        public static MVVMContextFluentAPI<TViewModel> FluentApi<TViewModel>(this System.Windows.Forms.Control view, TViewModel viewModel, IContainer components) where TViewModel : class
        {
            return viewModel.FluentApi(components);
        }
    }

    public static class ImageListExtensions
    {
        public static ImageComboBoxItem AsImageList(this string value)
        {
            return new ImageComboBoxItem(value, value, -1);
        }

        public static ImageComboBoxItem[] AsImageList<T>(this IEnumerable<T> values)
        {
            return values.Select(v => new ImageComboBoxItem(v?.ToString(), v, -1)).ToArray();
        }
    }
}
