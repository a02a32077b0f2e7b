using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info.Utils;
using SelsaRen.Manage.Shared.Properties;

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
        /// Documents through DocumentationUtils, which rests on the documenter's Documenter class (031); that class is
        /// not in this build, so the job ends failed with DocumentationFailed.
        /// </summary>
        public override JobResultEnum Execute(Action<int> progressChanged = null)
        {
            Message = Resources.DocumentationFailed;
            return JobResultEnum.Fail;
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
