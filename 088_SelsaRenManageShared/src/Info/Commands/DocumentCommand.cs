using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info.Utils;
using SelsaRen.Manage.Shared.Properties;
using SelsaRen.Manage.Shared.ViewModels.SettingsViewModels;
using PageOrientation = SelsaRen.Common.Documenter.PageOrientation;
using PageSize = SelsaRen.Common.Documenter.PageSize;

namespace SelsaRen.Manage.Shared.Info.Commands
{
    /// <summary>
    /// Scheduled documentation job: the servers or snapshots to document, the sections (DocumentationFilters),
    /// the output folder, file name template and format, page size, orientation and custom header/footer.
    /// </summary>
    [DataContract]
    public class DocumentCommand : CommandInfo
    {
        public override string Action => "Documentation";

        [DataMember(EmitDefaultValue = false)]
        public override string CommandTargetInfo { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int CustomTextIndex { get; set; }

        public override string Description => "Documentation of " + CommandTargetInfo;

        [DataMember(EmitDefaultValue = false)]
        public DocumentationFilters DocumentationFilters { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int FileFormatIndex { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string FileName { get; set; }

        /// <summary>
        /// The document written by the last run.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string FilePath { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<string> Filters { get; set; }

        public override string MaintainedServers { get; set; }

        public override string Message { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int OrientationIndex { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string OutputFolder { get; set; }

        public string ReturnName
        {
            get { return ScheduleName; }
            set { ScheduleName = value; }
        }

        [DataMember(EmitDefaultValue = false)]
        public override string ScheduleName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<SqlServerInfo> Servers { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int SizeIndex { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string TextFooter { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string TextHeader { get; set; }

        public override List<SqlServerInfo> RefreshedServers { get; set; }

        public override void Cancel()
        {
        }

        /// <summary>
        /// Documents through DocumentationUtils in the format FileFormatIndex picks (the order of the output control's list:
        /// help file, HTML, Word 97, Word 2007, PDF); FilePath is the document written.
        /// </summary>
        public override JobResultEnum Execute(Action<int> progressChanged = null)
        {
            try
            {
                DocumentationOutputViewModel outputSettings = new DocumentationOutputViewModel
                {
                    btnEditFolder = OutputFolder,
                    axVariablesFilename = FileName,
                    txtTextHeader = TextHeader,
                    txtTextFooter = TextFooter,
                    cmbCustomText = (CustomTextPosition)CustomTextIndex,
                    PageOrientation = (PageOrientation)OrientationIndex,
                    PageSize = (PageSize)SizeIndex
                };

                string result;
                switch (FileFormatIndex)
                {
                    case 1:
                        result = DocumentationUtils.Instance.GenerateDocumentationHtml(Servers, DocumentationFilters, outputSettings, null);
                        break;
                    case 2:
                        result = DocumentationUtils.Instance.GenerateDocumentationDoc(Servers, DocumentationFilters, outputSettings, null);
                        break;
                    case 3:
                        result = DocumentationUtils.Instance.GenerateDocumentationDocx(Servers, DocumentationFilters, outputSettings, null);
                        break;
                    case 4:
                        result = DocumentationUtils.Instance.GenerateDocumentationPdf(Servers, DocumentationFilters, outputSettings, null);
                        break;
                    default:
                        result = DocumentationUtils.Instance.GenerateDocumentationChm(Servers, DocumentationFilters, outputSettings, null);
                        break;
                }

                // DocumentationUtils answers null when the documenter fails and one of its texts when it stops early.
                if (result == null || result == Resources.DocumentationFailed || result == Resources.ServerNotConnected || result == Resources.DocumentInUse)
                {
                    Message = result ?? Resources.DocumentationFailed;
                    return JobResultEnum.Fail;
                }

                FilePath = result;
                Message = Description;
                return JobResultEnum.Success;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                Message = ex.Message;
                return JobResultEnum.Fail;
            }
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
